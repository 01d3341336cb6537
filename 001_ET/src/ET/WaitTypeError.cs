/*
 * Integer result codes from 0 to 3, with Success as 0.
 */
namespace ET
{
    public static class WaitTypeError
    {
        public const int Success = 0;
        public const int Destroy = 1;
        public const int Cancel = 2;
        public const int Timeout = 3;
    }
}
