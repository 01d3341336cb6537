/*
 * Represents one building row in the stats panel. The awake system finds every widget by path and
 * hides the state-dependent parts. SetDate then fills the row from the base config and the
 * player's unlock record, switching on either the unlocked view or the unmet-requirements view.
 * Every frame, Update works on unlocked buildings with synthesis: it computes profit and
 * per-minute earnings once and refreshes stock, live earnings and queue text each frame. The
 * move-out button passes the row's id to OnMoveOutBtnClickAction.
 */
using System;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ET
{
    public class UIBuildingStatsItemComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Image icon;
        public Transform finish;
        public Transform moveImg;
        public Transform unfinish;
        public Transform buildingImg;
        public Transform lastBuildingNeed;
        public Transform userLevelNeed;
        public Text nameText;
        public Text levelText;
        public Text lastBuilding;
        public Text userLevel;
        public Text btnText;
        public Text DescriptionText;
        public Text unlockFunction;
        public Button moveOutBtn;
        public Transform cantUnlock;
        public Image unlockFunctionIcon;
        
        public Transform sellData;
        public Text prize;
        public Text minSell;
        public Text realMinSell;
        public Text count;
        public Text group;
        
        
        /// <summary>
        /// Id set by SetDate; the panel's guide and click logic find rows by this value.
        /// </summary>
        public long curBuildingId;
        /// <summary>
        /// Set by the panel after creation and invoked with curBuildingId when the move-out button
        /// is pressed.
        /// </summary>
        public Action<long> OnMoveOutBtnClickAction;
        private BaseBuilderUnlock curBaseBuilding = null;
        /// <summary>
        /// Null when the player has not unlocked this building; Update shows no sales data for such
        /// rows.
        /// </summary>
        private UserBuilderUnlock curUserBuilderUnlock = null;
        
        /// <summary>
        /// Count of the player's unlocked buildings that have synthesis. While it is 0, the
        /// earnings block in Update has not run. Once the block runs, the count includes this row's
        /// own qualifying record, so the block runs once per row.
        /// </summary>
        int buildingCount = 0;
        private float AverageFootfall = 0;
        
        /// <summary>
        /// Assumes the awake system has hidden every optional part, because this method only
        /// switches parts on. The panel calls it once per row right after creating the row.
        /// </summary>
        public void SetDate(long buildingId)
        {
            curBuildingId = buildingId;
            cantUnlock.gameObject.SetActive(false);
            moveOutBtn.gameObject.SetActive(true);
            BaseBuilderUnlock baseBuilding = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == buildingId);
            curBaseBuilding = baseBuilding;
            if (baseBuilding == null)
            {
                PromotBox.Show("无此建筑配置", 1.5f);
            }
            icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.operationBuilding_Icon_tex).GetSprite(baseBuilding.miniIcon);
            nameText.text = baseBuilding.szName;
            DescriptionText.text = baseBuilding.Description;
            UserBuilderUnlock userBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == buildingId);
            curUserBuilderUnlock = userBuilding;
            if (userBuilding != null)
            {
                finish.gameObject.SetActive(true);
                moveImg.gameObject.SetActive(true);
                levelText.text = "评分：" + userBuilding.curBuildingLevel.ToString();
                // The unlock-function line and its icon appear only when the config text is
                // non-empty. The prefix and icon sprite differ between unlocked and locked rows.
                if (curBaseBuilding.unlockFunction.Length > 0)
                {
                    unlockFunction.gameObject.SetActive(true);
                    unlockFunction.text = "已解锁：" + curBaseBuilding.unlockFunction; 
                    unlockFunctionIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.BuildingAbout_tex).GetSprite("SDshengji_tb_036");
                }
            }
            else
            {
                if (curBaseBuilding.unlockFunction.Length > 0)
                { 
                    unlockFunction.gameObject.SetActive(true);
                    unlockFunction.text = "可解锁：" + curBaseBuilding.unlockFunction;
                    unlockFunctionIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.BuildingAbout_tex).GetSprite("SDshengji_tb_035");
                }
                // The button text starts white, and each unmet requirement below turns it red.
                btnText.color = Color.white;
                levelText.text = "评分：" + 0;
                unfinish.gameObject.SetActive(true);
                buildingImg.gameObject.SetActive(true);
                userLevelNeed.gameObject.SetActive(true);
                userLevel.text = "村庄等级" + baseBuilding.unlockUserLevel.ToString() + "级";
                // The two requirement checks are independent. Failing either one hides the build
                // image, shows the move image and the cantUnlock marker, and turns that
                // requirement's own text red; failing both does this for both texts.
                if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel < baseBuilding.unlockUserLevel)
                {
                    buildingImg.gameObject.SetActive(false);
                    moveImg.gameObject.SetActive(true);
                    btnText.color = Color.red;
                    userLevel.color = Color.red;
                    cantUnlock.gameObject.SetActive(true);
                }

                lastBuildingNeed.gameObject.SetActive(true);
                lastBuilding.text = "建筑总评分" + baseBuilding.unlockLastBuildingLevel.ToString();
                if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.buildingRating < baseBuilding.unlockLastBuildingLevel)
                {
                    buildingImg.gameObject.SetActive(false);
                    moveImg.gameObject.SetActive(true);
                    btnText.color = Color.red;
                    lastBuilding.color = Color.red;
                    cantUnlock.gameObject.SetActive(true);
                }
            }
        }
        

        /// <summary>
        /// Wired to the move-out button by the awake system. The null-conditional call does nothing
        /// if no callback was set.
        /// </summary>
        public void OnMoveOutButtonCilc()
        {
            OnMoveOutBtnClickAction?.Invoke(curBuildingId);
        }

        /// <summary>
        /// Disposes the entity first, then destroys the row's GameObject if the transform reference
        /// is still live.
        /// </summary>
        public void DestroySelf()
        {
            Dispose();
            if (transform != null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
        }
        
        public void Update()
        {
            // Unity's overloaded null check also returns here once the row's GameObject has been
            // destroyed.
            if(transform==null)return;
            
            // Only unlocked buildings whose config has synthesis show sales data; every other row
            // keeps sellData hidden.
            if (curUserBuilderUnlock != null && curBaseBuilding != null && curBaseBuilding.isHaveSynthesis)
            {
                if (this.buildingCount == 0)
                {
                    // Counts every unlocked building whose config has synthesis. This row's record
                    // qualifies whenever it is still in that list.
                    foreach (var userItem in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks)
                    {
                        if (SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == userItem.lId).isHaveSynthesis)
                        {
                            buildingCount++;
                        }
                    }
                  
                    // Popularity is applied as a percentage boost and the result is split evenly:
                    // base 100, popularity 50 and 4 buildings give 100 * 1.5 / 4 = 37.5.
                    AverageFootfall = SingleInstance<Cache>.Instance.userInfoCache.userInfo.attractVisitorsBaseNum * (1 + SingleInstance<Cache>.Instance.userInfoCache.userInfo.popularity * 0.01f) / buildingCount;
                    
                    // The price is looked up by building id, then by the record's sellLevel as
                    // goods level, then by its profitLevel. It is kept as a string for the
                    // large-number helpers.
                    string profit = (SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellDate.Find(t => t.buildingId == curBuildingId).buidlingSellDates.Find(t => t.goodsLevel == curUserBuilderUnlock.sellLevel).sellItemDateList.Find(t => t.profitLevel == curUserBuilderUnlock.profitLevel).price).ToString();
                    string MinEarnings;

                    float AverageVisitor = 0;

                    var productionRate = curUserBuilderUnlock.sellTime / curUserBuilderUnlock.curSaleCount;
                    
                    // Uses the larger of the two times. For example, sellTime 6000 over 2 sales
                    // gives 3000, which is larger than a fabricateTime of 2000, so AverageVisitor
                    // = 60000 / 3000 = 20. On a tie the else branch gives the same value.
                    if (productionRate > curUserBuilderUnlock.fabricateTime)
                    {
                        AverageVisitor = 60000.0f / productionRate;
                    }
                    else
                    {
                        AverageVisitor = 60000.0f / (float)curUserBuilderUnlock.fabricateTime;
                    }

                    // Earnings use the smaller of footfall and throughput, multiplied as strings.
                    // With 37.5 and 20, the profit is multiplied by 20. On a tie footfall is used,
                    // which is the same number.
                    if (AverageFootfall > AverageVisitor)
                    {
                        MinEarnings =
                            LargeNumberHelper.StringPositiveMultiplication(profit, (AverageVisitor).ToString());
                    }
                    else
                    {
                        MinEarnings =
                            LargeNumberHelper.StringPositiveMultiplication(profit, AverageFootfall.ToString());
                    }
                    prize.text = "利润:" + LargeNumberHelper.LargeNumberTransformed(profit);
                    minSell.text = "分钟收益:" + LargeNumberHelper.LargeNumberTransformed(MinEarnings);
                 }

                // The awake system hides sellData, and it is shown here on the first qualifying
                // frame.
                if (!this.sellData.gameObject.activeSelf)
                {
                    this.sellData.gameObject.SetActive(true);
                }
              
                
                // The remaining texts are refreshed every frame from the world building with the
                // same base id and from the player's record.
                var innBuilding =
                        UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curBuildingId);

                    realMinSell.text = "实时分钟:" + LargeNumberHelper.LargeNumberTransformed(innBuilding.realMinSell);
                    count.text = "库存:" + curUserBuilderUnlock.curCount;
                    // The queue text is written only when a queue entry exists for this id;
                    // otherwise it keeps its previous value.
                    if (UIWorldComponent.Instance.operationBuyQueue
                        .TryGetValue(curBuildingId, out var operationBuyQueue))
                    {
                        group.text = "排队:" + innBuilding.isOperationBuy.Count + "/" + operationBuyQueue.Count;
                    }
                
            }
            
        }

    }
    
    
    /// <summary>
    /// Prepares a new row: it finds the widgets by path, registers a touch effect clip and the
    /// button handler, and then hides the optional parts.
    /// </summary>
    public class UIBuildingStatsItemComponentAwakeSystem : AwakeSystem<UIBuildingStatsItemComponent>
    {
        private UIBuildingStatsItemComponent self;
        public override void Awake(UIBuildingStatsItemComponent self)
        {
            this.self = self; 
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.cg = self.transform.GetComponent<CanvasGroup>();
            self.icon = self.transform.Find("icon").GetComponent<Image>();
            self.finish = self.transform.Find("detail/finish");
            self.moveImg = self.transform.Find("moveOutBtn/moveImg");
            self.unfinish = self.transform.Find("detail/unfinish");
            self.buildingImg = self.transform.Find("moveOutBtn/buildingImg");
            self.nameText = self.transform.Find("name").GetComponent<Text>();
            self.levelText = self.transform.Find("name/level").GetComponent<Text>();
            self.lastBuildingNeed = self.unfinish.Find("lastBuilding");
            self.lastBuilding = self.lastBuildingNeed.Find("bg/Text").GetComponent<Text>();
            self.userLevelNeed = self.unfinish.Find("userLevel");
            self.userLevel = self.userLevelNeed.Find("bg/Text").GetComponent<Text>();
            self.btnText = self.buildingImg.Find("Text").GetComponent<Text>();
            self.DescriptionText = self.transform.Find("Description").GetComponent<Text>();
            self.unlockFunction = self.transform.Find("unlockFunction").GetComponent<Text>();
            self.unlockFunctionIcon = self.unlockFunction.transform.Find("icon").GetComponent<Image>();
            self.moveOutBtn = self.transform.Find("moveOutBtn").GetComponent<Button>();
            self.cantUnlock = self.transform.Find("cantUnlock");
            
            self.sellData = self.transform.Find("sellData");
            self.prize = self.sellData.Find("prize").GetComponent<Text>();
            self.minSell = self.sellData.Find("minSell").GetComponent<Text>();
            self.realMinSell = self.sellData.Find("realMinSell").GetComponent<Text>();
            self.count = self.sellData.Find("count").GetComponent<Text>();
            self.group = self.sellData.Find("group").GetComponent<Text>();
        }

        private void RegComponentEvent()
        {
            self.transform.GetChildAllToTouchFunc(() =>
            {
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene,"button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            });
            self.moveOutBtn.onClick.AddListener(self.OnMoveOutButtonCilc);
        }

        /// <summary>
        /// Hides every part that SetDate or Update may switch on, so a row shows only what its data
        /// enables.
        /// </summary>
        private void InitState()
        {
            self.finish.gameObject.SetActive(false);
            self.moveImg.gameObject.SetActive(false);
            self.unfinish.gameObject.SetActive(false);
            self.buildingImg.gameObject.SetActive(false);
            self.lastBuildingNeed.gameObject.SetActive(false);
            self.userLevelNeed.gameObject.SetActive(false);
            self.sellData.gameObject.SetActive(false);
            self.unlockFunction.gameObject.SetActive(false);
        }
        
        
        
        
    }

    /// <summary>
    /// Forwards the per-frame update to the row's own Update.
    /// </summary>
    public class UIBuildingStatsItemComponentUpdateSystem : UpdateSystem<UIBuildingStatsItemComponent>
    {
        public override void Update(UIBuildingStatsItemComponent self)
        {
            self.Update();
        }
    }
}
