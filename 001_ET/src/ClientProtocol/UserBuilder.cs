/*
 * Per-user state records: builders and their unlock progress, science levels, sell slots,
 * synthesis grid cells, and the synthesis store with its purchase counters. UserSynthesisStore
 * groups UserSynthesisCommodity entries under one BaseSynthesisCommodity.SynthesisCommodityType
 * with a creation time. Each commodity holds its own curBuyTimes beside the same
 * limitedPurchaseType and PurchaseTimes fields that the base commodity declares.
 * ListBaseSynthesisInitial bundles a version string with the initial grid cells.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    //建筑师
    //主界面:规划建筑师--之后---二级界面:建筑稿界面
    [Serializable] public class UserBuilder
    {
        /// <summary>
        /// 建筑稿Id
        /// </summary>
        public long lBaseBuilderID;
        //建筑师数量
        public int nLevelNum;
        //解锁数量
        public int unLockNum;
    }
    //建筑师解锁
    [Serializable] public class UserBuilderUnlock
    {
        //建筑稿Id//
        public long lId;
        public string curUseIcon;
        public int curSaleCount;
        /// <summary>
        /// Stored as a long, while curBuildingLevel and the ability levels are ints.
        /// </summary>
        public long curExperiece;
        /// <summary>
        /// 建筑等级
        /// </summary>
        public int curBuildingLevel;
        //建筑师能力
        //销售力
        public int sellLevel;
        //锁定力
        public int lockLevel;
        //收益力
        public int profitLevel;
        //建筑师当前数量
        public int curCount;
        //生产力
        public int productivityLevel;
        //售货力
        public int salespersonLevel;

        //工作生产时间
        public long fabricateTime;
        /// <summary>
        /// Paired with fabricateTime; this class does not fix the unit of either value.
        /// </summary>
        public long sellTime;
        //解锁收益力所需的等级
        public int profitNeedLevel;
    }
    //建筑师选中解锁
    [Serializable] public class UserCurUnlockBuilder
    {
        //建筑稿Id//
        public long lId;
        /// <summary>
        /// 建筑阶段
        /// </summary>
        public int curStage;
    }
    [Serializable] public class UserScience
    {
        public long lBaseScienceID;
        public int nLevelNum;
    }
    [Serializable] public class UserSell
    {
        public int curPlaid;//当前售卖信息ID
        public Goods goods;//商品
    }

    // 合成数据
    [Serializable] public class UserSynthesis
    {
        public long lId;
        // 当前点击次数
        public int curClickTimes;
        /// <summary>
        /// 倒计时结束时间
        /// </summary>
        public long countdownEndTime;
        /// <summary>
        /// 此合成格在合成栏中的位置
        /// </summary>
        public int lattice;
        /// <summary>
        /// 是否解锁
        /// </summary>
        public bool isLock;
        /// <summary>
        /// 是否解锁过
        /// </summary>
        public bool isUnkonw;
        /// <summary>
        /// 玩家产出记忆次数
        /// </summary>
        public int userClickTimes;
        /// <summary>
        /// 恢复时间戳
        /// </summary>
        public long recoverTime;
    };

    //合成商店
    [Serializable] public class UserSynthesisStore
    {
        public BaseSynthesisCommodity.SynthesisCommodityType commodityType;
        public List<UserSynthesisCommodity> commodities;
        public long createTime;
    }

    [Serializable]
    public class UserSynthesisCommodity
    {
        public long lId;
        public BaseSynthesisCommodity.LimitedPurchaseType limitedPurchaseType;
        /// <summary>
        /// Count of purchases so far, read against PurchaseTimes; nothing in this class resets it.
        /// </summary>
        public int curBuyTimes;
        public int PurchaseTimes;
    }
    [Serializable]
    public class BaseSynthesisInitial
    {
        /// <summary>
        /// Grid position, the same meaning as UserSynthesis.lattice.
        /// </summary>
        public int lattice;
        public long lId;
        public bool isLock;
        /// <summary>
        /// Spelled isUnknow here but isUnkonw in UserSynthesis, so code copying between the two
        /// classes must map this field by hand.
        /// </summary>
        public bool isUnknow;
    }

    [Serializable]
    public class ListBaseSynthesisInitial
    {
        /// <summary>
        /// Free-form string; nothing here defines its format or how it is compared.
        /// </summary>
        public string version;
        public List<BaseSynthesisInitial> listBaseSynthesisInitial;
    }
}
