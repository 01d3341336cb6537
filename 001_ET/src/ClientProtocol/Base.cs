/*
 * Declares plain data records, each marked [Serializable], that describe game content as public
 * fields only, with no methods or constructors. A new instance therefore holds zero in every
 * number field, null in every string and List field, and the 0-valued member in every enum field.
 * Records connect by composition: some hold List fields of other records declared here, and
 * several reuse enums nested in another class, such as BaseHero.Gender, HeroLabelAdd.ADDITION and
 * BaseRecipe.EnergyConsumes. Many nested enums are numbered implicitly from 0 and end in MaxCount,
 * whose value equals the number of members before it.
 */
using System;
using System.Collections.Generic;

namespace ClientProtocol
{
    /// <summary>
    /// [Serializable] lets serializers that require the attribute, such as BinaryFormatter, include
    /// instances of this class; every class below carries it for the same reason.
    /// </summary>
    [Serializable]
    public class BaseFavorabilityEvent
    {
        /// <summary>
        /// Members are numbered implicitly from 0 in declaration order, so 赠礼 is 0 and 跑腿 is 4;
        /// inserting or reordering members shifts every later number, and any value stored as an
        /// integer would then map to a different member.
        /// </summary>
        public enum EFavorabilityEvent
        {
            赠礼,
            战斗,
            收礼,
            特产,
            跑腿,
        }
        public long lId;    //ID
        /// <summary>
        /// A new instance starts at 赠礼, because that member has the value 0.
        /// </summary>
        public EFavorabilityEvent eFavorabilityEvent; // 类型
        /// <summary>
        /// Null until assigned, so readers must handle null as well as an empty list.
        /// </summary>
        public List<string> listDialog;    //对话内容
        public int nFavAward;//双方好感增加收获
        public int nFateAward;//缘分增加收获
        public int nIntegralAward;//积分增加收获
        public TaskItemAward awardItem;//物品奖励
        public int nKarmarAward;// 业力增加
        public int nStoneAward; // 灵石增加
        public int nCurrency; // 金额
        public int nConsumeFood;// 食物消耗
        public TaskItemAward conusmeItem;// 物品消耗
        public int nConusmeTime;  //停留时间（秒）
        /// <summary>
        /// Both durations are plain ints counted in seconds, so 3600 stands for one hour.
        /// </summary>
        public int nRecycleTime;    //刷新重置时间（秒）
        public EDipmacyType eLimitDipmacy;  // 限制好感度等级
        public long lLimitSchoollId;    // 限制门派
        public string szDetail; //内容
    }

    [Serializable]
    public class BaseFood
    {
        public long lId;    //ID
        public string szIcon;   //图标
        public string szName;   //名字
        public ELEMENT eElement; //五行属性
        public FoodType eType;    //食物类型
        public IMMORTALITYSTATE eUseLimit;    //使用限制
        public int nQuality;    //品阶
        /// <summary>
        /// Held as one string with no typed structure; nothing in this class splits or checks its
        /// format.
        /// </summary>
        public string szValue; //购买获得资源,消耗资源,获得食物
        public string szDetail; //内容

        /// <summary>
        /// Implicit numbering puts 灵食 at 0 and 生活阵 at 6, so MaxCount is 7, the count of members
        /// before it, and an array sized by MaxCount has one slot per food kind.
        /// </summary>
        public enum FoodType
        {
            灵食,
            灵酒,
            佳肴,
            珍馐,
            灵茶,
            生活符,
            生活阵,

            MaxCount,
        }
    }

    [Serializable]
    public class BaseGameLevels
    {
        public long lId;    //ID
        public string szLevelNick;  //关卡名
        public int nFood; //消耗食物
        public long lEnemyId;   //敌人ID
        public int nEnemyLevel;   //敌人品阶
        public IMMORTALITYSTATE immortalitystate;//关卡境界
        /// <summary>
        /// Win and lose outcomes sit in two separate records, and both references are null until
        /// assigned.
        /// </summary>
        public GameLevelsWinResult winResult;  //胜利结果
        public GameLevelsLoseResult loseResult;  //失败结果
        public string szDetail; //备注
    }

    [Serializable]
    public class GameLevelsWinResult
    {
        /// <summary>
        /// Null until assigned; readers must handle null as well as an empty list.
        /// </summary>
        public List<Goods> listGoods;   //获得物资
        public long lExperience;    //获得经验
    }

    [Serializable]
    public class GameLevelsLoseResult
    {
        public int nHappiness;    //减少心情
        /// <summary>
        /// Reset time is an int in seconds, like the other duration fields in this file.
        /// </summary>
        public int nResetGameLevels;    //关卡重置时间（秒）
    }

