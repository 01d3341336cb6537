/*
 * Serializable data records for synthesis recipes and for the villager, wish, bulletin-board and
 * building tasks, shop commodities and user level table built around them. None of these classes
 * has behavior. Items are referenced only by long ids, and needs and rewards travel as lists of
 * small id/count pairs. BaseWishSynthesisTask and BaseBulletinBoardTask reuse
 * BaseSynthesis.SynthesisKind, and UserSynthesisCommodity reuses the commodity enums, so renaming
 * or reordering these nested enums affects records in other files.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    //合成
    [Serializable] public class BaseSynthesis
    {
        public long lId;
        public string szIcon;
        public string szName;
        public int nLevel;
        /// <summary>
        /// Raw id of another record; nothing here checks that it exists.
        /// </summary>
        public long synthesizedToId;
        public SynthesisDistrict synthesisDistrict;
        public SynthesisKind synthesisKind;
        public SynthesisType synthesisType;
        public bool isRare;
        public int nMaxLevel;
        public int szPrice;
        public string szDetail;
        public int seashellReward; // 合成获得贝壳
        /// <summary>
        /// Each entry pairs a product id with a proportion; the class neither normalizes the
        /// proportions nor requires them to sum to a fixed total.
        /// </summary>
        public List<SynthesisProduces> produces;
        public int maxValue; // 耐久度上限
        public int countdown; // 倒计时
        /// <summary>
        /// Members get implicit values from zero in declaration order (建筑区 = 0 through 道具 = 8,
        /// MaxCount = 9), so inserting or reordering members changes which name an already stored
        /// number means.
        /// </summary>
        public enum SynthesisDistrict
        {
            //建筑区
            建筑区,
            //维修区
            维修区,
            //武器区 
            武器区,
            //魔法炼金区 
            魔法炼金区,
            //食物区
            食物区,
            //纺织区
            纺织区,
            //农艺区
            农艺区,
            //饰品区
            饰品区,
            // 道具
            道具,
            //最大数
            MaxCount,
        }
        /// <summary>
        /// MaxCount is not the last member: it follows the 24 district-grouped kinds, so it equals
        /// 24 and 百宝袋 is 25. The bag, currency, stamina and consumable kinds all sit above
        /// MaxCount, and a loop bounded by MaxCount never reaches them.
        /// </summary>
        public enum SynthesisKind
        {
            // 建筑区
            工具箱,
            建筑工具,
            测量工具,
            载具,
            建筑材料,
            // 维修区
            生产工具,
            锻造工具,
            // 武器区 
            武器,
            盔甲,
            饰品盒,
            戒指,
            吊坠,
            // 魔法炼金区 
            炼金器材,
            卷轴,
            法杖,
            // 食物区
            料理工具,
            食物,
            酒,
            // 纺织区
            纺织工具,
            纺织物,
            服饰,
            // 农艺区
            花盆,
            种子袋,
            种植物,
            // 其它
            MaxCount,
            // 道具
            百宝袋,
            百宝箱,
            // 货币
            金币,
            钻石,
            // 宠物粮
            体力,
            // 百宝袋消耗
            充能器,
            无限能量,
            拆分器,
            加速器,
            装满金币的袋子,
            体力宝箱,
            背包,
            蒙尘的箱子,
            复制器,
            神秘的箱子,
            炼金锅,
            秘法容器
        }
        /// <summary>
        /// 物品 = 0, 容器 = 1, 掉落 = 2 and MaxCount = 3, so MaxCount counts the real types only because
        /// it is declared last.
        /// </summary>
        public enum SynthesisType
        {
            //物品
            物品,
            //容器
            容器,
            掉落,
            //最大数
            MaxCount,
        }
    }

    [Serializable]
    public class SynthesisProduces
    {
        public long lId; // 合成成功的物品id
        /// <summary>
        /// Plain int with no range or total imposed by this class.
        /// </summary>
        public int proportion;
    }
    // 村民任务
    [Serializable]
    public class BaseVillagerSynthesisTask
    {
        public long lId;
        /// <summary>
        /// Needs are id and count pairs; BaseBuildingSynthesisTask uses the same SynthesisTaskNeed
        /// shape.
        /// </summary>
        public List<SynthesisTaskNeed> taskNeed;
        public int addSilver;
        public int addExperience;
        public List<BaseSynthesisTaskReward> rewards;
        public int stars;
        public VillagerTaskType taskType;
        public string szDetail;
        public enum VillagerTaskType
        {
            固定任务,
            随机任务
        }
    }
    // 愿望清单任务
    [Serializable]
    public class BaseWishSynthesisTask
    {
        public long lId;
        /// <summary>
        /// 头像
        /// </summary>
        public string icon;
        /// <summary>
        /// 星级
        /// </summary>
        public int stars;
        /// <summary>
        /// 种类
        /// </summary>
        public BaseSynthesis.SynthesisKind needKind;
        /// <summary>
        /// Paired with maxLevel; nothing here keeps minLevel at or below maxLevel or says whether
        /// the bounds are inclusive.
        /// </summary>
        public int minLevel;
        public int maxLevel; // 可接受的等级范围
        /// <summary>
        /// 任务数
        /// </summary>
        public int taskCount;
        /// <summary>
        /// 等待时间
        /// </summary>
        public long time;
        /// <summary>
        /// 奖励
        /// </summary>
        public List<BaseSynthesisTaskReward> rewards;
        /// <summary>
        /// Currency rewards travel separately from the item rewards list, as ConsumptionType and
        /// count pairs.
        /// </summary>
        public List<CurrencyTypeAndCount> currencyReward;
        public string szDetail;
        /// <summary>
        /// minTaskId and maxTaskId are two raw ids with no ordering enforced here.
        /// </summary>
        public long minTaskId;
        public long maxTaskId;
    }
    // 公告栏任务
    [Serializable]
    public class BaseBulletinBoardTask
    {
        /// <summary>
        /// Despite the sz prefix, this field is the SynthesisKind enum and not a string.
        /// </summary>
        public BaseSynthesis.SynthesisKind szKind;
        public List<BaseBulletinBoardTaskItem> taskItems;
    }
    [Serializable]
    public class BaseBulletinBoardTaskItem
    {
        public long lId;
        public int sort;
        public string name;
        public string icon;
        public long needTimes;
        /// <summary>
        /// A single reward, unlike the other task records here, which hold reward lists.
        /// </summary>
        public BaseSynthesisTaskReward reward;
    }
    // 建筑升级任务
    [Serializable]
    public class BaseBuildingSynthesisTask
    {
        public long lId;
        public int addStage;
        public List<SynthesisTaskNeed> taskNeed;
        public int needSilver;
        public int addExperience;
        public List<BaseSynthesisTaskReward> rewards;
        public long buidlingId;
        public int stage;
        public string szDetail;
    }

    [Serializable]
    public class SynthesisTaskNeed
    {
        public long itemId;
        public int count;
    }

    [Serializable]
    public class BaseSynthesisTaskReward
    {
        public long rewardId;
        public int rewardNumber;
    }
    // 合成商品类
    [Serializable]
    public class BaseSynthesisCommodity
    {
        public long lId;
        public SynthesisCommodityType commodityType;
        public long commodityId;
        public int count;
        public CurrencyType currencyType;
        public int price;
        public LimitedPurchaseType limitedPurchaseType;
        public int PurchaseTimes;
        public enum CurrencyType
        {
            金币,
            钻石
        };
        /// <summary>
        /// MaxCount = 5 counts the five commodity types because it is declared last.
        /// </summary>
        public enum SynthesisCommodityType
        {
            /// <summary>
            /// 每日好货
            /// </summary>
            每日好货,
            /// <summary>
            /// 限量供应
            /// </summary>
            限量供应,
            /// <summary>
            /// 神奇的道具
            /// </summary>
            神奇的道具,
            /// <summary>
            /// 蒙尘的货箱
            /// </summary>
            蒙尘的货箱,
            /// <summary>
            /// 精力满满
            /// </summary>
            精力满满,
            /// <summary> 最大数 </summary>
            MaxCount,
        }
        /// <summary>
        /// Values run from 每次限购 = 0 to 不限购 = 3 in declaration order, and this enum has no MaxCount
        /// member.
        /// </summary>
        public enum LimitedPurchaseType
        {
            每次限购,
            每日限购,
            每日价格重置,
            不限购
        };
    }
    // 用户等级
    [Serializable]
    public class BaseUserUpGrade
    {
        public long level;
        public int needExperience;
        public List<BaseUserUpGradeReward> rewards;
        public long OfflineEarningsTimeAdd; // 离线收益时间
    }
    [Serializable]
    public class BaseUserUpGradeReward
    {
        public long rewardId; // 奖励物品的id
        public int rewardNumber; // 奖励数量
    }
}
