using System;
namespace ClientProtocol
{
    //背包
    [Serializable] public class BackPack
    {
        /// <summary>
        /// MaxCount counts the item types and is not a real type.
        /// </summary>
        public enum ItemType
        {
            //素材//耗材种类 
            耗材,
            装备, //图纸//装备
            消耗品,
            //以前的丹药 现在的生产零件，用于升级生产中心，辅助炼到和打造
            秘籍,
            配方,
            食物,
            木头,
            石头,
            /// <summary>
            /// Currency and resource types are stored as item types too.
            /// </summary>
            金币,
            钻石,
            宗门经验,

            MaxCount,
        }
        /// <summary>
        /// 背包id
        /// </summary>
        public long lId;
        /// <summary>
        /// eType says how lItemId is looked up.
        /// </summary>
        public ItemType eType;
        /// <summary>
        /// Definition id, as opposed to lId, which is this backpack slot's id.
        /// </summary>
        public long lItemId;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int nCount;
        /// <summary>
        /// 物品状态
        /// </summary>
        public int nState;
        /// <summary>
        /// 物品品质
        /// </summary>
        public int nQuality;
        /// <summary>
        /// 来源
        /// </summary>

        public Role cSource;
        /// <summary>
        /// Extra item data stored as a string.
        /// </summary>
        public string szItemData;
    };
}
