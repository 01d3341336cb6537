/*
 * Holds the client's static configuration tables, each received as a ClientProtocol list or object
 * and kept for the rest of the game to read. Data comes in only through the Set methods, which
 * store the passed reference as is. It goes out through read-only properties that hand back that
 * same instance, and through Get methods that scan a list for an entry by lId or builder id. Every
 * table stays null until its setter runs, so a read before then yields null and a lookup throws.
 * The shop section regroups the product table by store type and quality and publishes the result
 * to the Cache singleton, so SetProduct must run before SetAllShopMarket.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientProtocol;
using DG.Tweening;

namespace ET
{
    /// <summary>
    /// One instance gathers every table. Nothing in the class copies, validates or cross-checks the
    /// incoming data, so each table is exactly what its setter last received.
    /// </summary>
    public class BaseDataStruct
    {
        #region 变量
        /// <summary>
        /// A single global object rather than a list. SetConst replaces it whole and GConst returns
        /// it unchanged.
        /// </summary>
        ClientProtocol.GConst gConst; //全局数据

        //配置数据列表
        private List<ClientProtocol.BaseBuilder> listBaseBuilder;   //建筑
        /// <summary>
        /// Kept apart from listBaseBuilder. No method here links upgrade rows to their building;
        /// callers match them themselves.
        /// </summary>
        private List<ClientProtocol.BaseBuilderUpGrade> listBaseBuilderUpGrade;    //建筑升级
        private List<ClientProtocol.BaseBuilderWorkersUnLock> listBaseBuilderWorkersUnLock;   //建筑员工解锁
        private List<ClientProtocol.BaseBreak> listBaseBreak;    //英雄或伙伴突破
        private List<ClientProtocol.BaseDanMedicine> listBaseDanMedicine;   //英雄或伙伴丹药
        private List<ClientProtocol.BaseEnergyConsume> listBaseEnergyConsume;    //英雄或伙伴体力消耗
        private List<ClientProtocol.BaseEquipment> listBaseEquipment;  //装备
        private List<ClientProtocol.BaseFood> listBaseFood;  //食材
        /// <summary>
        /// GetHero searches this list by lId with a linear scan, so when ids repeat the first row
        /// in list order wins.
        /// </summary>
        private List<ClientProtocol.BaseHero> listBaseHero;  //英雄配置
        /// <summary>
        /// Both SetHeroFightAttribute and SetBaseHeroFightAttribute write this field. Whichever
        /// runs last decides the list that both lookup methods search.
        /// </summary>
        private List<ClientProtocol.BaseHeroFightAttribute> listBaseHeroFightAttribute;  //英雄战斗属性
        private List<ClientProtocol.BaseMaterial> listBaseMaterial;   //材料列表
        private List<ClientProtocol.BaseProcessingDemandConfig> listBaseProcessingDemandConfig;  //铁匠定制
        /// <summary>
        /// Source for the shop grouping below. Its order decides the order of the stores and of
        /// their quality groups in the built shop list.
        /// </summary>
        private List<ClientProtocol.BaseProduct> listBaseProduct;  //基础商品
        private List<ClientProtocol.BaseQualityValue> listBaseQualityValue;   //品级分数
        /// <summary>
        /// GetRecioe searches this list by lId and GetListRecioe by lBuilderId.
        /// </summary>
        private List<ClientProtocol.BaseRecipe> listBaseRecipe;  //配方
        private List<ClientProtocol.BaseSecretBook> listBaseSecretBook;  //秘籍列表
        private List<ClientProtocol.BaseSkill> listBaseSkill;   //技能
        private List<ClientProtocol.BaseSkillEffect> listBaseSkillEffect;    //技能效果
        private List<ClientProtocol.BaseSolarConfig> listBaseSolarConfig;    //二十四节气配置表
        private List<ClientProtocol.SecretBookGrowthConfig> listSecretBookGrowthConfig; //秘籍成长配置
        /// <summary>
        /// ListXMTCheckpoint and GetXMTCheckpointConfig both return this list whole, and
        /// GetXMTcHECheckpointData searches it by lId.
        /// </summary>
        private List<ClientProtocol.BaseXMTCheckpoint> listBaseXMTCheckpoint;  //四级太虚秘境配置数据
        private List<ClientProtocol.CreateRole> listCreateRole;
        private List<ClientProtocol.BaseExploreTask> listBaseExploreTask;
        private List<ClientProtocol.BaseSelection> listSelection;
        private List<ClientProtocol.BaseSchool> listBaseSchool;
        private List<ClientProtocol.BaseSchoolUpCondition> listBaseSchoolUpCondition;
        private List<ClientProtocol.BaseFavorabilityEvent> listBaseFavorabilityEvent;
        private List<ClientProtocol.BaseNPC> listBaseNPC;  //世界Npc配置数据
        private List<ClientProtocol.BaseSignIn> listSignIn;
        private List<ClientProtocol.BaseTaskRewardConfig> listTaskRewardConfig;
        private List<ClientProtocol.BaseEntrustedTaskEvent> listBaseEntrustedTaskEvent; //委托随机事件数据
        private List<ClientProtocol.BaseWorldBeast> listBaseWorldBeast;    //妖兽配置
        private List<ClientProtocol.BaseScience> listBaseScience;    //科研大类配置
        private List<ClientProtocol.BaseScienceUpGrade> listBaseScienceUpGrade;    //科研升级配置
        private List<ClientProtocol.BaseSynthesis> listBaseSynthesis;    //合成大类配置
        private List<ClientProtocol.BaseBuilderUnlock> listBaseBuilderUnlock;  //建筑解锁
        private List<ClientProtocol.BaseBuildingSynthesisTask> listBaseBuildingSynthesisTask;  //建筑类合成任务
        private List<ClientProtocol.BaseVillagerSynthesisTask> listBaseVillagerSynthesisTask;   //村民类合成任务
        private List<ClientProtocol.BaseWishSynthesisTask> listBaseWishSynthesisTask;  //许愿池
        private List<ClientProtocol.BaseBulletinBoardTask> listBaseBulletinBoardTask;  //告示栏
        private List<ClientProtocol.BaseSynthesisCommodity> listBaseSynthesisCommodity;    //合成商品列表
        private List<ClientProtocol.BaseSynthesisInitial> listBaseSynthesisInitial;    //建筑初始设置开关
        private List<ClientProtocol.BaseUserUpGrade> listBaseUserUpGrade;    //玩家升级
        private List<ClientProtocol.BaseVillager> listBaseVillager;  //村民列表
        private List<ClientProtocol.BaseVillagerProducts> listBaseVillagerProducts;    //村民采集物列表
        private List<ClientProtocol.BaseOperationSellGoods> listBaseOperationSellGoods;   //运营场景基础
        private List<ClientProtocol.BaseOperationSellDate> listBaseOperationSellDate;   //运营场景时间
        private List<ClientProtocol.BaseOperationUpgradeDate> listBaseOperationUpgradeDate;  //运营场景升级
        private List<ClientProtocol.BaseActiveTasks> listBaseActiveTasks;   //每日任务
        private List<ClientProtocol.BaseMainTasks> listBaseMainTasks;  //主线任务
        /// <summary>
        /// A single record like gConst, set through SetBaseConstant and read through Constant.
        /// </summary>
        private ClientProtocol.BaseConstant constant;
        #endregion
        #region 属性
        /// <summary>
        /// Each property returns the stored reference itself. An Add or Remove on a returned list
        /// therefore changes the table for every other reader.
        /// </summary>
        public ClientProtocol.GConst GConst { get { return gConst; } }
        /// <summary>
        /// Returns null until SetBuilder has run, as every list property does before its setter.
        /// </summary>
        public List<ClientProtocol.BaseBuilder> ListBaseBuilder { get { return listBaseBuilder; } }
        public List<ClientProtocol.BaseBuilderUpGrade> ListBaseBuilderUpGrade { get { return listBaseBuilderUpGrade; } }
        public List<ClientProtocol.BaseBuilderWorkersUnLock> ListBaseBuilderWorkersUnLock { get { return listBaseBuilderWorkersUnLock; } }
        public List<ClientProtocol.BaseBreak> ListBaseBreak { get { return listBaseBreak; } }
        public List<ClientProtocol.BaseDanMedicine> ListBaseDanMedicine { get { return listBaseDanMedicine; } }
        public List<ClientProtocol.BaseEnergyConsume> ListBaseEnergyConsume { get { return listBaseEnergyConsume; } }
        public List<ClientProtocol.BaseEquipment> ListBaseEquipment { get { return listBaseEquipment; } }
        public List<ClientProtocol.BaseFood> ListBaseFood { get { return listBaseFood; } }
        public List<ClientProtocol.BaseHero> ListBaseHero { get { return listBaseHero; } }
        public List<ClientProtocol.BaseHeroFightAttribute> ListBaseHeroFightAttribute { get { return listBaseHeroFightAttribute; } }
        public List<ClientProtocol.BaseMaterial> ListBaseMaterial { get { return listBaseMaterial; } }
        public List<ClientProtocol.BaseProcessingDemandConfig> ListBaseProcessingDemandConfig { get { return listBaseProcessingDemandConfig; } }
        public List<ClientProtocol.BaseProduct> ListBaseProduct { get { return listBaseProduct; } }
        public List<ClientProtocol.BaseQualityValue> ListBaseQualityValue { get { return listBaseQualityValue; } }
        public List<ClientProtocol.BaseRecipe> ListBaseRecipe { get { return listBaseRecipe; } }
        public List<ClientProtocol.BaseSecretBook> ListBaseSecretBook { get { return listBaseSecretBook; } }
        public List<ClientProtocol.BaseSkill> ListBaseSkill { get { return listBaseSkill; } }
        public List<ClientProtocol.BaseSkillEffect> ListBaseSkillEffect { get { return listBaseSkillEffect; } }
        public List<ClientProtocol.BaseSolarConfig> ListBaseSolarConfig { get { return listBaseSolarConfig; } }
        public List<ClientProtocol.SecretBookGrowthConfig> ListSecretBookGrowthConfig { get { return listSecretBookGrowthConfig; } }
        public List<ClientProtocol.BaseXMTCheckpoint> ListXMTCheckpoint { get { return listBaseXMTCheckpoint; } }
        public List<ClientProtocol.BaseSignIn> ListSignIn { get { return listSignIn; } }
        public List<ClientProtocol.BaseTaskRewardConfig> ListTaskRewardConfig { get { return listTaskRewardConfig; } }
        public List<ClientProtocol.BaseWorldBeast> ListBaseWorldBeast { get { return listBaseWorldBeast; } }
        public List<ClientProtocol.BaseScience> ListBaseScience { get { return listBaseScience; } }
        public List<ClientProtocol.BaseScienceUpGrade> ListBaseScienceUpGrade { get { return listBaseScienceUpGrade; } }
        public List<ClientProtocol.BaseSynthesis> ListBaseSynthesis { get { return listBaseSynthesis; } }
        public List<ClientProtocol.BaseBuilderUnlock> ListBaseBuilderUnlock { get { return listBaseBuilderUnlock; } }
        public List<ClientProtocol.BaseBuildingSynthesisTask> ListBaseBuildingSynthesisTask { get { return listBaseBuildingSynthesisTask; } }
        public List<ClientProtocol.BaseVillagerSynthesisTask> ListBaseVillagerSynthesisTask { get { return listBaseVillagerSynthesisTask; } }
        public List<ClientProtocol.BaseWishSynthesisTask> ListBaseWishSynthesisTask { get { return listBaseWishSynthesisTask; } }
        public List<ClientProtocol.BaseBulletinBoardTask> ListBaseBulletinBoardTask { get { return listBaseBulletinBoardTask; } }
        public List<ClientProtocol.BaseSynthesisCommodity> ListBaseSynthesisCommodity { get { return listBaseSynthesisCommodity; } }
        public List<ClientProtocol.BaseSynthesisInitial> ListBaseSynthesisInitial { get { return listBaseSynthesisInitial; } }
        public List<ClientProtocol.BaseUserUpGrade> ListBaseUserUpGrade { get { return listBaseUserUpGrade; } }
        public List<ClientProtocol.BaseVillager> ListBaseVillager { get { return listBaseVillager; } }
        public List<ClientProtocol.BaseVillagerProducts> ListBaseVillagerProducts { get { return listBaseVillagerProducts; } }
        public List<ClientProtocol.BaseOperationSellGoods> ListBaseOperationSellGoods { get { return listBaseOperationSellGoods; } }
        public List<ClientProtocol.BaseOperationSellDate> ListBaseOperationSellDate { get { return listBaseOperationSellDate; } }
        public List<ClientProtocol.BaseOperationUpgradeDate> ListBaseOperationUpgradeDate { get { return listBaseOperationUpgradeDate; } }
        public List<ClientProtocol.BaseActiveTasks> ListBaseActiveTasks { get { return listBaseActiveTasks; } }
        public List<ClientProtocol.BaseMainTasks> ListBaseMainTasks { get { return listBaseMainTasks; } }
        public ClientProtocol.BaseConstant Constant { get { return constant; } }
        #endregion
        #region 临时变量
        public ClientProtocol.BaseRecipe seletedBaseRecipe; //在商店选择的配方数据
        /// <summary>
        /// These expression-bodied getters behave like the properties above. They return the stored
        /// list, which stays null until the matching setter has run.
        /// </summary>
        public List<ClientProtocol.CreateRole> ListCreateRole { get => listCreateRole; }   //角色创建数据
        public List<ClientProtocol.BaseExploreTask> ListBaseExploreTask { get => listBaseExploreTask; }   //探索任务数据
        public List<ClientProtocol.BaseSelection> ListBaseSelection { get => listSelection; }   //探索任务选项数据
        public List<ClientProtocol.BaseSchool> ListBaseSchool { get => listBaseSchool;}   //宗派数据
        public List<ClientProtocol.BaseSchoolUpCondition> ListBaseSchoolUpCondition { get => listBaseSchoolUpCondition;}   //弟子晋升条件
        public List<ClientProtocol.BaseFavorabilityEvent> ListBaseFavorabilityEvent { get => listBaseFavorabilityEvent; }   //好感度事件条件
        public List<ClientProtocol.BaseNPC> ListBaseNPC { get => listBaseNPC; }   //NPC数据
        public List<ClientProtocol.BaseEntrustedTaskEvent> ListBaseEntrustedTaskEvent { get => listBaseEntrustedTaskEvent; } //委托事件数据
        /// <summary>
        /// 设置所有商店
        /// </summary>
        void SetAllShopMarket()
        {
            // First pass. It builds one ShopMarket per distinct eStoreType in listBaseProduct, in
            // order of first appearance. Only empty quality-group lists are created here; no
            // products are placed yet.
            var _ListShopMarket = new List<ShopMarket>();
            // Count is read before the loop, so a null listBaseProduct throws here. SetProduct has
            // to have run first.
            Debug.Log("商店===" + this.listBaseProduct.Count);
            for (int i = 0; i < listBaseProduct.Count; i++)
            {
                var baseProduct = listBaseProduct[i];
                // b stays true only while no shop built so far has this store type. The inner scan
                // is linear, so the pass costs roughly products times distinct store types.
                bool b = true;
                foreach (var item in _ListShopMarket)
                {
                    if (item.eType == baseProduct.eStoreType)
                    {
                        b = false;
                        break;
                    }
                }
                if (b)
                {
                    ShopMarket _ShopMarket = new ShopMarket();
                    _ShopMarket.eType = listBaseProduct[i].eStoreType;
                    // The shop name is the store type's ToString text; if eStoreType is an enum,
                    // that is the member name.
                    _ShopMarket.ShopName = _ShopMarket.eType.ToString();
                    // Starts empty so SortProductMarket can add quality groups without a null
                    // check.
                    _ShopMarket.listShopMarketLeftModel = new List<ShopMarketLeftModel>();
                    _ListShopMarket.Add(_ShopMarket);
                }
            }
            // Hands the shop list on to be filled. The Cache is only assigned at the end of that
            // call.
            SortProductMarket(_ListShopMarket);
        }

        /// <summary>
        /// Second pass over listBaseProduct. Each product goes into its store's shop, under the
        /// ShopMarketLeftModel whose nQuality matches, and that group is created the first time its
        /// quality appears. Example: products (store A, quality 1), (B, 2), (A, 1), (A, 3) give
        /// shop A with groups q1 holding two products and q3 holding one, and shop B with q2
        /// holding one. Groups keep first-appearance order and are not sorted by quality.
        /// </summary>
        void SortProductMarket(List<ShopMarket> _ListShopMarket)
        {
            for (int i = 0; i < listBaseProduct.Count; i++)
            {
                var baseProduct = listBaseProduct[i];
                // Store types are unique after the first pass, so at most one shop matches. The
                // loop has no break, though, and still visits every shop.
                foreach (var item in _ListShopMarket)
                {
                    if (baseProduct.eStoreType == item.eType)
                    {
                        // b marks that this shop has no group for the product's quality yet. When
                        // a group exists, the product is appended to it and the scan stops.
                        bool b = true;
                        foreach (var key in item.listShopMarketLeftModel)
                        {
                            if (baseProduct.nQuality == key.nQuality)
                            {
                                b = false;
                                key.listBaseProduct.Add(baseProduct);
                                break;
                            }
                        }
                        if (b)
                        {
                            // A new quality group is seeded with the current product, so no group
                            // is ever empty.
                            ShopMarketLeftModel _ShopMarketLeftModel = new ShopMarketLeftModel();
                            _ShopMarketLeftModel.nQuality = baseProduct.nQuality;
                            _ShopMarketLeftModel.listBaseProduct = new List<ClientProtocol.BaseProduct>();
                            _ShopMarketLeftModel.listBaseProduct.Add(baseProduct);
                            item.listShopMarketLeftModel.Add(_ShopMarketLeftModel);
                        }
                    }
                }
            }
            // Replaces the Cache's whole shop list with this freshly built one on every run. A
            // list obtained from Cache earlier is not updated.
            SingleInstance<Cache>.Instance.listShopMarket = _ListShopMarket;   //赋值全部商店
        }
        #endregion
        #region 初始设置配置数据
        /// <summary>
        /// Each setter stores the passed reference with no copy and no null check. Passing null
        /// clears the table, and a later call replaces the previous value.
        /// </summary>
        public void SetConst(ClientProtocol.GConst value)
        {
            gConst = value;
        }
        public void SetBuilder(List<ClientProtocol.BaseBuilder> value)
        {
            listBaseBuilder = value;
        }
        public void SetBuilderUpGrade(List<ClientProtocol.BaseBuilderUpGrade> value)
        {
            listBaseBuilderUpGrade = value;
        }
        public void SetBuilderWorkersUnLock(List<ClientProtocol.BaseBuilderWorkersUnLock> value)
        {
            listBaseBuilderWorkersUnLock = value;
        }
        public void SetDanMedicine(List<ClientProtocol.BaseDanMedicine> value)
        {
            listBaseDanMedicine = value;
        }
        public void SetBreak(List<ClientProtocol.BaseBreak> value)
        {
            listBaseBreak = value;
        }
        public void SetEnergyConsume(List<ClientProtocol.BaseEnergyConsume> value)
        {
            listBaseEnergyConsume = value;
        }
        public void SetEquipment(List<ClientProtocol.BaseEquipment> value)
        {
            listBaseEquipment = value;
        }
        public void SetFood(List<ClientProtocol.BaseFood> value)
        {
            listBaseFood = value;
        }
        public void SetHero(List<ClientProtocol.BaseHero> value)
        {
            listBaseHero = value;
        }
        public void SetHeroFightAttribute(List<ClientProtocol.BaseHeroFightAttribute> value)
        {
            listBaseHeroFightAttribute = value;
        }
        public void SetMaterial(List<ClientProtocol.BaseMaterial> value)
        {
            listBaseMaterial = value;
        }
        public void SetProcessingDemandConfig(List<ClientProtocol.BaseProcessingDemandConfig> value)
        {
            listBaseProcessingDemandConfig = value;
        }
        /// <summary>
        /// Only stores the product list. The shop lists in Cache are rebuilt only when
        /// SetAllShopMarket runs after this.
        /// </summary>
        public void SetProduct(List<ClientProtocol.BaseProduct> value)
        {
            listBaseProduct = value;
        }
        public void SetQualityValue(List<ClientProtocol.BaseQualityValue> value)
        {
            listBaseQualityValue = value;
        }
        public void SetRecipe(List<ClientProtocol.BaseRecipe> value)
        {
            listBaseRecipe = value;
        }
        public void SetSecretBook(List<ClientProtocol.BaseSecretBook> value)
        {
            listBaseSecretBook = value;
        }
        public void SetBaseSkill(List<ClientProtocol.BaseSkill> value)
        {
            listBaseSkill = value;
        }
        public void SetBaseSkillEffect(List<ClientProtocol.BaseSkillEffect> value)
        {
            listBaseSkillEffect = value;
        }
        public void SetSolarConfig(List<ClientProtocol.BaseSolarConfig> value)
        {
            listBaseSolarConfig = value;
        }
        public void SetSecretBookGrowthConfig(List<ClientProtocol.SecretBookGrowthConfig> value)
        {
            listSecretBookGrowthConfig = value;
        }
        /// <summary>
        /// Fills the checkpoint table that ListXMTCheckpoint and the XMT lookup methods read.
        /// </summary>
        public void SetGameLevels(List<ClientProtocol.BaseXMTCheckpoint> value)
        {
            listBaseXMTCheckpoint = value;
        }
        public void SetCreateRole(List<ClientProtocol.CreateRole> value)  //角色创建数据
        {
            listCreateRole = value;
        }
        public void SetBaseExplore(List<ClientProtocol.BaseExploreTask> value)  //探索任务数据
        {
            listBaseExploreTask = value;
        }
        public void SetBaseSelection(List<ClientProtocol.BaseSelection> value)  //探索任务选项数据
        {
            listSelection = value;
        }
        /// <summary>
        /// Writes the same field as SetHeroFightAttribute, so the later of the two calls overrides
        /// the other.
        /// </summary>
        public void SetBaseHeroFightAttribute(List<ClientProtocol.BaseHeroFightAttribute> value)
        {
            listBaseHeroFightAttribute = value;
        }
        public void SetBaseSchool(List<ClientProtocol.BaseSchool> value)  //宗派数据
        {
            listBaseSchool = value;
        }
        public void SetBaseSchoolUpConditon(List<ClientProtocol.BaseSchoolUpCondition> value)  //弟子晋升条件数据
        {
            listBaseSchoolUpCondition = value;
        }
        public void SetBaseFav(List<ClientProtocol.BaseFavorabilityEvent> value)  //好感度事件条件
        {
            listBaseFavorabilityEvent = value;
        }
        public void SetBaseNPC(List<ClientProtocol.BaseNPC> value)  //NPC数据
        {
            listBaseNPC = value;
        }
        public void SetSignIn(List<ClientProtocol.BaseSignIn> value)  //签到数据
        {
            listSignIn = value;
        }
        public void SetBaseEntrusted(List<ClientProtocol.BaseEntrustedTaskEvent> value)  //弟子委托事件数据
        {
            listBaseEntrustedTaskEvent = value;
        }
        public void SetTaskrewardConfig(List<ClientProtocol.BaseTaskRewardConfig> value) //任务奖励配置
        {
            listTaskRewardConfig = value;
        }
        public void SetBaseWorldBeast(List<ClientProtocol.BaseWorldBeast> value)  //世界妖兽数据
        {
            listBaseWorldBeast = value;
        }
        #endregion
        #region 通过ID获取数据
        /// <summary>
        /// Each lookup uses List.Find, a linear scan that returns the first entry whose lId
        /// matches. It returns the type's default value, null for a class, when nothing matches,
        /// and throws if the list itself is still null.
        /// </summary>
        public ClientProtocol.BaseHeroFightAttribute GetBaseHeroFightAttribute(long lId)
        {
            return listBaseHeroFightAttribute.Find(t => { return t.lId == lId; });
        }
        /// <summary>
        /// Goes through the ListBaseEquipment property. That property returns the same field, so
        /// the result equals a direct field search.
        /// </summary>
        public ClientProtocol.BaseEquipment GetEquipment(long lid)
        {
            return ListBaseEquipment.Find(t => { return t.lId == lid; });
        }
        public ClientProtocol.BaseMaterial GetMaterial(long lid)
        {
            return ListBaseMaterial.Find(t => { return t.lId == lid; });
        }
        public ClientProtocol.BaseSkillEffect GetSkillEffect(long lid)
        {
            return ListBaseSkillEffect.Find(t => { return t.lId == lid; });
        }
        public ClientProtocol.BaseSecretBook GetSecretBook(long lid)
        {
            return ListBaseSecretBook.Find(t => { return t.lId == lid; });
        }
        public ClientProtocol.BaseSkill GetSkill(long lid)
        {
            return ListBaseSkill.Find(t => { return t.lId == lid; });
        }
        public ClientProtocol.BaseHero GetHero(long lid)
        {
            return listBaseHero.Find(t => { return t.lId == lid; });
        }
        /// <summary>
        /// Runs the same search as GetBaseHeroFightAttribute over the same list, so both return
        /// identical results for a given id.
        /// </summary>
        public ClientProtocol.BaseHeroFightAttribute GetHeroFightAttribute(long lid)
        {
            return listBaseHeroFightAttribute.Find(t => { return t.lId == lid; });
        }
        /// <summary>
        /// FindAll builds a new list of every recipe whose lBuilderId matches. It is empty rather
        /// than null when none match, and adding or removing items in it leaves listBaseRecipe
        /// unchanged.
        /// </summary>
        public List<ClientProtocol.BaseRecipe> GetListRecioe(long lBuilderId)  //通过建筑ID获取配方列表
        {
            return listBaseRecipe.FindAll(t => { return t.lBuilderId == lBuilderId; });
        }
        public ClientProtocol.BaseRecipe GetRecioe(long lId)
        {
            return listBaseRecipe.Find(t => { return t.lId == lId; });
        }
        public ClientProtocol.BaseBuilder GetBuilder(long lId)
        {
            return listBaseBuilder.Find(t => { return t.lId == lId; });
        }
        public ClientProtocol.BaseDanMedicine GetDanMedicine(long lid)
        {
            return ListBaseDanMedicine.Find(t => { return t.lId == lid; });
        }
        /// <summary>
        /// Returns the stored list itself, the same object the ListXMTCheckpoint property gives.
        /// </summary>
        public List<ClientProtocol.BaseXMTCheckpoint> GetXMTCheckpointConfig()
        {
            return listBaseXMTCheckpoint;
        }
        /// <summary>
        /// Looks up a checkpoint by lId. When ids repeat, the first entry in list order is
        /// returned.
        /// </summary>
        public ClientProtocol.BaseXMTCheckpoint GetXMTcHECheckpointData(long lid)
        {
            return listBaseXMTCheckpoint.Find(t => { return t.lId == lid; });
        }
        /// <summary>
        /// These setters sit in the lookup region but work like the ones above: a plain reference
        /// assignment that replaces any earlier table.
        /// </summary>
        public void SetScience(List<ClientProtocol.BaseScience> value)  //科研大类
        {
            listBaseScience = value;
        }
        public void SetScienceUpGrade(List<ClientProtocol.BaseScienceUpGrade> value)  //科研升级
        {
            listBaseScienceUpGrade = value;
        }
        public void SetSynthesis(List<ClientProtocol.BaseSynthesis> value)  //合成大类
        {
            listBaseSynthesis = value;
        }
        public void SetBaseBuilderUnlock(List<ClientProtocol.BaseBuilderUnlock> value)  //解锁建筑
        {
            listBaseBuilderUnlock = value;
        }
        /// <summary>
        /// The building, villager, wish and bulletin-board task tables are kept in separate lists.
        /// Nothing here relates their entries to one another.
        /// </summary>
        public void SetBaseBuildingSynthesisTaske(List<ClientProtocol.BaseBuildingSynthesisTask> value)   //获得建筑类任务
        {
            listBaseBuildingSynthesisTask = value;
        }
        public void SetBaseVillagerSynthesisTaske(List<ClientProtocol.BaseVillagerSynthesisTask> value)  //获得村民类任务
        {
            listBaseVillagerSynthesisTask = value;
        }
        public void SetBaseWishSynthesisTask(List<ClientProtocol.BaseWishSynthesisTask> value)  //获得许愿池数据
        {
            listBaseWishSynthesisTask = value;
        }
        public void SetBaseBulletinBoardTask(List<ClientProtocol.BaseBulletinBoardTask> value)  //获得告示栏数据
        {
            listBaseBulletinBoardTask = value;
        }
        public void SetBaseSythesisCommodity(List<ClientProtocol.BaseSynthesisCommodity> value)  //获得合成商品数据
        {
            listBaseSynthesisCommodity = value;
        }
        /// <summary>
        /// Stores the initial-settings table whole. This class does not read it.
        /// </summary>
        public void SetBaseSynthesisInitial(List<ClientProtocol.BaseSynthesisInitial> value)   //建筑初始设置开关
        {
            listBaseSynthesisInitial = value;
        }
        public void SetBaseUserUpGrade(List<ClientProtocol.BaseUserUpGrade> value)  //玩家升级需求
        {
            listBaseUserUpGrade = value;
        }
        public void SetBaseVillager(List<ClientProtocol.BaseVillager> value) //村民数据
        {
            listBaseVillager = value;
        }
        public void SetBaseVillagerProducts(List<ClientProtocol.BaseVillagerProducts> valus)  //村民采集物
        {
            listBaseVillagerProducts = valus;
        }
        /// <summary>
        /// The three operation tables are stored independently. No check here confirms that sell
        /// goods, sell dates and upgrade dates refer to each other.
        /// </summary>
        public void SetBaseOperationSellGoods(List<ClientProtocol.BaseOperationSellGoods> value)   //运营场景基础
        {
            listBaseOperationSellGoods = value;
        }
        public void SetBaseOperationSellDate(List<ClientProtocol.BaseOperationSellDate> value)   //运营场景时间
        {
            listBaseOperationSellDate = value;
        }
        public void SetBaseOperationUpgradeDate(List<ClientProtocol.BaseOperationUpgradeDate> value)   //运营场景升级
        {
            listBaseOperationUpgradeDate = value;
        }
        /// <summary>
        /// Daily and main task tables are separate lists, each replaced whole by its own setter.
        /// </summary>
        public void SetBaseActiveTasks(List<ClientProtocol.BaseActiveTasks> value)  //每日任务
        {
            listBaseActiveTasks = value;
        }
        public void SetBaseMainTask(List<ClientProtocol.BaseMainTasks> value)  //主线任务
        {
            listBaseMainTasks = value;
        }

        /// <summary>
        /// Replaces the single constant record read through Constant. Unlike the list setters, it
        /// holds one object rather than a table.
        /// </summary>
        public void SetBaseConstant(ClientProtocol.BaseConstant value)  //Constant设置
        {
            constant = value;
        }
        #endregion
    }
}
