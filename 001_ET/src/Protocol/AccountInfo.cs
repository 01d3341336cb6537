using System;
namespace Protocol
{
    /// <summary>
    /// The logged-in account; _id is the user id sent with EnterGame.
    /// </summary>
    [Serializable]
    public struct AccountInfo
    {
        public long _id;
        public string szAccount;
        public string szPassword;
    }
}