    [Serializable]
    public class BaseHero
    {
        public long lId;    //ID
        public ELEMENT eElement;   //五行属性
        public string szName;   //名字
        public Gender eGender;  //性别
        public int nAge;    //年龄
        public int nLife;   //寿命
        public int nHappiness;  //心情
        public int nDrugResistance; //药抗
        public int nKarma;  //业力
        public SixDimension cInnateSixDimension;
        public string szDetail; //备注

        /// <summary>
        /// 男 is 0 and 女 is 1, so MaxCount is 2; BaseNPC reuses this enum, so any change here also
        /// changes the stored gender values of NPC records.
        /// </summary>
        public enum Gender
        {
            男,
            女,

            MaxCount,
        }
    }

    //门派属性表
    [Serializable]
    public class BaseHeroFightAttribute
    {
        public long lId;    //ID
        public int nBasisHp;   //基础生命
        public int nBasisAttack;  //基础攻击
        public int nBasisDefense;   //基础防御
    }

    /// <summary>
    /// One bonus entry that pairs an ADDITION member with a float amount and an Einheit value;
    /// BaseHeroDesignation keeps a list of these.
    /// </summary>
    [Serializable]
    public class DesAdd
    {
        public HeroLabelAdd.ADDITION eAddtion;
        public float fValue;
        public Einheit eUnit;
    }

    //人物属性加成
    [Serializable]
    public class BaseHeroDesignation
    {
        /// <summary>
        /// 18 members take values 0 to 17 in declaration order, so MaxCount is 18; each designation
        /// pairs one of these conditions with the number in nConditionCount.
        /// </summary>
        public enum DESCONDITON
        {
            天命之子,
            养猪仙女,
            今晚吃兔,
            五行欠揍,
            先受后攻,
            骨骼惊奇,
            化钟神秀,
            超级能吃,
            祸水红颜,
            女夜香味,
            积极向喪,
            非洲小生,
            猪一样活,
            怕瓦落地,
            天资聪慧,
            思维敏捷,
            草上能飞,
            跑得飞快,

            MaxCount,
        };

        public long lid;
        public string szDesignationName;//称号名称
        public string szDetail;     // 备注
        public int nConditionCount;  // 获得条件数值
        public DESCONDITON eDesConditon;    // 获得条件
        /// <summary>
        /// Null until assigned; one designation can carry any number of DesAdd entries, including
        /// none.
        /// </summary>
        public List<DesAdd> listDesAdds;    // 属性加成列表
    }

    //属性加成表
    [Serializable]
    public class HeroLabelAdd
    {
        /// <summary>
        /// Numbering runs on through the blank lines: 角色寿命 is 0, the 先天 group is 1 to 6, the 后天
        /// group 7 to 12, 体力上限 13 through 炼器天赋 24, 灵力上限 25 through 角色韧性 36, 真实伤害 37, 五抗性金 38
        /// through 五抗性土 42, and MaxCount 43.
        /// </summary>
        public enum ADDITION
        {
            角色寿命,

            先天悟性,
            先天魅力,
            先天机缘,
            先天灵根,
            先天根骨,
            先天神识,

            后天悟性,
            后天魅力,
            后天机缘,
            后天灵根,
            后天根骨,
            后天神识,

            体力上限,
            药抗上限,
            饱食上限,
            灵农天赋,
            灵植天赋,
            勘地天赋,
            灵兽天赋,
            灵厨天赋,
            炼丹天赋,
            炼符天赋,
            炼阵天赋,
            炼器天赋,

            灵力上限,
            角色攻击,
            角色防御,
            角色生命,
            攻击范围,
            移动速度,
            攻击速度,
            角色精准,
            角色闪避,
            角色暴击,
            暴击伤害,
            角色韧性,

            真实伤害,
            五抗性金,
            五抗性木,
            五抗性水,
            五抗性火,
            五抗性土,

            MaxCount,
        };

        public ADDITION eLabelAdd;  // 属性类型
        public float fAddValue; // 加成数值
        public string szDetail; //备注
    }

    //    标签配置model
    [Serializable]
    public class BaseHeroLabel
    {
        public long lid;    //ID
        public string szLabelName;  //标签名称
        /// <summary>
        /// Null until assigned; a label can list several bonuses, each a full HeroLabelAdd with its
        /// own type and value.
        /// </summary>
        public List<HeroLabelAdd> listHeroLabelAdds;
    }

