/*
 * Messages for the friend system. Two broadcast types push an incoming friend request or a
 * refusal, and each request class pairs with a result class for adding, agreeing, refusing and
 * deleting. Agree and refuse take lists of user ids, so one message can answer several requests at
 * once, while add and delete take a single id.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    //好友请求广播
    [Serializable] public class AddFriendMessage
    {
        public FriendInfo info;
    }
    //好友拒绝广播
    [Serializable] public class RefuseFriendMessage
    {
        public string szName;
        public string szValue;
    }
    //加好友
    [Serializable] public class AddFriendRequest
    {
        public long lUserId;
    }
    [Serializable] public class AddFriendResult
    {
        public string message;
    }
    //同意加好友
    [Serializable] public class AgreeFriendRequest
    {
        public List<long> listUserId;
    }
    [Serializable] public class AgreeFriendResult
    {
        public List<FriendInfo> listInfo;
    }
    //拒绝加好友
    [Serializable] public class RefuseFriendRequest
    {
        public List<long> listUserId;
    }
    [Serializable] public class RefuseFriendResult
    {
        public string message;
    }
    //删除好友
    [Serializable] public class DelFriendRequest
    {
        public long lUserId;
    }
    [Serializable] public class DelFriendResult
    {
        public long lUserId;
        public string message;
    }
}
