/*
 * Drives the building stats panel. Show activates the panel, rebuilds one row per building by
 * walking the unlock chain in the base config, and plays the slide-in animation. Close slides the
 * panel out and deactivates it. Each row's button calls back into OnBuildingBtnClick, which hides
 * the panel, moves the world camera to that building and then clicks the building. When one of the
 * main UI's guide flags is set, the end of the show animation masks one row's button and calls
 * UIGuide.Show, whose callback clicks that button.
 */
using System.Collections.Generic;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIBuildingStatsComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Button closeBtn;
        public Transform buildingItemParent;
        /// <summary>
        /// Rows currently shown, in chain order. UpdateInfo disposes and refills this list, and the
        /// guide branches search it by curBuildingId.
        /// </summary>
        List<UIBuildingStatsItemComponent> buildingItemList = new List<UIBuildingStatsItemComponent>();
        /// <summary>
        /// Created by the awake system; Show and Close both need it.
        /// </summary>
        public UISCTransformAnimCompent animCom;

        public void RegComponentEvent()
        {
            closeBtn.onClick.AddListener(UIBuildingStatsFactory.Hide);
        }

        public void Close()
        {
            animCom.CloseAnimation(transform.GetChild(0).transform,
            () =>
            {
                cg.interactable = false;
                transform.gameObject.SetActive(false);
            },
            UISCTransformAnimCompent.AnimType.leftInOut);
        }
        
        public void Show()
        {
            transform.gameObject.SetActive(true);
            cg.alpha = 0;
            cg.interactable = false;
            // Moving the panel to the last sibling makes it draw above its sibling UI.
            transform.SetAsLastSibling();
            cg.alpha = 1;
            UpdateInfo();
            // Interactivity stays off until the show animation completes, so taps during the slide
            // are ignored.
            animCom.ShowAnimation(transform.GetChild(0).transform,
            () =>
            {
                cg.interactable = true;
                // The guide flags are checked in this order and only the first one set runs. Each
                // branch targets a fixed building id and uses the same mask-then-guide steps.
                if (UIMainCompent.Instance.isShuiDaoJieShuo)
                {
                    var buildingShowItem = buildingItemList.Find(t => t.curBuildingId == 2);
                    UIStatusbarCompent.Instance.GuideMaskShow(buildingShowItem.moveOutBtn.transform, false, false); //下一步，将引导区域外的背景设置半透明黑色
                    UIGuide.Show(0, buildingShowItem.moveOutBtn.transform, false, "点击前往解锁",
                        () =>
                        {
                            // The row is looked up again by id when the guide callback fires, so
                            // the click goes to whichever row holds that id at that moment.
                            var buildingShowItem = buildingItemList.Find(t => t.curBuildingId == 2);
                            buildingShowItem.moveOutBtn.onClick.Invoke();
                        }, GuideRoleTansform.bottom, GuideRoleType.chief).Coroutine();
                }

                else if (UIMainCompent.Instance.DiaoXiangUnlcokGuide)
                {
                    var buildingShowItem = buildingItemList.Find(t => t.curBuildingId == 16);
                    UIStatusbarCompent.Instance.GuideMaskShow(buildingShowItem.moveOutBtn.transform, false, false); //下一步，将引导区域外的背景设置半透明黑色
                    UIGuide.Show(0, buildingShowItem.moveOutBtn.transform, false, "点击前往解锁",
                        () =>
                        {
                            var buildingShowItem = buildingItemList.Find(t => t.curBuildingId == 16);
                            buildingShowItem.moveOutBtn.onClick.Invoke();
                        }, GuideRoleTansform.bottom, GuideRoleType.role).Coroutine();
                }
                else if(UIMainCompent.Instance.BaChangUnlockGuide)
                {
                    var buildingShowItem = buildingItemList.Find(t => t.curBuildingId == 22);
                    ScrollRect rectscroll = transform.Find("view/buidling").GetComponent<ScrollRect>();
                    // Scrolls so the target row is in view, where a vertical normalized position
                    // of 1 is the top. With 10 rows and the target at index 3 the value is (10 -
                    // 3) / 10 = 0.7; the float cast makes the division fractional.
                    rectscroll.normalizedPosition = new Vector2(0, (buildingItemList.Count - buildingItemList.IndexOf(buildingShowItem)) / (float)buildingItemList.Count);
                    UIStatusbarCompent.Instance.GuideMaskShow(buildingShowItem.moveOutBtn.transform, false, false); //下一步，将引导区域外的背景设置半透明黑色
                    UIGuide.Show(0, buildingShowItem.moveOutBtn.transform, false, "点击前往解锁",
                        () =>
                        {
                            var buildingShowItem = buildingItemList.Find(t => t.curBuildingId == 22);
                            buildingShowItem.moveOutBtn.onClick.Invoke();
                        }, GuideRoleTansform.bottom, GuideRoleType.role).Coroutine();
                }
                else if (UIMainCompent.Instance.ChiTangUnlockGuide)
                {
                    var buildingShowItem = buildingItemList.Find(t => t.curBuildingId == 15);
                    ScrollRect rectscroll = transform.Find("view/buidling").GetComponent<ScrollRect>();
                    rectscroll.normalizedPosition = new Vector2(0, (buildingItemList.Count - buildingItemList.IndexOf(buildingShowItem)) / (float)buildingItemList.Count);
                    UIStatusbarCompent.Instance.GuideMaskShow(buildingShowItem.moveOutBtn.transform, false, false); //下一步，将引导区域外的背景设置半透明黑色
                    UIGuide.Show(0, buildingShowItem.moveOutBtn.transform, false, "点击前往解锁",
                        () =>
                        {
                            var buildingShowItem = buildingItemList.Find(t => t.curBuildingId == 15);
                            buildingShowItem.moveOutBtn.onClick.Invoke();
                        }, GuideRoleTansform.bottom, GuideRoleType.role).Coroutine();
                }
            },
            UISCTransformAnimCompent.AnimType.leftInOut);
        }

        /// <summary>
        /// Tears down the old rows, then starts at building id 2 and follows each config entry's
        /// nextBuildingId until it reaches 0, creating one row per entry in that order. Each row's
        /// creation is awaited before the next config lookup.
        /// </summary>
        private async void UpdateInfo()
        {
            if (buildingItemList.Count > 0)
            {
                foreach (var item in buildingItemList)
                {
                    item.DestroySelf();
                }
            }
            
            buildingItemList.Clear();
            buildingItemParent.RemoveChildren();
            
            long nextBuildingId = 2;
            BaseBuilderUnlock baseNextBuilding = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == nextBuildingId);
            
            while (nextBuildingId!=0)
            {
                var buildingItem = await CreateBuildingStatsItemUI.Create();
                buildingItem.SetDate(baseNextBuilding.lId);
                // Every row reports its click back here with its building id.
                buildingItem.OnMoveOutBtnClickAction = OnBuildingBtnClick;

                buildingItem.transform.SetParent(buildingItemParent, false);
                buildingItemList.Add(buildingItem);
                // Advances along the chain. For example, entries 2 -> 5 -> 0 produce rows for 2
                // and 5, and then the loop stops.
                nextBuildingId = baseNextBuilding.nextBuildingId;
                baseNextBuilding = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == nextBuildingId);
            }

        }


        /// <summary>
        /// Closes the panel and calls CameraViewMove with the local position of the unlocked world
        /// building whose base id matches. In the callback it invokes that building's own button,
        /// so the building's click handling runs as if it were tapped.
        /// </summary>
        private void OnBuildingBtnClick(long buildingId)
        {
            UIBuildingStatsFactory.Hide();
            UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding
                .Find(t => t.lBaseUnlockBuildId == buildingId).buildingTransform.localPosition, () =>
            {
                UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == buildingId)
                    .selfButton.onClick.Invoke();
            });

        }
    }
}
