/*
 * Per-user villager record holding ids, a level, and accumulated speed and volume as ints.
 */
using System;

namespace ClientProtocol
{
    // 神秘暗巷村民
    [Serializable]
    public class UserVillager
    {
        public long villagetId;
        public long villagerBaseId;
        public int level;
        /// <summary>
        /// 生产时间统计
        /// </summary>
        public int speed;
        /// <summary>
        /// 生产数量统计
        /// </summary>
        public int volum;
    }
}
