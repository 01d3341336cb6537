using System;
namespace ClientProtocol
{
    //物品类,战利品投入背包用的
    [Serializable]
    public class Goods
    {
        /// <summary>
        /// 物品Id
        /// </summary>
        public long itemId;
        /// <summary>
        /// 物品类型
        /// </summary>
        public BackPack.ItemType eType;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int nCount;
        /// <summary>
        /// 物品品质
        /// </summary>
        public int nQuality;
    };
}
