/*
 * Requests details for the friends listed by user id.
 */
using System;
using System.Collections.Generic;

namespace ClientProtocol
{
    /// <summary>
    /// 获取指定好友详细信息
    /// </summary>
    [Serializable] public class QueryFriend
    {
        public List<long> listUserId;
    }
}
