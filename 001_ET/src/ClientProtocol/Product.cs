using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    // 物品加工
    /// <summary>
    /// 消耗物品
    /// </summary>
    [Serializable] public class NeedItem
    {
        /// <summary>
        /// Item id, paired with quality and count.
        /// </summary>
        public long lId;
        /// <summary>
        /// 物品品质
        /// </summary>
        public int nQuality;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int nCount;
    }

    /// <summary>
    /// 响应物品加工
    /// </summary>
    [Serializable] public class ProcessRequest
    {
        public long lRecipeId;
        public long lItemId;
        /// <summary>
        /// Backpack slot ids to consume, not definition ids.
        /// </summary>
        public List<long> listConsumeBackpackId;
    };

    /// <summary>
    /// 响应服务器物品加工返回
    /// </summary>
    [Serializable] public class ProcessResponse
    {
        /// <summary>
        /// 当前背包状态
        /// </summary>
        public List<BackPack> listCur;
        /// <summary>
        /// 消耗背包状态
        /// </summary>
        public List<BackPack> listNeed;
        /// <summary>
        /// 食物值
        /// </summary>
        public int nFoodValue;
        /// <summary>
        /// 合成目标
        /// </summary>
        public BackPack value;
    };

    /// <summary>
    /// Client-to-server process request sent for a hero.
    /// </summary>
    [Serializable] public class CTSHeroProcess
    {
        public long lHeroId;
        /// <summary>
        /// 目标物品
        /// </summary>
        public long lItemId;
        /// <summary>
        /// 目标物品类型
        /// </summary>
        public BackPack.ItemType eItemType;
        /// <summary>
        /// 生产建筑
        /// </summary>
        public long lBuilderId;
        //消耗物品数据
        public List<BackPack> listConsumeItem;
    }
}
