/*
 * Integer lock kinds from 0 to 7, with Max as a larger upper bound, plus a struct pairing a
 * pending task with an int Time.
 */
namespace ET
{
    public struct CoroutineLockInfo
    {
        public ETTask<CoroutineLock> Tcs;
        public int Time;
    }

    public static class CoroutineLockType
    {
        public const int None = 0;
        public const int Location = 1;
        public const int ActorLocationSender = 2;
        public const int Mailbox = 3;
        public const int UnitId = 4;
        public const int DB = 5;
        public const int Resources = 6;
        public const int ResourcesLoader = 7;
        
        
        /// <summary>
        /// Leaves room above 7 for more kinds; anything that sizes storage by kind can use Max.
        /// </summary>
        public const int Max = 100;
    }
}
