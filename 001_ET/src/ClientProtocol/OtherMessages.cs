using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    // 神秘商队
    [Serializable]
    public class MysteriousCaravanserai
    {
        /// <summary>
        /// Millisecond timestamps: when it came, when its visitors were taken, when it leaves.
        /// </summary>
        public long createTime;
        public long receiveTime;
        public long residenceTime;
    }

    [Serializable]
    public class FriendInfo
    {
        public string szName;
    }

    /// <summary>
    /// Cmd_AdminSet commands; the values match the admin buttons.
    /// </summary>
    public enum AdminPrefixCommand
    {
        解锁所有建筑 = 10001,
        将所有建筑指向lId1,
        将金币归零,
        接收钻石,
        接收3亿银币,
        所有材料加1,
        解锁所有地图,
    }

    [Serializable]
    public class Point
    {
    }

    // 商店: one per store type, products grouped by quality
    public class ShopMarket
    {
        public BaseProduct.StoreType eType;
        public string ShopName;
        public List<ShopMarketLeftModel> listShopMarketLeftModel;
    }

    public class ShopMarketLeftModel
    {
        public int nQuality;
        public List<BaseProduct> listBaseProduct;
    }
}
