/*
 * Holds the serializable configuration records the client loads, plus one hero base class that
 * turns them into combat numbers. Most types are plain field bags. Each table wrapper pairs a
 * version string with its rows, and rows point at other rows by id values such as lBaseBuliderID
 * or lEffect1Id. AbsHeroInfo is where the logic lives. Hp, Attack and Defense scale a
 * BaseHeroFightAttribute base value by a realm growth factor from StateEachIncreament times a
 * GConst multiplier, then add flat bonuses parsed from each equipped item's JSON. Its
 * secret-related lookups all key on lCurBaseSecretId to find the active secret.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ClientProtocol
{
    #region 角色通用属性
    /// <summary>
    /// Per-hero state shared by combat code. The five virtual methods (StateBaseValue,
    /// StateEachIncreament, Hp, Attack, Defense) can be overridden per hero kind, and Hp, Attack
    /// and Defense each call StateEachIncreament, so an override there changes all three stats at
    /// once.
    /// </summary>
    [System.Serializable]
    public abstract class AbsHeroInfo
    {
        public  long   lId;             //实例Id
        /// <summary>
        /// GetBaseHero compares this against BaseHero.lId, so it must hold a row id from the hero
        /// table rather than this instance's lId.
        /// </summary>
        public  long   lBaseId;         //配置Id
        public  List<Professional> listProfessional; //职业
        public  SixDimension       cAfterSixDimension;  //加成后六维
        /// <summary>
        /// Chooses which GConst state constant the growth formulas use. A raw value of 0 is grouped
        /// with 璇照境 and 开光境, so a field left at its default still gets the 炼气 constants.
        /// </summary>
        public  IMMORTALITYSTATE   immortalitystate;    //境界
        public  int nCurAnger;//当前怒气值
        public  long  lPsychicMax; //当前灵力最大值
        public  long  lPsychicCur; //当前灵力值
        /// <summary>
        /// Must be non-null before GetSkillLevel or GetSecret is called, because both call Find on
        /// it directly.
        /// </summary>
        public  List<UseSecret> listUseSecret; //功法
        public  long      lCurSecretId;//当前使用功法Id
        /// <summary>
        /// Both UseSecret.lBaseId and BaseSecretBook.lId are compared with this field. lCurSecretId
        /// is read by no method in this class.
        /// </summary>
        public long lCurBaseSecretId;//当前使用功法BaseId
        /// <summary>
        /// Feeds the triangular growth term (nLevel-1)*nLevel/2 in StateEachIncreament. Level 1
        /// contributes nothing, so the result there equals the realm's base constant.
        /// </summary>
        public  int nLevel;//境界等级
        /// <summary>
        /// Returns only the flat per-realm constant, with no level growth. Realms outside the four
        /// named groups fall through to 1.
        /// </summary>
        public  virtual  float StateBaseValue(GConst config)
        {
            // The explicit cast-to-int check catches a zero value even if zero is not one of the
            // named realms.
            if (immortalitystate == IMMORTALITYSTATE.璇照境 
                || immortalitystate == IMMORTALITYSTATE.开光境 
                ||   (int)immortalitystate == 0)
            {
                return config.fLianqiState;
            }
            else if(immortalitystate == IMMORTALITYSTATE.天道筑基境)
            {
                return config.fHugeZhujiState;
            }
            else if (immortalitystate == IMMORTALITYSTATE.地道筑基境)
            {
                return config.fMidZhujiState;
            }
            else if (immortalitystate == IMMORTALITYSTATE.人道筑基境)
            {
                return config.fSmallZhujiState;
            }

            // Neutral fallback for any realm not matched above.
            return 1;
        }

        /// <summary>
        /// Adds level growth to the realm base constant. The sum constant is divided by 45 and
        /// multiplied by the triangular number (nLevel-1)*nLevel/2. The three 筑基 realms share
        /// fZhuJiSumIncreament and differ only in the base they add.
        /// </summary>
        public  virtual float StateEachIncreament(GConst config)
        {
            if (immortalitystate == IMMORTALITYSTATE.璇照境 || immortalitystate == IMMORTALITYSTATE.开光境 || (int)immortalitystate == 0)
            {
                // Evaluated left to right in float, so the /2 never truncates. Example:
                // fLianQiSumIncreament 90 and nLevel 3 gives 90/45=2, then 2*2=4, then 4*3=12,
                // then 12/2=6, and the result is 6 plus fLianqiState.
                return config.fLianQiSumIncreament/45* (nLevel-1)*nLevel/2 + config.fLianqiState;
            }
            else if (immortalitystate == IMMORTALITYSTATE.天道筑基境)
            {
                return config.fZhuJiSumIncreament/45 * (nLevel-1) * nLevel / 2 + config.fHugeZhujiState;
            }
            else if (immortalitystate == IMMORTALITYSTATE.地道筑基境)
            {
                return config.fZhuJiSumIncreament / 45 * (nLevel-1) * nLevel / 2 + config.fMidZhujiState;
            }
            else if (immortalitystate == IMMORTALITYSTATE.人道筑基境)
            {
                return config.fZhuJiSumIncreament / 45 * (nLevel - 1) * nLevel / 2 + config.fSmallZhujiState;
            }
            // With an unmatched realm, each stat multiplier becomes 1 + 1*const instead of a
            // level-based value.
            return 1;
        }

        /// <summary>
        /// Result is base HP times (1 + growth*fLiftConst), plus each equipment piece's nAddHp,
        /// truncated to int. Equipment bonuses are flat and are not scaled by realm.
        /// </summary>
        public virtual int Hp(GConst config, BaseHeroFightAttribute heroFightAttribute,
            List<BackPack> listEquipment = null)
        {
            float ret = heroFightAttribute.nBasisHp;
            // Example: nBasisHp 100, growth 6 and fLiftConst 0.1 give 100*(1+0.6)=160.
            ret *= 1 +StateEachIncreament(config)* config.fLiftConst;

            // A null list means no equipment, so only the scaled base is returned.
            if (listEquipment != null)
            {
                foreach (var item in listEquipment)
                {
                    ClientProtocol.Equipment equipment = null;
                    // Every item's szItemData JSON is parsed again on each call. Attack and
                    // Defense parse the same list again on their own.
                    equipment = ET.JsonHelper.FromJson<ClientProtocol.Equipment>(item.szItemData);
                    ret += equipment.nAddHp;
                }
            }

            // The cast truncates toward zero, so 160 plus equipment bonuses totalling 19.9 becomes
            // 179.
            return (int)ret;
        }
        /// <summary>
        /// Same formula as Hp, using nBasisAttack, fAttackConst and each item's nAddAttack.
        /// </summary>
        public virtual int Attack(GConst config, BaseHeroFightAttribute heroFightAttribute,
             List<BackPack> listEquipment = null)
        {
            float ret = heroFightAttribute.nBasisAttack;
            ret *= 1 +StateEachIncreament(config)* config.fAttackConst;

            if (listEquipment != null)
            {
                foreach (var item in listEquipment)
                {
                    ClientProtocol.Equipment equipment = null;
                    equipment = ET.JsonHelper.FromJson<ClientProtocol.Equipment>(item.szItemData);
                    ret += equipment.nAddAttack;
                }
            }

            return (int)ret;
        }

        /// <summary>
        /// Same formula as Hp, using nBasisDefense, fDefenceConst and each item's nAddDefense.
        /// </summary>
        public virtual int Defense(GConst config, BaseHeroFightAttribute heroFightAttribute,
             List<BackPack> listEquipment = null)
        {
            float ret = heroFightAttribute.nBasisDefense;
            ret *= 1 + StateEachIncreament(config) * config.fDefenceConst;

                

            if (listEquipment != null)
            {
                foreach (var item in listEquipment)
                {
                    ClientProtocol.Equipment equipment = null;
                    equipment = ET.JsonHelper.FromJson<ClientProtocol.Equipment>(item.szItemData);
                    ret += equipment.nAddDefense;
                }
            }

            return (int)ret;
        }

        /// <summary>
        /// Finds the owned secret whose base id equals lCurBaseSecretId and returns its
        /// nCurrentSkillLevel.
        /// </summary>
        public  int GetSkillLevel()
        {
            UseSecret useSecret = listUseSecret.Find
                (delegate (UseSecret t)
                {
                    return t.lBaseId == lCurBaseSecretId;
                }
                );

            if (useSecret != null)
            {
                return useSecret.nCurrentSkillLevel;
            }

            // No matching secret (Find returned null) yields level 1, so GetSkill always gets a
            // level to use.
            return 1;
        }

        public  BaseHero GetBaseHero(List<BaseHero> listBaseHero)
        {
            // Returns null when no row's lId equals lBaseId.
            return listBaseHero.Find(delegate(BaseHero t) { return t.lId == lBaseId; });
        }

        /// <summary>
        /// Uses the same match as GetSkillLevel but returns the record itself, or null where
        /// GetSkillLevel would return 1.
        /// </summary>
        public UseSecret GetSecret()
        {
            return listUseSecret.Find
                (
                    delegate (UseSecret t)
                    {
                        return t.lBaseId == lCurBaseSecretId;
                    }
                );
        }

        /// <summary>
        /// Looks the book up by lCurBaseSecretId against BaseSecretBook.lId. This is the base id,
        /// not lCurSecretId.
        /// </summary>
        public BaseSecretBook GetBaseSecret(List<BaseSecretBook> listBaseSecretBook)
        {
            return listBaseSecretBook.Find
                (
                    delegate (BaseSecretBook t)
                    {
                        return t.lId == lCurBaseSecretId;
                    }
                );
        }

        /// <summary>
        /// Builds a new FightSkill on each call. The level comes from the currently equipped secret
        /// through GetSkillLevel, not from lid. The skill field is null when no BaseSkill has lId
        /// equal to lid.
        /// </summary>
        public FightSkill GetSkill(List<BaseSkill> listBaseSkill,long lid)
        {
            FightSkill fightSkill;
            fightSkill = new FightSkill();
            fightSkill.nLevel = GetSkillLevel();
            fightSkill.skill = listBaseSkill.Find
                (
                    delegate (BaseSkill t)
                    {
                        return t.lId == lid;
                    }
                );
            return fightSkill;
        }
    }
    #endregion
    #region 战斗角色属性
    /// <summary>
    /// Pairs a skill row with the level it is used at. GetSkill fills both fields.
    /// </summary>
    public class FightSkill
    {
        public int nLevel;
        public BaseSkill skill;
    }
    #endregion
    #region 根目录
    /// <summary>
    /// Root config object. Its single GConst supplies every constant the AbsHeroInfo formulas read.
    /// </summary>
    [System.Serializable]
    public class BaseConst
    {
        public  string version;
        public GConst gConst;

    }
    #endregion 
    #region 二级目录

    #region 突破表

    /// <summary>
    /// Table wrappers from here on share one shape: a version string and the rows. ListBaseConstant
    /// holds a single BaseConstant instead of a list, and ListGenerateHero carries a timestamp
    /// instead of a version.
    /// </summary>
    [System.Serializable]
    public class ListBaseBreak
    {
        public string version;
        public List<BaseBreak> listBaseBreak;



    }
    #endregion

    #region 建筑表

    [System.Serializable]
    public class ListBaseBuilder
    {

        public string version;
        public List<BaseBuilder> listBaseBuilder;

    }
    #endregion



    #region 建筑解锁表

    [System.Serializable]
    public class ListBaseBuilderUnlock
    {
        public string version;
        public  List<BaseBuilderUnlock> listBaseBuilderUnlock;
    }
    #endregion

    #region 建筑升级表

    [System.Serializable]
    public class ListBaseBuilderUpGrade
    {
        public string version;
        public List<BaseBuilderUpGrade> listBaseBuilderUpGrade;


    }
    #endregion

    #region 建筑工人解锁

    [System.Serializable]
    public class ListBaseBuilderWorkersUnLock
    {
        public string version;
        public List<BaseBuilderWorkersUnLock> listBaseBuilderWorkersUnLock;



    }
    #endregion

    #region 常量表

    [System.Serializable]
    public class ListBaseConstant
    {
        public string version;
        public BaseConstant baseConstant;



    }
    #endregion

    #region 丹药表

    [System.Serializable]
    public class ListBaseDanMedicine
    {
        public string version;
        public List<BaseDanMedicine> listBaseDanMedicine;



    }
    #endregion

    #region 索引表

    [System.Serializable]
    public class ListBaseEnergyConsume
    {

        public string version;
        public List<BaseEnergyConsume> listBaseEnergyConsume;

    }
    #endregion

    #region 委托任务_历练事件表

    [System.Serializable]
    public class ListBaseEntrustedTaskEvent
    {
        public List<BaseEntrustedTaskEvent> listEntrustedTaskEvent;
        public string version;

    }
    #endregion

    #region 装备表

    [System.Serializable]
    public class ListBaseEquipment
    {
        public string version;
        public List<BaseEquipment> listBaseEquipment;

    }
    #endregion



    #region 探索任务表

    [System.Serializable]
    public class ListBaseExploreTask
    {
        public string version;
        public List<BaseExploreTask> listBaseExploreTask;



    }
    #endregion
    #region 好感事件表

    [System.Serializable]
    public class ListBaseFavorabilityEvent
    {
        public List<BaseFavorabilityEvent> listFavEvent;
        public string version;
    }
    #endregion

    #region 食物表

    [System.Serializable]
    public class ListBaseFood
    {
        public string version;
        public List<BaseFood> listBaseFood;
    }
    #endregion

    #region 小梦通关表

    [System.Serializable]
    public class ListBaseGameLevels
    {
        public string version;
        /// <summary>
        /// Rows are BaseXMTCheckpoint records, although the wrapper name speaks of game levels.
        /// </summary>
        public List<BaseXMTCheckpoint> list;
    }
    #endregion

    #region 角色表

    [System.Serializable]
    public class ListBaseHero
    {
        public string version;
        public List<BaseHero> listBaseHero;
    }
    #endregion

    #region 角色战斗属性

    [System.Serializable]
    public class ListBaseHeroFightAttribute
    {
        public  string version;
        /// <summary>
        /// Rows are looked up elsewhere to give the BaseHeroFightAttribute that Hp, Attack and
        /// Defense read base values from.
        /// </summary>
        public  List<BaseHeroFightAttribute> list;
    }
    #endregion

    #region 材料表

    [System.Serializable]
    public class ListBaseMaterial
    {
        public string version;
        public List<BaseMaterial> listBaseMaterial;
    }
    #endregion

    #region 剧情表

    [System.Serializable]
    public class ListBaseNPC
    {
        public List<BaseNPC> listBaseNPC;
        public string version;
    }
    #endregion

    #region 运营特卖商品配置表

    [System.Serializable]
    public class ListBaseOperationSellGoods
    {
        public List<BaseOperationSellGoods> listBaseOperationSellGoods;

        public string version;
    }
    #endregion

    #region 特卖配置表
    [System.Serializable]
    public class ListBaseOperationSellDate
    {
        public List<BaseOperationSellDate> listBaseOperationSellDate;

        public string version;
    }
    #endregion

    #region 升级配置表

    [System.Serializable]
    public class ListBaseOperationUpgradeDate
    {
        public List<BaseOperationUpgradeDate> listBaseOperationUpgradeDate;

        public string version;
    }
    #endregion

    #region 炼丹制作

    [System.Serializable]
    public class ListBaseProcessingDemandConfig
    {
        public string version;
        public List<BaseProcessingDemandConfig> listBaseProcessingDemandConfig;

    }
    #endregion

    #region 产品表

    [System.Serializable]
    public class ListBaseProduct
    {
        public string version;
        public List<BaseProduct> listBaseProduct;

    }
    #endregion

    #region 品质系数表

    [System.Serializable]
    public class ListBaseQualityValue
    {
        public string version;
        public List<BaseQualityValue> listBaseQualityValue;

    }
    #endregion

    #region 丹方

    [System.Serializable]
    public class ListBaseRecipe
    {
        public string version;
        public List<BaseRecipe> listBaseRecipe;


    }
    #endregion

    #region 宗门表

    [System.Serializable]
    public class ListBaseSchool
    {
        public List<BaseSchool> listBaseSchool;
        public string version;


    }
    #endregion

    #region 宗门升级条件表

    [System.Serializable]
    public class ListBaseSchoolUpConditon
    {
        public List<BaseSchoolUpCondition> listBaseSchoolUpCondition;
        public string version;

    }
    #endregion

    #region 科技表

    [System.Serializable]
    public class ListBaseScience
    {

        public string version;
        public List<BaseScience> listBaseScience;


    }
    #endregion

    #region 科技解锁升级table

    [System.Serializable]
    public class ListBaseScienceUpGrade
    {

        public string version;
        public List<BaseScienceUpGrade> listBaseScienceUpGrade;


    }
    #endregion

    #region 功法表

    [System.Serializable]
    public class ListBaseSecretBook
    {
        public string version;
        public List<BaseSecretBook> listBaseSecretBook;


    }
    #endregion

    #region 遴选表

    [System.Serializable]
    public class ListBaseSelection
    {
        public List<BaseSelection> listBaseSelection;
        public string version;

    }
    #endregion

    #region 签到表

    [System.Serializable]
    public class ListBaseSignIn
    {
        public List<BaseSignIn> listBaseSignIn;
        public string version;
    }
    #endregion

    #region 技能表

    [System.Serializable]
    public class ListBaseSkill
    {
        public string version;
        public List<BaseSkill> listBaseSkill;
    }
    #endregion


    #region 技能Buff表

    [System.Serializable]
    public class ListBaseSkillEffect
    {
        public string version;
        public List<BaseSkillEffect> listBaseSkillEffect;
    }
    #endregion

    #region 日月星

    [System.Serializable]
    public class ListBaseSolarConfig
    {
        public string version;
        public List<BaseSolarConfig> listBaseSolarConfig;

    }
    #endregion

    #region 合成表

    [System.Serializable]
    public class ListBaseSynthesis
    {
        public string version;
        public List<BaseSynthesis> listBaseSynthesis;


    }
    #endregion

    #region 村民合成任务
    [System.Serializable]
    public class ListBaseVillagerSynthesisTask
    {
        public string version;
        public List<BaseVillagerSynthesisTask> listBaseVillagerSynthesisTask;

    }
    #endregion

    #region 愿望合成任务

    [System.Serializable]
    public class ListBaseWishSynthesisTask
    {

        public string version;
        public List<BaseWishSynthesisTask> listBaseWishSynthesisTask;


    }
    #endregion

    #region 公告栏任务表
    [System.Serializable]
    public class ListBaseBulletinBoardTask
    {
        public string version;
        public List<BaseBulletinBoardTask> listBaseBulletinBoardTask;
    }
    #endregion

    #region 建筑合成任务

    [System.Serializable]
    public class ListBaseBuildingSynthesisTask
    {
        public string version;
        public List<BaseBuildingSynthesisTask> listBaseBuildingSynthesisTask;

    }
    #endregion
    #region 合成订单

    [System.Serializable]
    public class ListBaseSynthesisCommodity
    {
        public string version;
        public List<BaseSynthesisCommodity> listBaseSynthesisCommodity;
    }
    #endregion
    #region 活跃任务表

    [System.Serializable]
    public class ListBaseActiveTasks
    {


        public string version;
        public List<BaseActiveTasks> listBaseActiveTasks;


    }
    #endregion
    #region 主线任务表

    [System.Serializable]
    public class ListBaseMainTasks
    {
        public string version;
        public List<BaseMainTasks> listBaseMainTasks;


    }
    #endregion
    #region 角色升级

    [System.Serializable]
    public class ListBaseUserUpGrade
    {
        public string version;
        public List<BaseUserUpGrade> listBaseUserUpGrade;


    }
    #endregion

    #region 村民表

    [System.Serializable]
    public class ListBaseVillager
    {
        public string version;
        public List<BaseVillager> listBaseVillager;


    }
    #endregion
    #region 村民产品
    [System.Serializable]
    public class ListBaseVillagerProducts
    {
        public string version;
        public List<BaseVillagerProducts> listBaseVillagerProducts;


    }
    #endregion
    #region 世界BOSS
    [System.Serializable]
    public class ListBaseWorldBeast
    {

        public string version;
        public List<BaseWorldBeast> list;
    }
    #endregion

    #region 角色

    [System.Serializable]
    public class ListCreateRole
    {
        public List<CreateRole> listCreateRole;
        public string version;
    }
    #endregion

    #region 生成英雄

    [System.Serializable]
    public class ListGenerateHero
    {
        public List<GenerateHero> listGenerateHero;
        /// <summary>
        /// Only table wrapper here with no version field. It carries a long timestamp instead.
        /// </summary>
        public long lTimeStamp;      
    }
    #endregion

    #region 功法升级

    [System.Serializable]
    public class ListSecretBookGrowthConfig
    {
        public string version;
        public List<SecretBookGrowthConfig> listSecretBookGrowthConfig;



    }
    #endregion
    #endregion

    #region 

    #region BaseSkill
    /// <summary>
    /// Skill row. The three effect slots pair an effect id with a trigger value, and GetDetail
    /// reads them in slot order.
    /// </summary>
    [System.Serializable]
    public class BaseSkill
    {
        public long lId;
        public string szIcon;
        public string szName;
        public long lEffect1Id;
        public long lEffect2Id;
        public long lEffect3Id;
        /// <summary>
        /// GetDetail treats a value above 0 as an active slot and prints it followed by a percent
        /// sign.
        /// </summary>
        public float fEffect1Triger;
        public float fEffect2Triger;
        public float fEffect3Triger;
        public AttackType eAttackType;
        /// <summary>
        /// GetDetail reads index 0 for skill id 1, so that row needs at least one entry.
        /// </summary>
        public List<float> listAtkValue;
        public float fRealHurt;
        public long lCastTime;
        public int nProficientcyDegree;
        /// <summary>
        /// Printed in the description text as the base that is raised to the skill level.
        /// </summary>
        public float fLevelMuti;          //技能等级增加系数
        public string szDetail;
        public enum AttackType 
        {
            敌方单体一段,
            敌方单体三段,
            敌方群体,
            己方单体BUFF,
            己方群体BUFF,
            自身BUFF,
            自身被动,
        }

        public object GetSkillEffect(long id)
        {
            return 1;
        }

        /// <summary>
        /// Builds display text. Only lId 1 has a template, and every other id returns an empty
        /// string.
        /// </summary>
        public string GetDetail()
        {
            string strDetail = string.Empty;
            switch (lId)
            {
                case 1:
                    {
                        // Base line uses listAtkValue[0] and fLevelMuti. The effect lines below
                        // are appended to it in slot order.
                        strDetail = string.Format("对敌方造成[{0}*({1}^技能等级)%]攻击力的伤害", listAtkValue[0], fLevelMuti);
                        // Each slot with a positive trigger appends a comma, a CRLF and one
                        // probability line. Triggers 20, 0 and 5 therefore add two lines, for
                        // slots 1 and 3.
                        if (fEffect1Triger>0)
                        {
                            strDetail = string.Format("{0},\r\n{1}%概率造成{2}效果",
                                    strDetail,
                                    fEffect1Triger,
                                    GetSkillEffect(lEffect1Id).ToString());
                        }

                        if (fEffect2Triger > 0)
                        {
                            strDetail = string.Format("{0},\r\n{1}%概率造成{2}效果",
                                    strDetail,
                                    fEffect2Triger,
                                    GetSkillEffect(lEffect2Id).ToString());
                        }
                        if (fEffect3Triger > 0)
                        {
                            strDetail = string.Format("{0},\r\n{1}%概率造成{2}效果",
                                   strDetail,
                                   fEffect3Triger,
                                   GetSkillEffect(lEffect3Id).ToString());
                        }
                    }
                    break;
                // Ids without a template leave strDetail empty.
                default:
                    break;
            }
            return strDetail;
        }
    }
    #endregion

    #region BaseSkillEffect
    /// <summary>
    /// Buff or debuff row that skills reference through lEffect1Id to lEffect3Id.
    /// </summary>
    [System.Serializable]
    public class BaseSkillEffect
    {
        public long lId;
        public string szName;
        public string szIcon;
        public long lUnlockContionEffectId;
        public Type eType;
        public EffectType eEffectType;
        public float fValue;
        public float fDuration;
        /// <summary>
        /// Cap on stacking. GetDetail prints it together with fDuration.
        /// </summary>
        public int nMaxLayer;
        public string szDetail;

        /// <summary>
        /// Only the 攻击加 effect type has a description. All other types return an empty string.
        /// </summary>
        public string GetDetail()
        {
            string strDetail = string.Empty;
            if (eEffectType == EffectType.攻击加)
            {
                strDetail = string.Format("增加[10%*层数]的攻击,持续时间{0}秒,最大层数{1}层。", fDuration, nMaxLayer);
            }
            return strDetail;
        }

        public enum Type
        {
            BUFF,
            DEBUFF,
            被动,
            瞬发,
        }

        /// <summary>
        /// Members carry implicit sequential int values, so inserting or reordering entries shifts
        /// the value of every member after that point.
        /// </summary>
        public enum EffectType
        {
            生命加,
            生命减,
            攻击加,
            攻击减,
            防御加,
            防御减,
            命中加,
            命中减,
            暴击加,
            暴击减,
            攻速加,
            攻速减,
            移速加,
            移速减,
            攻距加,
            攻距减,
            闪避加,
            闪避减,
            暴伤加,
            暴伤减,
            真伤加,
            真伤减,
            生存,
            毁灭,

            金抗加,
            金抗减,
            木抗加,
            木抗减,
            水抗加,
            水抗减,
            火抗加,
            火抗减,
            土抗加,
            土抗减,
            五行抗加,
            五行抗减,
            //内部控制
            禁锢,               //BUFF状态下不能释放技能
            禁锢技能,            //禁锢当前状态下所释放的技能
            免疫DEBUFF,          //免疫DEBUFF

            清除DEBUFF,
            血量护盾,            //血量护盾值 = 施法者攻击 * 概率系数A+施法者防御 * 概率系数B+ 施法者生命 * 概率系数C + 概率系数D
            技能增加一个效果,
            //目标作用
            掉血,
            回血,
            吸血,       //根据百分比吸施法者的血量，吸血量不能超过目标最大血量应扣除血量
            加血,       //给目标加血量，单体目标不能超过目标最大血量应扣除血量，群体目标超过最大血量应扣除血量
            阻止回血,
                     //50%几率无法回复血量

            吸怒,
            阻止回怒,
            暴击标记,
        }


    }
    #endregion

    #region BaseActiveTasks
    /// <summary>
    /// Active-task row. Rewards are split into item rewards and currency rewards.
    /// </summary>
    [System.Serializable]
    public class BaseActiveTasks
    {
        public long lId;
        public string szName;
        public TaskType taskType;

        public int                             sort;
        public long                            finishCriteria;
        public List<BaseSynthesisTaskReward>    propReward;   //道具奖励
        public List<CurrencyTypeAndCount>      currencyReward; //货币奖励


        public enum TaskType
        {
            每日签到,
            累计在线,
            免费领钻石,
            免费领体力,
            免费领银币,
            MaxCount,
            累计观看视频,
        }
    }

    #endregion

    #region BaseBreak

    /// <summary>
    /// One required item, identified by backpack item type plus id, with its quantity.
    /// </summary>
    [System.Serializable]
    public class BaseBreakItems
    {
        public BackPack.ItemType type;
        public long lid;
        public int nCount;
    }
    /// <summary>
    /// One required currency or resource payment, given as a consumption type and an amount.
    /// </summary>
    [System.Serializable]
    public class BaseBreakCurrencyFood
    {
        public ConsumptionType consumptionType;
        public int nValue;
    }
    /// <summary>
    /// Breakthrough step from curStarNum/curMax to nToStarNum/nToMax. It lists the items and
    /// currency payments the step consumes.
    /// </summary>
    [System.Serializable]
    public class BaseBreak
    {

        public  int curStarNum;
        public  int nToStarNum;
        public  int curMax;
        public  int nToMax;
        public  List<BaseBreakItems> ListNeedItems;
        public List<BaseBreakCurrencyFood> listNeedCurrencyFoods;
        public int szListCurrencyFood;
        public  string szDetail;
  
    }
    #endregion



    #region BaseBuilder
    /// <summary>
    /// Building definition row. eProfessional ties the building to one profession value.
    /// </summary>
    [System.Serializable]
    public class BaseBuilder
    {

        public long               lId;
        public string             szIcon;
        public string             szName;
        public Locaiton           eBuildLocation;        
        public int                nMaxLevel;  
        public Professional.EProfessional  eProfessional ;
        public string             szDetail;
        public int                nMaxUnLock;   //允许解锁的最大建筑数
  
        public enum Locaiton
        {
            营地,
            世界,
            /// <summary>
            /// MaxCount equals the number of members before it, here 2.
            /// </summary>
            MaxCount,
        }
    }
    #endregion

    #region BaseBuilderUnlock
    /// <summary>
    /// Per-building unlock and production config. It chains to a following building through
    /// nextBuildingId.
    /// </summary>
    [System.Serializable]
    public class BaseBuilderUnlock
    {
        public  long lId;
        public  string szName;
        public string szIcon;
        public  int unlockNeed;//解锁需求
        public  List<BaseBuilderOtherIcon> otherIcons;//建筑其他状态图标;按生长状态排序
        public  long nextBuildingId;//获取下一个建筑的id
        public  int unlockUserLevel;//解锁需求的等级
        public  int unlockLastBuildingLevel;//解锁需求的上一个建筑等级
        /// <summary>
        /// Stored as text rather than as a number, unlike the other requirement fields.
        /// </summary>
        public string needSilver; //解锁需求的银币数量
        public List<BaseSynthesisTaskReward> rewards;//奖励
        public List<int> addSaleCountNeed;//每次增产需求 每次增加的产品数量为addSaleCountNeed*2^(当前等级-1)
        public string miniIcon;//建筑简约图标
        public string szDetail;//建筑描述
        public string Description;//建筑描述

        public string unlockFunction;//解锁功能（文字）
        public List<string> goodReviews;// 好评配置
        public List<string> badReviews;// 差评配置
        public int generalBadProbability; //出差评概率
        public int specialBadProbability; //出有特征的差评概率
        public bool isHaveSynthesis;
        public int needMoreTimes;          //任务消耗比数
        public int fabricateTime;
        public int sellTime;
        public int maxLevel;

    }

    /// <summary>
    /// One alternate icon, tagged with the growth stage it applies from. otherIcons holds these in
    /// stage order.
    /// </summary>
    [System.Serializable]
    public class BaseBuilderOtherIcon
    {

        public string otherIcon;//建筑其他状态图标
        public int curStage;//表示生长到这个图样阶段


    }
    #endregion




    #region BaseBuilderUpGrade
    /// <summary>
    /// One prerequisite for an upgrade. The type tells whether the requirement is on the 宗门 or on a
    /// building, and nLevel is the required level.
    /// </summary>
    [System.Serializable]
    public  class BuilderUpConditon
    {
        
        public BuilderUpConditonType builderUpConditonType;
      
        public long lBuilderId;
 
        public int nLevel;

        public enum BuilderUpConditonType
        {
            宗门,
            建筑,
        }
    }
    [System.Serializable]
    public class BuilderUpItems
    {
        public BackPack.ItemType type;
        public long lid;
        public int nCount;
    }
    [System.Serializable]
    public class BuilderUpCurrencyFood
    {
        public ConsumptionType consumptionType;
        public int nValue;
    }
    /// <summary>
    /// One upgrade step to nToLevel. It requires every condition in ListNeedConditions and consumes
    /// the listed items and currency payments.
    /// </summary>
    [System.Serializable]
    public class BaseBuilderUpGrade
    {
        public long lId;
        public long lBaseBuliderID;
        public int nToLevel;
        public List<BuilderUpConditon> ListNeedConditions;
        public List<BuilderUpItems> ListNeedItems;
        public List<BuilderUpCurrencyFood> listNeedCurrencyFoods;
        public int szListCurrencyFood;
        public string szDetail;

    }
    #endregion

    #region BaseBuilderWorkersUnLock

    [System.Serializable]
    public class BuilderWorkersUnLockItems
    {
        public BackPack.ItemType type;
        public long lid;
        public int nCount;
    }
    [System.Serializable]
    public class BuilderWorkersUnLockCurrencyFood
    {
        public ConsumptionType consumptionType;
        public int nValue;
    }
    /// <summary>
    /// Cost of raising a building's unlocked worker count to nToUnLockNum, given as items plus
    /// currency payments.
    /// </summary>
    [System.Serializable]
    public class BaseBuilderWorkersUnLock
    {
 
        public long lId;
        public long lBaseBuliderID;
        public int nToUnLockNum;
        public List<BuilderWorkersUnLockItems> ListNeedItems;
        public List<BuilderWorkersUnLockCurrencyFood> listNeedCurrencyFoods;
        public int szListCurrencyFood;
        public string szDetail;
    }
    #endregion

    #region 常量GConst
    /// <summary>
    /// Global tuning constants. fAttackConst, fDefenceConst and fLiftConst scale stat growth in
    /// AbsHeroInfo, and the realm and sum-increment fields below feed StateBaseValue and
    /// StateEachIncreament.
    /// </summary>
    [System.Serializable]
    public class GConst
    {
        public  int nStrenghConst;
        public  int nPsychicConst;
        public  int nliftCountConst;
        public  int nHappinessConst;
        public  int nMaxDrugResistanceConst;
        public  int nDrugResistanceConst;
        public  int nMaxFeedFullConst;
        public  int nFeedFullConst;
        public  int KarmaConst;
        public  int nMaxKarmaConst;
        /// <summary>
        /// Multiplier on the realm growth factor in Attack: base*(1+growth*fAttackConst).
        /// </summary>
        public  float fAttackConst;
        public  float fSixDimensionConst;
        public  float fDefenceConst;
        /// <summary>
        /// Multiplier on the realm growth factor in Hp. fDefenceConst plays the same role in
        /// Defense.
        /// </summary>
        public  float fLiftConst;
        public  float fSpiritConst;
        public  float fMoveSpeedConst;
        public  float fAttackSpeedConst;
        public  float fAccurateConst;
        public  float fDodgeConst;
        public  float fCritConst;
        public  float fCritDamageConst;
        public  float fToughnessConst;
        public  float fRealDamageConst;
        public  float fRestrainEleConst;
        public  float fBeRestrainEleConst;
        public  float fProEleOneRadio;
        public  float fProEleTwoRadio;
        public  float fProEleThreeRadio;
        public  float fProEleFourRadio;
        public  float fProEleFiveRadio;
        public  float fProcessionLowRadio;
        public  float fProcessionMidRadio;
        public  float fProcessionUpRadio;
        /// <summary>
        /// Returned as-is by StateBaseValue for the 炼气 group. StateEachIncreament also adds it as
        /// the base under the level growth term.
        /// </summary>
        public  float fLianqiState;
        public  float fHugeZhujiState;
        public  float fMidZhujiState;
        public  float fSmallZhujiState;
        public float fSimBuffDur;
        public  float fComBuffDur;
        public  int nMaxAnger;
        public int nAttackAnger;
        public int nShotAnger;
        public  int nBaseTimeRatio;
        public  int nMaxDurability;
        public  int nStudyProfessional;
        public  int nForgetProfessional;
        public  int nRightRow100;
        public  int nDefaultProdutonQuCount;
        /// <summary>
        /// Split by 45 and then multiplied by the triangular level factor. fZhuJiSumIncreament is
        /// used the same way for all three 筑基 realms.
        /// </summary>
        public float fLianQiSumIncreament;
        public float fZhuJiSumIncreament;
        public  int FightHP;
        public int FightAttack;
        public int FightDefence;
        public  int nExploreTaskByDay;
        public  int nnRestExploreTask;
        public  int nRNTaskPreHalfHour;
        /// <summary>
        /// Costs and rarity ratios for single and ten-pull selection, followed by per-rarity
        /// min/max value bounds.
        /// </summary>
        public int nOnceSelectionCStar;   //一次遴选消耗招募令数
        public float fTenSelectionStarRadio; //十次
        public int nTenSelectionCStone;      //十次遴选消耗仙石
        public float fTenSelectionStoneRadio; //十次
        public float fTXHJSelectionSSR_Radio; //天行皓罡
        public float fTXHJSelectionSR_Radio;  //天行皓罡
        public float fTXHJSelectionR_Radio;   //天行皓罡
        public float fLTJSelectionSSR_Radio;  //乾坤星立
        public float fLTJSelectionSR_Radio;   //乾坤星立
        public float fLTJSelectionR_Radio;    //乾坤星立
        public float fLTJSelectionN_Radio;    //乾坤星立
        public int nSSR_RoleMinValue;          //SSR角色最小值
        public int nSSR_RoleMaxValue;          //SSR角色最大值
        public int nSR_RoleMinValue;       //SR角色最小值
        public int nSR_RoleMaxValue;        //SR角色最大值
        public int nR_RoleMinValue;      //R角色最小值
        public int nR_RoleMaxValue;       //R角色最大值

    }
    #endregion

    #region 常量表

    /// <summary>
    /// Single record of scalar game constants, covering caravan timing, guard attacks, click
    /// rewards and haste limits.
    /// </summary>
    [System.Serializable]
    public class BaseConstant
    {
        public long MysteriousCaravanseraiResidenceTime;
        public long MysteriousCaravanseraiMinIntervalTime;
        public long MysteriousCaravanseraiMaxIntervalTime;
        public int MysteriousCaravanseraiVisitorCount;
        public long MysteriousCaravanseraiVisitorTime;
        public int GuardInitAttackTimes;
        public int GuardAddAttackTimes;
        public int BadRatingOfBuildingUpgrandeLevel;
        public  int TwigAddSilver;
        public  int ThiefAddSilver;
        public  int WidePigAddSilver;
        public  int ThiefClickTimes;
        public  int WidePigClickTimes;
        public  long MaxHastenTime;
        public  long RecoverHastenTime;
        public  int HastenAddSilverTimes;
        public  int BuyHastenTimeNeed;
        public  int BuildingSellUpgrandeLevel;
        public  int BuildingProduceUpgrandeLevel;
        public int DailyUnlockBackpackCount;

    }
    #endregion

    #region BaseDanMedicine

    /// <summary>
    /// Pill row. eUseLimit gives the realm the pill is restricted to, and eType picks one of the
    /// effect categories below.
    /// </summary>
    [System.Serializable]
    public class BaseDanMedicine
    {
        public  long lId;
        public string szIcon;
        public  string szName;
        public  ELEMENT eElement;
        public DanMedicineType eType;
        public IMMORTALITYSTATE eUseLimit;
        public  int nQuality;
        public string szValue;
        public  string szDetail;
        public  int szPrice;
        public int szSellTime;

        public enum DanMedicineType
        {
            化气,
            练功,
            辟谷,
            化神,
            提高道心,
            突破符位,
            突破阵位,
            突破丹位,
            聚灵阵位,
            点化阵位,
            /// <summary>
            /// MaxCount equals the number of members before it, here 10.
            /// </summary>
            MaxCount,
        }
    }
    #endregion

    #region BaseEnergyConsume

    /// <summary>
    /// Maps an id to one consumption type and its amount.
    /// </summary>
    [System.Serializable]
    public class BaseEnergyConsume
    {
        public  long lId;
        public ConsumptionType eType;
        public  int nValue;
        public  string szDetail;

    }
    #endregion

    #region BaseEntrustedTaskEvent
    /// <summary>
    /// Entrusted-task event. It lists the goods it grants and the goods it costs.
    /// </summary>
    [System.Serializable]
    public class BaseEntrustedTaskEvent
    {
        public  long lId;
        public  List<Goods> listReward;
        public List<Goods> listConsume;
        public  string szDetail;
    }

    #endregion

    #region BaseEquipment
    /// <summary>
    /// Equipment row. Hp, attack and defense each come as a min/max pair, and an item's concrete
    /// bonuses are kept in its own JSON, which Hp, Attack and Defense read.
    /// </summary>
    [System.Serializable]
    public class BaseEquipment
    {
        public long lId;
        public ELEMENT eEleType;
        public  string szName;
        public string szIcon;
        public Type eType;
        public int nMinQuality;
        public IMMORTALITYSTATE eUseLimit;
        public  int nMinHp;
        public  int nMaxHp;
        public  int nMinttack;
        public  int nMaxttack;
        public  int nMinDefense;
        public  int nMaxDefense;
        public string szDetail;

        public enum Type
        {
            头饰,
            衣服,
            裤子,
            鞋子,
            武器,
            法宝,
            /// <summary>
            /// MaxCount equals the number of slot types before it, here 6.
            /// </summary>
            MaxCount,
        }

    }
    #endregion

    #region 探索任务
    /// <summary>
    /// Single item reward: backpack item type, item id and count.
    /// </summary>
    [System.Serializable]
    public class TaskItemAward
    {
        public BackPack.ItemType eItemType;
        public long  lItemId;
        public int nCount;
    }

    /// <summary>
    /// Exploration task row. It has realm, talent and element requirements, one item reward, one
    /// currency reward and a list of energy costs.
    /// </summary>
    [System.Serializable]
    public class BaseExploreTask
    {

        public  long lId;
        public  int nQuality;
        public  IMMORTALITYSTATE eUseState;
        public  string szTaskTitle;
        public  string szTaskDescription;
        public  IMMORTALITYSTATE eStateCon;
        public Professional.EProfessional eTalentCon;
        public  ELEMENT eElementCon;
        public TaskItemAward taskItemAward;
        public Energyconsume taskCurrencyAward;
        public List<Energyconsume> ListEnergyconsume;
        public  string szDetail;

    }

    #endregion
    #endregion



}