    //角色特长配置
    [Serializable]
    public class BaseHeroSpec
    {
        /// <summary>
        /// Values are explicit, so reordering source lines keeps stored numbers stable; MaxCount
        /// has no initializer and takes 30, one past 后攻大师. 专家 and 大师 pairs take an even then an odd
        /// value, e.g. 炼药专家 0 and 炼药大师 1, with 半导体 24 and 绝缘体 25 placed between the pairs.
        /// </summary>
        public enum HERPSPECTYPE
        {
            炼药专家 = 0,
            炼药大师 = 1,
            炼器专家 = 2,
            炼器大师 = 3,
            炼阵专家 = 4,
            炼阵大师 = 5,
            炼符专家 = 6,
            炼符大师 = 7,
            灵农专家 = 8,
            灵农大师 = 9,
            灵植专家 = 10,
            灵植大师 = 11,
            灵厨专家 = 12,
            灵厨大师 = 13,
            勘地专家 = 14,
            勘地大师 = 15,
            灵兽专家 = 16,
            灵兽大师 = 17,
            战斗专家 = 18,
            战斗大师 = 19,
            暴击专家 = 20,
            暴击大师 = 21,
            闪避专家 = 22,
            闪避大师 = 23,
            半导体 = 24,
            绝缘体 = 25,
            先手专家 = 26,
            先手大师 = 27,
            后攻专家 = 28,
            后攻大师 = 29,
            MaxCount,
        }
        public long lid;    //ID
        public string szSpecName;   //名字
        public int nRing;   //圈层
        public HERPSPECTYPE eHeroSpecType;   //类型
        public Einheit eUnit;   //类型
        public float fSpecAddtion;  //加成数值
        public string szDetail; //备注
    }

    [Serializable]
    public class BaseMainTasks
    {
        /// <summary>
        /// Explicit values 0 to 7 with no MaxCount member, so code that needs the member count
        /// cannot take it from this enum.
        /// </summary>
        public enum TaskType
        {
            建筑解锁 = 0,
            建筑升级 = 1,
            收益升级 = 2,
            生产升级 = 3,
            出售升级 = 4,
            物品研发 = 5,
            出售位升级 = 6,
            完成许愿任务 = 7,
        }
        public long lId;// id
        public string szName;       // 名称
        public TaskType taskType;   // 任务类型
        public long buildingId;     // 对应建筑
        public long jumpBuildingId;     // 对应建筑
        public long finishNeed;// 完成需求
        /// <summary>
        /// The reward is stored as text, so any numeric use requires parsing it first.
        /// </summary>
        public string sliverReward; // 奖励货币
        public long buildingRating; // 建筑需求建筑
    }

    [Serializable]
    public class BaseMaterial
    {
        public long lId;    //ID
        public string szIcon;   //图标
        public string szName;   //名字
        public ELEMENT eElement; //五行属性
        public MaterialType eType;    //材料类型
        public int nQuality;    //品阶
        public long nSuperId;
        public string szDetail; //内容

        /// <summary>
        /// 食物 is 0 and 灵兽材 is 4, so MaxCount is 5.
        /// </summary>
        public enum MaterialType
        {
            食物,
            木头,
            石头,
            灵矿材,
            灵兽材,

            MaxCount,
        }
    }

    [Serializable]
    public class BaseNPC
    {
        public long lId;    //ID
        public string szName;   //名字
        public BaseHero.Gender eGender;  //性别
        public EIdentityType eIdentityType;  //身份类型
        public string szDetail; //备注
        public EventType eType;   //类型

        /// <summary>
        /// Explicit values 0 to 2; a new instance starts at 未激活 because it is 0.
        /// </summary>
        public enum EventType
        {
            未激活 = 0,
            未完成 = 1,
            完成 = 2,
        }
    }

    /// <summary>
    /// Groups sell-slot records under one building id; each list entry is a
    /// BaseOperationEachBuildingSellGoods.
    /// </summary>
    [Serializable]
    public class BaseOperationSellGoods
    {
        public long buildinId; // 所属建筑ID
        /// <summary>
        /// Null until assigned; the list can be empty for a building with no slots.
        /// </summary>
        public List<BaseOperationEachBuildingSellGoods> sellGoods; // 出售物品列表
    }

    [Serializable]
    public class BaseOperationEachBuildingSellGoods
    {
        public long lId;    //ID
        public string szName;   //名字
        public string szIcon;   //图标
        public int nLevel; // 出售位等级
        public int needStars; // 解锁需要星级
        public int rewardExperience; // 出售完成奖励经验
    }

    /// <summary>
    /// Sales data nests three levels deep: a building id holds a list per goods level, and each
    /// goods level holds a list of price rows per profit level.
    /// </summary>
    [Serializable]
    public class BaseOperationSellDate
    {
        public long buildingId; // 所属建筑Id
        public List<BaseOperationBuidlingSellDate> buidlingSellDates; // 经营数据列表
    }

    [Serializable]
    public class BaseOperationBuidlingSellDate
    {
        public int goodsLevel; // 出售物品等级
        public List<BaseOperationItemSellDate> sellItemDateList; // 每个经营物品的经营数据列表
        /// <summary>
        /// Kept beside the price rows, so it can differ from the number of entries in
        /// sellItemDateList; nothing here ties the two together.
        /// </summary>
        public int profitMaxLevel; // 物品收益上限等级
    }

    [Serializable]
    public class BaseOperationItemSellDate
    {
        public int profitLevel; // 物品收益等级
        /// <summary>
        /// Price is a string, so sorting or comparing it as text gives different results from
        /// comparing numbers, e.g. "9" sorts after "10".
        /// </summary>
        public string price; // 物品售出金额
    }

