/*
 * Two chat message shapes that share ChatType. UserChatMessage names the sender by nick, while
 * ChientChatMessage uses a source string plus a head icon and a level.
 */
using System;

namespace ClientProtocol
{
    //聊天
    [Serializable] public class UserChatMessage
    {
        public string szNick;
        public string szReceiver;
        public string szMessage;
        public ChatType type;
    }

    //聊天
    [Serializable] public class ChientChatMessage
    {
        public string szSource;
        public string szReceiver;
        public string szMessage;
        public string szHeadIcon;
        public int nLevel;
        public ChatType type;
    }
}
