/*
 * Serializable account message structs. The login request adds a device identifier to the account
 * and password, while the register request and register result carry only the account and
 * password.
 */
using System;

namespace Protocol
{
    [Serializable]
    public struct AccountLoginRequest
    {
        public string Account;
        public string Password;
        /// <summary>
        /// Sent with the login so the device is known along with the account.
        /// </summary>
        public string DeviceUniqueIdentifier;
    }

    [Serializable]
    public struct AccountRegisterRequest
    {
        public string Account;
        public string Password;
    }

    [Serializable]
    public struct AccountRegisterResult
    {
        public string Account;
        public string Password;
    }
}