    /// <summary>
    /// One row of upgrade costs and timings for a single nLevel; all amounts are longs, and the
    /// record holds no building id of its own.
    /// </summary>
    [Serializable]
    public class BaseOperationUpgradeDate
    {
        public int nLevel; // 等级
        public long profitUpgradeNeed; // 收益升级需要材料
        public long sellSpeedUpgradeNeed; // 出售速度升级需要材料
        public long produceSpeedUpgradeNeed; // 生产速度升级需要材料
        public long sellNeedTime; // 出售需要时间
        public long fabricateNeedTime; // 生产需要时间
        public long attractVisitorsUpgradeNeed;
        public long experience; // 成功完成出售获得经验
    }

    [Serializable]
    public class BaseProcessingDemandConfig
    {
        public long lId;    //ID
        public string szEnergyConsumes;   //能量资源消耗中文配置
        /// <summary>
        /// Despite the list-like name, this field holds one IMMORTALITYSTATE value, not a
        /// collection.
        /// </summary>
        public IMMORTALITYSTATE listResState;   //境界需求
        public int nResWordDegree;   //词熟练度
        public string szDetail; //备注
    }

    [Serializable]
    public class BaseProduct
    {
        /// <summary>
        /// 材料店 is 0, so a new product record defaults to that store type.
        /// </summary>
        public enum StoreType
        {
            材料店,
            美食商店,
            技能库,
            装备库,
        }

        /// <summary>
        /// 不限购 is 0, so a new product record starts with no purchase limit type.
        /// </summary>
        public enum LimitBuyType
        {
            不限购,
            每日限购,
            每周限购,
            每月限购,
            境界限购,
        }

        /// <summary>
        /// 金币 is 0 and 钻石 is 1; a new product record defaults to 金币.
        /// </summary>
        public enum CurrencyType
        {
            金币,
            钻石,
        }
        public long lId;    //ID
        public StoreType eStoreType;    //类型
        public long lBaseItemId;    //食物资源ID
        public BackPack.ItemType eItemType;    //食物类型
        public int nQuality;    //品阶
        public LimitBuyType eLimitBuyType;    //限购类型
        public int nLimitBuyCount;    //限购次数
        public IMMORTALITYSTATE eLimitImmoState;    //限购境界
        public CurrencyType eCurrencyType;    //货币类型
        public int nCurrencyCount;    //货币数量
        /// <summary>
        /// No range is enforced here; any float, including 0 or values above 1, can be stored.
        /// </summary>
        public float zhekou;  //折扣

    }

    /// <summary>
    /// Five tier ranges are each kept as a string, and their format is not defined or checked by
    /// this class.
    /// </summary>
    [Serializable]
    public class QualityIntervalConfig
    {
        public long lId;    //ID
        public string szLowRange; //低段位数值区间
        public string szMediumRange; //中段位数值区间
        public string szTopRange; //高段位数值区间
        public string szHightestRange; //极品端位数值区间
        public string szMasterRange; //大师端位数值区间
        public Einheit eUnit;
    }

    [Serializable]
    public class BaseQualityValue
    {
        /// <summary>
        /// Values are implicit and positional: 体力T is 0, 年龄P 15, 体力上限T 16, 先天悟性T 34, 后天悟性T 52, 攻击T
        /// 70, 穿透T 115, 体力转灵力T 160, 灵农生产成功率T 169, 聚灵基数T 205 and 秘籍熟练度S 228; inserting any member
        /// shifts all later values and any integers already stored.
        /// </summary>
        public enum AddAttributeType
        {
            体力T,
            体力P,
            体力S,
            药抗T,
            药抗P,
            药抗S,
            道心T,
            道心P,
            道心S,
            业力T,
            业力P,
            业力S,
            饱食T,
            饱食P,
            饱食S,
            年龄P,

            体力上限T,
            体力上限P,
            体力上限S,
            药抗上限T,
            药抗上限P,
            药抗上限S,
            道心上限T,
            道心上限P,
            道心上限S,
            业力上限T,
            业力上限P,
            业力上限S,
            饱食上限T,
            饱食上限P,
            饱食上限S,
            寿命上限T,
            寿命上限P,
            寿命上限S,

            先天悟性T,
            先天悟性P,
            先天悟性S,
            先天魅力T,
            先天魅力P,
            先天魅力S,
            先天根骨T,
            先天根骨P,
            先天根骨S,
            先天机缘T,
            先天机缘P,
            先天机缘S,
            先天灵根T,
            先天灵根P,
            先天灵根S,
            先天神识T,
            先天神识P,
            先天神识S,
            /// <summary>
            /// 后天 rows are grouped by suffix (all T, then all P, then all S), unlike the 先天 rows
            /// grouped by attribute, so 后天悟性T is 52 and 后天悟性P is 58, not 53.
            /// </summary>
            后天悟性T,
            后天魅力T,
            后天机缘T,
            后天灵根T,
            后天神识T,
            后天根骨T,
            后天悟性P,
            后天魅力P,
            后天机缘P,
            后天灵根P,
            后天神识P,
            后天根骨P,
            后天悟性S,
            后天魅力S,
            后天机缘S,
            后天灵根S,
            后天神识S,
            后天根骨S,

