using System;
namespace ClientProtocol
{
    //聊天
    [Serializable] public class Role
    {
        /// <summary>
        /// Ordinals are fixed at 0, 1 and 2 as noted per member. Reordering them changes the
        /// meaning of stored chat and mail sources.
        /// </summary>
        public enum RoleType
        {
            NPC,    //0是npc
            HERO,   //1是玩家
            SYSTEM, //2系统信息
        }
        /// <summary>
        /// 类型
        /// </summary>
        public RoleType type;
        /// <summary>
        /// 角色ID
        /// </summary>
        public long lId;
        /// <summary>
        /// 玩家ID
        /// </summary>
        public long lUserId;
        /// <summary>
        /// 昵称
        /// </summary>
        public string szNick;
    }
}
