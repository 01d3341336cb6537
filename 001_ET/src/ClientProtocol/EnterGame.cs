/*
 * Enter-game request holding a user id and a device identifier string.
 */
using System;
namespace ClientProtocol
{
    [Serializable]
    public class EnterGame
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public long lUserId;

        public string DeviceUniqueIdentifier;
    };
}