            攻击T,
            防御T,
            生命T,
            命中T,
            闪避T,
            暴击T,
            移动速度T,
            攻击速度T,
            暴击伤害T,
            真实伤害T,
            五行金抗T,
            五行木抗T,
            五行水抗T,
            五行火抗T,
            五行土抗T,
            攻击P,
            防御P,
            生命P,
            命中P,
            闪避P,
            暴击P,
            移动速度P,
            攻击速度P,
            暴击伤害P,
            真实伤害P,
            五行金抗P,
            五行木抗P,
            五行水抗P,
            五行火抗P,
            五行土抗P,
            攻击S,
            防御S,
            生命S,
            命中S,
            闪避S,
            暴击S,
            移动速度S,
            攻击速度S,
            暴击伤害S,
            真实伤害S,
            五行金抗S,
            五行木抗S,
            五行水抗S,
            五行火抗S,
            五行土抗S,

            穿透T,
            破甲T,
            流血T,
            花灵T,
            中毒T,
            禁锢T,
            冰枪T,
            冰冻T,
            吸灵T,
            焰环T,
            燃魂T,
            爆炸T,
            石铠T,
            震荡T,
            石化T,
            穿透P,
            破甲P,
            流血P,
            花灵P,
            中毒P,
            禁锢P,
            冰枪P,
            冰冻P,
            吸灵P,
            焰环P,
            燃魂P,
            爆炸P,
            石铠P,
            震荡P,
            石化P,
            穿透S,
            破甲S,
            流血S,
            花灵S,
            中毒S,
            禁锢S,
            冰枪S,
            冰冻S,
            吸灵S,
            焰环S,
            燃魂S,
            爆炸S,
            石铠S,
            震荡S,
            石化S,

            体力转灵力T,
            筑基成功率T,
            开光破壁成功率T,
            体力转灵力P,
            筑基成功率P,
            开光破壁成功率P,
            体力转灵力S,
            筑基成功率S,
            开光破壁成功率S,

            灵农生产成功率T,
            灵农茶叶获得率T,
            灵兽生产成功率T,
            灵厨生产成功率T,
            灵植生产成功率T,
            勘地生产成功率T,
            丹药生产成功率T,
            炼器生产成功率T,
            炼阵生产成功率T,
            炼符生产成功率T,
            拓印角色技能效果率T,
            传送距离T,
            灵农生产成功率P,
            灵农茶叶获得率P,
            灵兽生产成功率P,
            灵厨生产成功率P,
            灵植生产成功率P,
            勘地生产成功率P,
            丹药生产成功率P,
            炼器生产成功率P,
            炼阵生产成功率P,
            炼符生产成功率P,
            拓印角色技能效果率P,
            传送距离P,
            灵农生产成功率S,
            灵农茶叶获得率S,
            灵兽生产成功率S,
            灵厨生产成功率S,
            灵植生产成功率S,
            勘地生产成功率S,
            丹药生产成功率S,
            炼器生产成功率S,
            炼阵生产成功率S,
            炼符生产成功率S,
            拓印角色技能效果率S,
            传送距离S,

            聚灵基数T,

            金御阵T,
            木御阵T,
            水御阵T,
            火御阵T,
            土御阵T,
            金幻阵T,
            木幻阵T,
            水幻阵T,
            火幻阵T,
            土幻阵T,
            金攻阵T,
            木攻阵T,
            水攻阵T,
            火攻阵T,
            土攻阵T,
            金困阵T,
            木困阵T,
            水困阵T,
            火困阵T,
            土困阵T,
            /// <summary>
            /// 聚灵基数P follows the twenty 阵 T rows, so it is 226, not 206.
            /// </summary>
            聚灵基数P,

