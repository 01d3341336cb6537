/*
 * Drives the management panel for buildings that are already built. Show activates the panel,
 * rebuilds one row for each configured building that has synthesis, animates the panel in and may
 * then run the guide. Close disposes the rows and animates out before deactivating the panel. The
 * event class creates or reuses the panel UI and unloads its bundle on removal, and the factory
 * gives static Show and Hide entry points, with Hide also wired to the close button. The row list
 * is shared state: UpdateInfo refills it and Close empties it.
 */
namespace ET
{
    using System;
    using System.Collections.Generic;
    using ClientProtocol;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    /// <summary>
    /// 经营类组件（已建筑）
    /// </summary>
    public class UIOperationBuildingManageComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;

        //组件
        public Button nextBuildingBtn;
        public Button lastBuildingBtn;
        public Button closeBtn;

        public Transform buildingManageAddSaleCount;
        /// <summary>
        /// Rows currently shown in the sale-slot list; each is disposed and its GameObject
        /// destroyed before the list is cleared.
        /// </summary>
        List<UIOperationManageItemComponent> listManageAddSaleCountItem = new List<UIOperationManageItemComponent>();

        public UISCTransformAnimCompent animCom;

        /// <summary>
        /// Called once from the awake system. The close button goes through the factory, so closing
        /// uses the same panel lookup as any other Hide call.
        /// </summary>
        public void RegComponentEvent()
        {
            this.closeBtn.onClick.AddListener(UIOperationBuildingManageFactory.Hide);
        }

        public void Close()
        {
            // Rows are removed here so a reopened panel starts empty; UpdateInfo repeats the same
            // clearing, so the list is emptied on both paths.
            if (listManageAddSaleCountItem.Count > 0)
            {
                foreach (var item in listManageAddSaleCountItem)
                {
                    item.RemoveSelf();
                }
                listManageAddSaleCountItem.Clear();
            }
            // The panel is deactivated and made non-interactive only after the close animation on
            // its first child finishes.
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = false;
                transform.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.BottomInOut);
        }

        public void Show()
        {
            transform.gameObject.SetActive(true);
            // Interaction stays off until the show animation completes, so taps during the
            // slide-in are ignored.
            cg.alpha = 0;
            cg.interactable = false;
            UpdateInfo();
            // UpdateInfo is not awaited here, so rows are appended as each creation completes,
            // possibly while the animation is already running.
            cg.alpha = 1;
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = true;
                // The guide starts only after the panel has become interactive.
                OperationGuide();
            }, UISCTransformAnimCompent.AnimType.BottomInOut);
        }

        private async void UpdateInfo()
        {
            if (listManageAddSaleCountItem.Count > 0)
            {
                foreach (var item in listManageAddSaleCountItem)
                {
                    item.RemoveSelf();
                }
                listManageAddSaleCountItem.Clear();
            }
            EX.RemoveChildren(buildingManageAddSaleCount);

            foreach (var item in SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock)
            {
                // Only buildings flagged isHaveSynthesis get a row; rows keep the config order and
                // are parented without keeping their world position.
                if (item.isHaveSynthesis)
                {
                    var manageUiCom = await CreateOperationManageItemUI.Create();
                    manageUiCom.SetDate(item.lId);
                    manageUiCom.transform.SetParent(buildingManageAddSaleCount, false);
                    listManageAddSaleCountItem.Add(manageUiCom);
                }
            }
        }

        //指引
        private void OperationGuide()
        {
            // The guide runs while guideStep is at most 1010 and uses the row whose building id is
            // 2, taken from the freshly built list.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep <= 1010)
            {
                UIOperationManageItemComponent sdtSaleCountItem = listManageAddSaleCountItem.Find(t => t.curBuildingId == 2);
                UIStatusbarCompent.Instance.GuideMaskShow(sdtSaleCountItem.transform, false, false);
                UIGuide.Show(0, sdtSaleCountItem.buyBtn.transform, false, "管理处中可使用钻石增加已解锁建筑的销售位置(本次免费)", () =>
                {
                    sdtSaleCountItem.buyBtn.onClick.Invoke();
                    // Storing and saving 1011 means a later Show no longer passes the step check
                    // above.
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep = 1011;
                    UIMainCompent.Instance.SaveGuideStep();
                    UIStatusbarCompent.Instance.GuideMaskShow(closeBtn.transform, false, false);
                    // The second guide step points at the close button; its callback closes the
                    // panel and hides the guide mask.
                    UIGuide.Show(0, closeBtn.transform, false, "点击返回地图", () =>
                    {
                        closeBtn.onClick.Invoke();
                        UIStatusbarCompent.Instance.GuideMaskHide();
                    }, GuideRoleTansform.bottom, GuideRoleType.role).Coroutine();
                }, GuideRoleTansform.bottom, GuideRoleType.role).Coroutine();
            }
        }
    }
    /// <summary>
    /// 经营类建筑界面(已建筑)点击事件
    /// </summary>
    [UIEvent("UIOperationBuildingManage")]
	public class UIOperationBuildingManageEvent:AUIEvent
	{
		/// <summary>
		/// Reuses the panel UI if one is already registered, otherwise creates it with this event
		/// as owner.
		/// </summary>
		public override async ETTask<UI> OnCreate(UIComponent uiComponent)
		{
            var ui = UIComponentSystem.Get(UIComponent.Instance, "UIOperationBuildingManage");
            if (ui == null)
            {
                ui = EX.CreateUI<UIOperationBuildingManageComponent>(this, "UIOperationBuildingManage");
            }
			await ETTask.CompletedTask;
			return ui;
		}


        public override void OnRemove(UIComponent uiComponent)
        {
            // Unloads the panel's asset bundle when the UI is removed.
            SingleInstance<ResCache>.Instance.UnBundle(AssetBundleHelper.StringToAB("UIOperationBuildingManage"));
        }
    }

    public class UIOperationBuildingManageFactory
    {
        /// <summary>
        /// Creates the panel through the UI component on first use, then calls Show on its
        /// component in every case.
        /// </summary>
        public static async void Show()
        {
            var ui = UIComponentSystem.Get(UIComponent.Instance, "UIOperationBuildingManage");
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UIOperationBuildingManage", true);
            }
            ui.GetComponent<UIOperationBuildingManageComponent>().Show();
        }

        /// <summary>
        /// Does nothing if the panel was never created; otherwise plays the close animation.
        /// </summary>
        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIOperationBuildingManage");
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UIOperationBuildingManageComponent>().Close();
        }
    }
}
