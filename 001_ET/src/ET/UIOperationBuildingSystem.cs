/*
 * Opens, fills and closes the building operations panel and sets up its widgets. Show looks up the
 * "UIOperationBuilding" UI through UIComponentSystem, creates it if absent, and hands the building
 * id and end action to the component; Hide closes the component, removes the UI and unloads its
 * bundle. When the component awakes, the system resolves widgets by hierarchy path onto the
 * component's fields, wires touch sounds and component events, then hides every sub-panel and
 * upgrade effect. Update forwards each frame to the component's own Update.
 */
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine;
using System;
using UnityEngine.UI;
using DragonBones;

namespace ET
{
    /// <summary>
    /// Binds this event to the "UIOperationBuilding" name; OnCreate returns an already registered
    /// instance instead of building a second one.
    /// </summary>
    [UIEvent("UIOperationBuilding")]
    public class UIOperationBuildingEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIOperationBuilding");
            if(ui == null)
            {
                ui = EX.CreateUI<UIOperationBuildingComponent>(this, "UIOperationBuilding");
            }
            await ETTask.CompletedTask;
            return ui;
        }

        /// <summary>
        /// Unloads the panel's asset bundle, with the name mapped through
        /// AssetBundleHelper.StringToAB.
        /// </summary>
        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle(AssetBundleHelper.StringToAB("UIOperationBuilding"));
        }
    }

    public class UIOperationBuildingFactory
    {
        /// <summary>
        /// Being async void, callers cannot await it and get control back at the first real await,
        /// so the component's Show runs only after creation finishes.
        /// </summary>
        public static async void Show(long buildingId, OperationBuildingShowActionType ShowEndAction = OperationBuildingShowActionType.无)
        {

            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIOperationBuilding");
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UIOperationBuilding", true);
            }
            // ShowEndAction is passed through unchanged; its default is the enum's 无 member.
            ui.GetComponent<UIOperationBuildingComponent>().Show(buildingId, ShowEndAction);
        }

        /// <summary>
        /// Does nothing when the panel is not open.
        /// </summary>
        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIOperationBuilding");
            if (ui == null)
            {
                return;
            }
            // Close runs before Remove so the component still exists when it is called; the bundle
            // is unloaded only after the UI is gone.
            ui.GetComponent<UIOperationBuildingComponent>().Close();
            UIComponentSystem.Remove(UIComponent.Instance, "UIOperationBuilding");

            SingleInstance<ResCache>.Instance.UnBundle("UIOperationBuilding");
        }
    }

    public class UIOperationBuildingComponentAwakeSystem : AwakeSystem<UIOperationBuildingComponent>
    {
        /// <summary>
        /// Holds the component being awakened so the helper methods can reach it; it is overwritten
        /// at the start of each Awake.
        /// </summary>
        private UIOperationBuildingComponent self;
        public override void Awake(UIOperationBuildingComponent self)
        {
            this.self = self;

            // FindComponent must come first: RegComponentEvent reads self.transform and InitState
            // toggles the objects it caches.
            FindComponent();
            RegComponentEvent();
            InitState();
        }




        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // A CanvasGroup is added to the root on every awake and stored as cg.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();


            // Three alternative panels: the selling content, the locked-building content and the
            // non-selling content; InitState hides all three.
            self.unlockContent = self.transform.Find("Bg/ContentBg");
            self.lockContent = self.transform.Find("Bg/lockContent");
            self.unsellConten = self.transform.Find("Bg/unsellContent");

            // Each of the three panels has its own next/last building buttons, so whichever panel
            // is visible can switch buildings.
            self.sellNextBtn = self.unlockContent.Find("nextBuilding").GetComponent<Button>();
            self.sellLastBtn = self.unlockContent.Find("lastBuilding").GetComponent<Button>();
            self.unSellNextBtn = self.unsellConten.Find("nextBuilding").GetComponent<Button>();
            self.unSellLastBtn = self.unsellConten.Find("lastBuilding").GetComponent<Button>();
            self.lockNextBtn = self.lockContent.Find("nextBuilding").GetComponent<Button>();
            self.lockLastBtn = self.lockContent.Find("lastBuilding").GetComponent<Button>();

            // Transform.Find returns null for a missing path, so renaming any of these prefab
            // nodes makes GetComponent throw and aborts Awake.
            self.titleTex = self.transform.Find("Bg/ContentBg/topImage/titleTxt").GetComponent<Text>();

            #region 建筑售卖信息赋值
            self.sellName = self.transform.Find("Bg/ContentBg/bg/detail/detailValue/name").GetComponent<Text>();
            self.curCount = self.transform.Find("Bg/ContentBg/bg/detail/detailValue/value/curCount/value").GetComponent<Text>();
            self.curPrice = self.transform.Find("Bg/ContentBg/bg/date/profit/curPrice/value").GetComponent<Text>();
            self.sellDetail = self.transform.Find("Bg/ContentBg/bg/detail/detailValue/detail/Text").GetComponent<Text>();
            self.sellBuildingLevel = self.transform.Find("Bg/ContentBg/bg/detail/detailValue/Level/curLevel/value").GetComponent<Text>();
            self.sellBuildingExpProgress = self.transform.Find("Bg/ContentBg/bg/detail/detailValue/Level/Bg/Progress").GetComponent<Image>();
            self.sellExpProgressEffect = self.transform.Find("Bg/ContentBg/bg/detail/detailValue/Level/Bg/effect");
            // The progress effect's animation is looked up under its parent effect node, which
            // InitState hides.
            self.sellEffectAnim = self.sellExpProgressEffect.Find("Armature").GetComponent<UnityArmatureComponent>();
            self.sellIcon = self.transform.Find("Bg/ContentBg/bg/detail/iconBg/icon").GetComponent<Image>();
            self.profitLevel = self.transform.Find("Bg/ContentBg/bg/date/profit/level/value").GetComponent<Text>();
            self.profitUpNeed = self.transform.Find("Bg/ContentBg/bg/date/profit/upBtn/value").GetComponent<Text>();
            self.profitUpBtn = self.transform.Find("Bg/ContentBg/bg/date/profit/upBtn").GetComponent<Button>();
            // The upgrade effects are CanvasGroups so they can be faded through alpha; InitState
            // starts them at 0.
            self.profitUpgrandeEffect = self.transform.Find("Bg/ContentBg/bg/date/profit/upgrandeEffect").GetComponent<CanvasGroup>();
            // Each upgrade value text is found under its own effect node, so it fades together
            // with that effect.
            self.profitUpValue = self.profitUpgrandeEffect.transform.Find("Text").GetComponent<Text>();
            self.profitUpgrandeBgAnimEffect = self.transform.Find("Bg/ContentBg/bg/date/profit/upgrandBgAnimEffect/Armature").GetComponent<UnityArmatureComponent>();
            self.profitUpgrandeAnimEffect = self.transform.Find("Bg/ContentBg/bg/date/profit/upgrandAnimEffect/Armature").GetComponent<UnityArmatureComponent>();
            self.productivityLevel = self.transform.Find("Bg/ContentBg/bg/date/productivity/level/value").GetComponent<Text>();
            self.productivityTime = self.transform.Find("Bg/ContentBg/bg/date/productivity/curTime/value").GetComponent<Text>();
            self.productivityUpNeed = self.transform.Find("Bg/ContentBg/bg/date/productivity/upBtn/value").GetComponent<Text>();
            self.productivityProgressValue = self.transform.Find("Bg/ContentBg/bg/date/productivity/ProgressBg/value").GetComponent<Text>();
            self.productivityProgress = self.transform.Find("Bg/ContentBg/bg/date/productivity/ProgressBg/Progress").GetComponent<Image>();
            self.productivityUpBtn = self.transform.Find("Bg/ContentBg/bg/date/productivity/upBtn").GetComponent<Button>();
            self.productivityUpgrandeEffect = self.transform.Find("Bg/ContentBg/bg/date/productivity/upgrandeEffect").GetComponent<CanvasGroup>();
            self.productivityUpValue = self.productivityUpgrandeEffect.transform.Find("Text").GetComponent<Text>();
            self.productiviUpgrandeBgAnimEffect = self.transform.Find("Bg/ContentBg/bg/date/productivity/upgrandBgAnimEffect/Armature").GetComponent<UnityArmatureComponent>();
            self.productiviUpgrandeAnimEffect = self.transform.Find("Bg/ContentBg/bg/date/productivity/upgrandAnimEffect/Armature").GetComponent<UnityArmatureComponent>();
            self.sellLevel = self.transform.Find("Bg/ContentBg/bg/date/sell/level/value").GetComponent<Text>();
            self.sellTime = self.transform.Find("Bg/ContentBg/bg/date/sell/curTime/value").GetComponent<Text>();
            self.sellUpNeed = self.transform.Find("Bg/ContentBg/bg/date/sell/upBtn/value").GetComponent<Text>();
            self.sellProgressValue = self.transform.Find("Bg/ContentBg/bg/date/sell/ProgressBg/value").GetComponent<Text>();
            self.sellProgress = self.transform.Find("Bg/ContentBg/bg/date/sell/ProgressBg/Progress").GetComponent<Image>();
            self.sellUpBtn = self.transform.Find("Bg/ContentBg/bg/date/sell/upBtn").GetComponent<Button>();
            self.sellUpgrandeEffect = self.transform.Find("Bg/ContentBg/bg/date/sell/upgrandeEffect").GetComponent<CanvasGroup>();
            self.sellUpValue = self.sellUpgrandeEffect.transform.Find("Text").GetComponent<Text>();
            self.sellUpgrandeBgAnimEffect = self.transform.Find("Bg/ContentBg/bg/date/sell/upgrandBgAnimEffect/Armature").GetComponent<UnityArmatureComponent>();
            self.sellUpgrandeAnimEffect = self.transform.Find("Bg/ContentBg/bg/date/sell/upgrandAnimEffect/Armature").GetComponent<UnityArmatureComponent>();

            // Sell entries are parented under sellItemParent; the bottom button carries its label
            // and a star count, and curStar shows the current stars.
            self.sellItemList = self.transform.Find("Bg/ContentBg/bg/sellItem");
            self.sellItemParent = self.sellItemList.transform.Find("panel/mask/count");
            self.sellItemUnlcokBtn = self.sellItemList.transform.Find("panel/bottom").GetComponent<Button>();
            self.btnTxt = self.sellItemUnlcokBtn.transform.Find("Text").GetComponent<Text>();
            self.starsValue = self.sellItemUnlcokBtn.transform.Find("stars/Text").GetComponent<Text>();
            self.curStar = self.sellItemList.transform.Find("panel/curStar/value").GetComponent<Text>();
            #endregion

            #region 建筑解锁信息赋值
            // Widgets of the locked-building panel: title, required user level, previous building
            // level and silver cost, plus unlock and close buttons.
            self.lockTitle = self.lockContent.Find("title/Text").GetComponent<Text>();
            self.userLevel = self.lockContent.Find("need/userLevel/needValue").GetComponent<Text>();
            self.userLevelText = self.lockContent.Find("need/userLevel/name").GetComponent<Text>();
            self.lastBuildingLevel = self.lockContent.Find("need/lastBuildingLevel/nameAndValue").GetComponent<Text>();
            self.needSilvel = self.lockContent.Find("need/needSilvel/needValue").GetComponent<Text>();
            self.UnlockBtn = self.lockContent.Find("unlockBtn").GetComponent<Button>();
            self.lockCloseBtn = self.lockContent.Find("closeBtn").GetComponent<Button>();

            // Move buttons sit under the unFinish nodes of the two requirements.
            self.buildingRatingUnEnoughtBtn = self.lockContent.Find("need/lastBuildingLevel/unFinish/moveBtn").GetComponent<Button>();
            self.userLevelUnEnoughBtn = self.lockContent.Find("need/userLevel/unFinish/moveBtn").GetComponent<Button>();
            self.rewardParent = self.lockContent.Find("rewards");
            self.unReward = self.lockContent.Find("unReward");
            #endregion

            #region 通用信息赋值   
            // Close button, scrollbar and paging buttons belong to the sell entry list inside the
            // selling content.
            self.closeBtn = self.transform.Find("Bg/ContentBg/CloseBtn").GetComponent<Button>();
            self.SellItemBar = self.transform.Find("Bg/ContentBg/bg/sellItem/panel/Scrollbar").GetComponent<Scrollbar>();
            self.sellItemNextBtn = self.transform.Find("Bg/ContentBg/bg/sellItem/panel/nextBtn").GetComponent<Button>();
            self.sellItemLastBtn = self.transform.Find("Bg/ContentBg/bg/sellItem/panel/lastBtn").GetComponent<Button>();


            self.unsellTitle = self.unsellConten.Find("topImage/titleTxt").GetComponent<Text>();
            self.unsellBuilderName = self.unsellConten.Find("bg/detail/detailValue/name").GetComponent<Text>();
            // Found by a full path from the root, yet it resolves inside the same Bg/unsellContent
            // node as the neighbouring unsellConten-relative lookups.
            self.unSellDetail = self.transform.Find("Bg/unsellContent/bg/detail/detailValue/detail/Text").GetComponent<Text>();
            self.unsellLevel = self.unsellConten.Find("bg/date/profit/level/value").GetComponent<Text>();
            self.unsellUpNeed = self.unsellConten.Find("bg/date/profit/upBtn/value").GetComponent<Text>();
            self.popularity = self.unsellConten.Find("bg/date/profit/popularity").GetComponent<Text>();
            self.addNum = self.unsellConten.Find("bg/date/profit/addNum").GetComponent<Text>();
            self.unsellBuilderIcon = self.unsellConten.Find("bg/detail/iconBg/icon").GetComponent<Image>();
            self.unsellProgress = self.unsellConten.Find("bg/date/profit/Progress/value").GetComponent<Image>();
            // The non-selling progress effect and its animation mirror the selling ones and are
            // also hidden in InitState.
            self.unsellExpProgressEffect = self.unsellConten.Find("bg/date/profit/Progress/effect");
            self.unsellEffectAnim = self.unsellExpProgressEffect.Find("Armature").GetComponent<UnityArmatureComponent>();
            self.unsellUpBtn = self.unsellConten.Find("bg/date/profit/upBtn").GetComponent<Button>();
            self.unsellCloseBtn = self.unsellConten.Find("CloseBtn").GetComponent<Button>();
            self.unsellData = self.unsellConten.Find("bg/date");
            #endregion

            // Tip panel with a button to the synthesis view, close button, and the goods icon,
            // name and required stars.
            self.lessTip = self.transform.Find("Bg/lessTip");
            self.ToInSynthesisBtn = self.lessTip.Find("bg/ToInSynthesisBtn").GetComponent<Button>();
            self.lessTipCloseBtn = self.lessTip.Find("bg/closeBtn").GetComponent<Button>();
            self.lessTipIcon = self.lessTip.Find("bg/sellItemData/IconBg/icon").GetComponent<Image>();
            self.lessTipName = self.lessTip.Find("bg/sellItemData/name").GetComponent<Text>();
            self.needStar = self.lessTip.Find("bg/sellItemData/needStar/Text").GetComponent<Text>();

            // Statue panel: task entries go under statueWishTaskParent, and it has its own close,
            // next/last and refresh buttons.
            self.StatueContent = self.transform.Find("Bg/StatueContent");
            self.statueWishTaskParent = self.StatueContent.Find("bg/taskPanel/taskParent/mask/content");
            self.statueCloseBtn = self.StatueContent.Find("CloseBtn").GetComponent<Button>();
            self.statueNextBtn = self.StatueContent.Find("nextBuilding").GetComponent<Button>();
            self.statueLastBtn = self.StatueContent.Find("lastBuilding").GetComponent<Button>();
            self.flushedBtn = self.StatueContent.Find("flushedBtn").GetComponent<Button>();
            // Both icons are children of the refresh button.
            self.videoIcon = self.flushedBtn.transform.Find("videoIcon");
            self.flushedIcon = self.flushedBtn.transform.Find("flushedIcon");
        }

        private void RegComponentEvent()
        {
            // animCom is created before the component's own RegComponentEvent runs.
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();
            // Every child of the root gets a touch handler that plays the "button" clip, loaded
            // from the bundle on each touch.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            });
        }

        /// <summary>
        /// Leaves every panel, tip and effect hidden so the panel shows nothing until later calls
        /// turn a panel on.
        /// </summary>
        private void InitState()
        {
            self.unlockContent.gameObject.SetActive(false);
            self.lockContent.gameObject.SetActive(false);
            self.unsellConten.gameObject.SetActive(false);
            self.lessTip.gameObject.SetActive(false);
            self.sellExpProgressEffect.gameObject.SetActive(false);
            self.unsellExpProgressEffect.gameObject.SetActive(false);
            self.StatueContent.gameObject.SetActive(false);

            // The upgrade value effects are hidden only through alpha 0, so their objects stay
            // active.
            self.profitUpgrandeEffect.alpha = 0;
            self.productivityUpgrandeEffect.alpha = 0;
            self.sellUpgrandeEffect.alpha = 0;

            // The upgrade animations, unlike the value effects, are deactivated outright.
            self.profitUpgrandeBgAnimEffect.gameObject.SetActive(false);
            self.profitUpgrandeAnimEffect.gameObject.SetActive(false);
            self.productiviUpgrandeBgAnimEffect.gameObject.SetActive(false);
            self.productiviUpgrandeAnimEffect.gameObject.SetActive(false);
            self.sellUpgrandeBgAnimEffect.gameObject.SetActive(false);
            self.sellUpgrandeAnimEffect.gameObject.SetActive(false);

        }
    }

    public class UIOperationBuildingComponentUpdateSystem : UpdateSystem<UIOperationBuildingComponent>
    {
        /// <summary>
        /// Runs once per frame while the component exists and delegates all per-frame work to the
        /// component.
        /// </summary>
        public override void Update(UIOperationBuildingComponent self)
        {
            self.Update();
        }
    }
}