            聚灵基数S,
            秘籍熟练度S,
            /// <summary>
            /// 体力减T is 229, and most 减 members sit exactly 229 above their bonus counterparts, e.g.
            /// 攻击T 70 and 攻击减T 299; 秘籍熟练度S has no 减 counterpart, so the 减 half holds 228 members
            /// and MaxCount is 457.
            /// </summary>
            体力减T,
            体力减P,
            体力减S,
            药抗减T,
            药抗减P,
            药抗减S,
            道心减T,
            道心减P,
            道心减S,
            业力减T,
            业力减P,
            业力减S,
            饱食减T,
            饱食减P,
            饱食减S,
            年龄减P,
            体力上限减T,
            体力上限减P,
            体力上限减S,
            药抗上限减T,
            药抗上限减P,
            药抗上限减S,
            道心上限减T,
            道心上限减P,
            道心上限减S,
            业力上限减T,
            业力上限减P,
            业力上限减S,
            饱食上限减T,
            饱食上限减P,
            饱食上限减S,
            寿命上限减T,
            寿命上限减P,
            寿命上限减S,
            先天悟性减T,
            先天悟性减P,
            先天悟性减S,
            先天魅力减T,
            先天魅力减P,
            先天魅力减S,
            先天根骨减T,
            先天根骨减P,
            先天根骨减S,
            先天机缘减T,
            先天机缘减P,
            先天机缘减S,
            先天灵根减T,
            先天灵根减P,
            先天灵根减S,
            先天神识减T,
            先天神识减P,
            先天神识减S,
            后天悟性减T,
            后天魅力减T,
            后天机缘减T,
            后天灵根减T,
            后天神识减T,
            后天根骨减T,
            后天悟性减P,
            后天魅力减P,
            后天机缘减P,
            后天灵根减P,
            后天神识减P,
            后天根骨减P,
            后天悟性减S,
            后天魅力减S,
            后天机缘减S,
            后天灵根减S,
            后天神识减S,
            后天根骨减S,
            攻击减T,
            防御减T,
            生命减T,
            命中减T,
            闪避减T,
            暴击减T,
            移动速度减T,
            攻击速度减T,
            暴击伤害减T,
            真实伤害减T,
            五行金抗减T,
            五行木抗减T,
            五行水抗减T,
            五行火抗减T,
            五行土抗减T,
            攻击减P,
            防御减P,
            生命减P,
            命中减P,
            闪避减P,
            暴击减P,
            移动速度减P,
            攻击速度减P,
            暴击伤害减P,
            真实伤害减P,
            五行金抗减P,
            五行木抗减P,
            五行水抗减P,
            五行火抗减P,
            五行土抗减P,
            攻击减S,
            防御减S,
            生命减S,
            命中减S,
            闪避减S,
            暴击减S,
            移动速度减S,
            攻击速度减S,
            暴击伤害减S,
            真实伤害减S,
            五行金抗减S,
            五行木抗减S,
            五行水抗减S,
            五行火抗减S,
            五行土抗减S,
            穿透减T,
            破甲减T,
            流血减T,
            花灵减T,
            中毒减T,
            禁锢减T,
            冰枪减T,
            冰冻减T,
            吸灵减T,
            焰环减T,
            燃魂减T,
            爆炸减T,
            石铠减T,
            震荡减T,
            石化减T,
            穿透减P,
            破甲减P,
            流血减P,
            花灵减P,
            中毒减P,
            禁锢减P,
            冰枪减P,
            冰冻减P,
            吸灵减P,
            焰环减P,
            燃魂减P,
            爆炸减P,
            石铠减P,
            震荡减P,
            石化减P,
            穿透减S,
            破甲减S,
            流血减S,
            花灵减S,
            中毒减S,
            禁锢减S,
            冰枪减S,
            冰冻减S,
            吸灵减S,
            焰环减S,
            燃魂减S,
            爆炸减S,
            石铠减S,
            震荡减S,
            石化减S,
            体力转灵力减T,
            筑基成功率减T,
            开光破壁成功率减T,
            体力转灵力减P,
            筑基成功率减P,
            开光破壁成功率减P,
            体力转灵力减S,
            筑基成功率减S,
            开光破壁成功率减S,
            灵农生产成功率减T,
            灵农茶叶获得率减T,
            灵兽生产成功率减T,
            灵厨生产成功率减T,
            灵植生产成功率减T,
            勘地生产成功率减T,
            丹药生产成功率减T,
            炼器生产成功率减T,
            炼阵生产成功率减T,
            炼符生产成功率减T,
            拓印角色技能效果率减T,
            传送距离减T,
            /// <summary>
            /// The 减 production rows run T, then S, then P, unlike the bonus rows' T, P, S order:
            /// 灵农生产成功率P is 181 but 灵农生产成功率减P is 422, and 181 plus 229 lands on 灵农生产成功率减S (410), so
            /// the fixed 229 offset fails for these P and S rows.
            /// </summary>
            灵农生产成功率减S,
            灵农茶叶获得率减S,
            灵兽生产成功率减S,
            灵厨生产成功率减S,
            灵植生产成功率减S,
            勘地生产成功率减S,
            丹药生产成功率减S,
            炼器生产成功率减S,
            炼阵生产成功率减S,
            炼符生产成功率减S,
            拓印角色技能效果率减S,
            传送距离减S,
            灵农生产成功率减P,
            灵农茶叶获得率减P,
            灵兽生产成功率减P,
            灵厨生产成功率减P,
            灵植生产成功率减P,
            勘地生产成功率减P,
            丹药生产成功率减P,
            炼器生产成功率减P,
            炼阵生产成功率减P,
            炼符生产成功率减P,
            拓印角色技能效果率减P,
            传送距离减P,
            聚灵基数减T,
            金御阵减T,
            木御阵减T,
            水御阵减T,
            火御阵减T,
            土御阵减T,
            金幻阵减T,
            木幻阵减T,
            水幻阵减T,
            火幻阵减T,
            土幻阵减T,
            金攻阵减T,
            木攻阵减T,
            水攻阵减T,
            火攻阵减T,
            土攻阵减T,
            金困阵减T,
            木困阵减T,
            水困阵减T,
            火困阵减T,
            土困阵减T,
            聚灵基数减P,
            聚灵基数减S,

            MaxCount,
        }

        public long lId;    //ID
        public AddAttributeType eType;    //加成属性类型
        /// <summary>
        /// Only four tier bonuses are stored as floats, all 0 on a new instance;
        /// QualityIntervalConfig has five ranges, and this record has no float for the low tier.
        /// </summary>
        public float fMid; //中级属性加成
        public float fTop; //高级属性加成
        public float fHightest; //极品属性加成
        public float fMaster; //大师属性加成
        public string szDetail; //备注
    }

    [Serializable]
    public class BaseRecipe
    {
        /// <summary>
        /// Values are explicit from 0 to 9; Energyconsume uses this enum to say which resource a
        /// recipe uses.
        /// </summary>
        public enum EnergyConsumes
        {
            药抗 = 0,
            道心 = 1,
            业力 = 2,
            寿命 = 3,
            食物 = 4,
            木头 = 5,
            石头 = 6,
            钻石 = 7,
            金币 = 8,
            秒时间 = 9,
        }

        public long lId;// Int64   ID
        public string szIcon;   //图标
        public string szName;   //名字
        public long lBuilderId;// 建设大
        public int nBuilderLev;// 建造者所需等级
        public RecipeType eRecipeType;   //类型
        public BackPack.ItemType eType;   //类型
        public long lItemID;   //配方类型
        /// <summary>
        /// Null until assigned; each entry names its slot through RecipeConsume, an item type, an
        /// item id and a count.
        /// </summary>
        public List<RecipeConsumeItem> listRecipeConsumeItem;   //主材料 副材料 可选副材料
        /// <summary>
        /// Null until assigned; each Energyconsume pairs one EnergyConsumes member with an int
        /// amount.
        /// </summary>
        public List<Energyconsume> listEnergyconsume;   //消耗能量
        public IMMORTALITYSTATE eLimitRealm;   //境界限制需求
        public int nTalentLev;    //匹配天赋所需要等级
        public int nCount;    //成功数量
        public string szDetail; //备注
    }

    [Serializable]
    public class Energyconsume
    {
        /// <summary>
        /// A new instance defaults to 药抗, the member with value 0.
        /// </summary>
        public BaseRecipe.EnergyConsumes etype;    // 需求类型
        public int value;  //数值
    }

    [Serializable]
    public class RecipeConsumeItem
    {
        /// <summary>
        /// 主材料 is 0 and 可选副材料二 is 4, so a new entry defaults to the main-material slot.
        /// </summary>
        public enum RecipeConsume
        {
            主材料,
            副材料一,
            副材料二,
            可选副材料一,
            可选副材料二,
        }
        public RecipeConsume eRecipeConsumeType;    //材料类型
        public BackPack.ItemType eItemType;    //物品类型
        public long lItemId;// Int64   物品id
        public int nCount;// Int32   消耗资源数量
    }

    [Serializable]
    public class BaseSchool
    {
        public long lId; // Id
        public string szName; // 名称
        public string szIcon; // 图标
        public long lLeaderNPCId; // 掌门Id
        /// <summary>
        /// Null until assigned, as is listBuilderId below; both hold plain long ids.
        /// </summary>
        public List<long> listNPCId; // 门徒Id列表
        public List<long> listBuilderId; // 建筑Id列表
        public ESchoolLevel eSchoolLevel; // 门派规模
        public string szDetail; // 备注
    }

    [Serializable]
    public class BaseSchoolUpCondition
    {
        public long lId;    //ID
        public ESchoolLevel eTargetSchoolLevel;  // 门派目标
        public ESchoolUpCondition eConditonType;  // 门派规模条件
        public string szConditon;  // 条件内容
        public string szDetail; //备注
    }

    [Serializable]
    public class BaseScience
    {
        /// <summary>
        /// 石器时代 is 0 and 青铜时代 is 1, so MaxCount takes 2.
        /// </summary>
        public enum ScienceEra
        {
            石器时代 = 0,
            青铜时代 = 1,

            MaxCount,
        }

        public long lId;    //ID
        public string szIcon;   //图标 campcon
        public string szName;   //科技名称 campcon
        public int nMaxLevel;   //科技最大等级
        public string szDetail; //备注
        /// <summary>
        /// Typed as ScienceEra, so it holds an enum member, not text, and defaults to 石器时代.
        /// </summary>
        public ScienceEra szEra;  //科技时代,枚举类型
    }

    [Serializable]
    public class ScienceUpConditon
    {
        /// <summary>
        /// 科技 is the only declared member, and a new condition defaults to it.
        /// </summary>
        public enum ScienceUpConditonType
        {
            科技 = 0,
        }
        public ScienceUpConditonType scienceUpConditonType;    //科技达成条件类型
        public long lScienceId;// Int64   条件科技ID
        public int nLevel;// Int32   完成科技需求等级
    }

    [Serializable]
    public class ScienceUpItems
    {
        public BackPack.ItemType type;    //物品类型
        public long lid;// Int64   物品id
        public int nCount;// Int32   物品数量
    }

    [Serializable]
    public class ScienceUpCurrencyFood
    {
        public ConsumptionType consumptionType;    //资源项类型
        public int nValue;// Int32   物品数量
    }

    [Serializable]
    public class BaseScienceUpGrade
    {
        public long lId;    //ID
        public string szName;   //词条名称 campcon
        public long lBaseScienceID;// Int64   科技ID
        public int nToLevel;// Int32   需要升级达到的等级
        /// <summary>
        /// These three lists are null until assigned; an upgrade can need conditions, items and
        /// resources together or any subset of them.
        /// </summary>
        public List<ScienceUpConditon> ListNeedConditions;   //科技需求条件
        public List<ScienceUpItems> ListNeedItems;   //科技需求物品
        public List<ScienceUpCurrencyFood> listNeedCurrencyFoods;   //科技需求资源
        /// <summary>
        /// Declared as int, so it holds a single number rather than a list or text.
        /// </summary>
        public int szListCurrencyFood;   //材料列表用于科技升级.编辑科技时方便
        public string szDetail; //备注
        public long IBaseBuiderID;
    }

    [Serializable]
    public class BaseSecretBook
    {
        /// <summary>
        /// 阴 is 0, so a new record defaults to it.
        /// </summary>
        public enum YINYANG
        {
            阴 = 0,
            阳 = 1,
        }

        /// <summary>
        /// Three members numbered 0 to 2; nSeriesLevel gives a level within whichever series is
        /// chosen.
        /// </summary>
        public enum Series
        {
            春秋星霜祀道典,
            周天星宿道典,
            六壬天将道典,
        }

        public long lId;    //ID
        public ELEMENT eEleType;    //类型
        public YINYANG eYinyangType;    //类型
        public IMMORTALITYSTATE eImmoState;    //境界
        public float fMinUnderstanding; //最低领悟度
        public string szIcon;   //图标
        public string szName;   //名字
        /// <summary>
        /// Null until assigned; holds plain long ids, with no checking here that they exist.
        /// </summary>
        public List<long> listSkillId;    // 关联技能表
        public long lSecretBookGrowthConfigId;    // 成就Id
        public Series eSeries;  //系列
        public int nSeriesLevel;  //系列等级
        public string szDetail; //备注
    }

    [Serializable]
    public class SecretBookGrowthConfig
    {
        public long lId;    //ID
        /// <summary>
        /// Every coefficient is a float that is 0 on a new instance, so an unset field contributes
        /// zero.
        /// </summary>
        public float fAddAttackNum; //攻击提升系数
        public float fAddDefenceNum; //防御提升系数
        public float fAddHPNum; //生命提升系数
        public float fAddAttackSpeedNum; //攻击速度提升系数
        public float FAddAttackDisNum; //攻击范围提升系数
        public float fAddCritNum; //暴击提升系数
        public float fAddHitNum; //命中提升系数
        public float fAddDodgeNum; //闪避提升系数
        public float fAddCritHurtNum; //暴击伤害提升系数
        public float fRealHurtNum; //真实伤害提升系数
        public float fToughnessNum; //韧性提升系数
    }

    [Serializable]
    public class BaseSelection
    {
        public long lId;    //ID
        public long lBaseItemId;    //选择ID
        public BackPack.ItemType eType;    //食物类型
        public int nCount;    //个数
        public int nQuality;    //品阶
        public IMMORTALITYSTATE eLimitImmoState;    //使用境界
        public string szDetail; //备注
    }

    [Serializable]
    public class BaseSignIn
    {
        public long lId;    //ID
        /// <summary>
        /// Holds a Goods reference that stays null until assigned.
        /// </summary>
        public Goods reward;   //奖励
        public int nCnditions;   //完成条件积分,触发签到记录
    }

    [Serializable]
    public class BaseSolarConfig
    {
        /// <summary>
        /// Holds only an id and two strings, with no enum or numeric data.
        /// </summary>
        public long lId; // ID
        public string szSolarName; // 节气
        public string szDetail;// 备注
    }
}
