/*
 * Runs the synthesis store panel. Show brings the panel to the front and starts the show
 * animation, enabling input once it ends. Show also requests the store contents; when the reply
 * arrives, the list is saved into the shared cache and the section list is rebuilt. Each section
 * gets UpdateInfo as its RefreshAction, so a section can rebuild the whole store. Close plays a
 * handoff, runs the close animation, hides the panel and then shows the synthesis panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Protocol;
using ClientProtocol;

namespace ET
{
    public class UISynthesisStoreComponent: Entity
    {
        public Transform transform;
        /// <summary>
        /// The awake system adds this CanvasGroup; Show and Close use it to block input while
        /// animations run.
        /// </summary>
        public CanvasGroup cg;

        public Transform StoreItemParent;
        public Button exitBtn;
        public UISCTransformAnimCompent animCom;

        /// <summary>
        /// The panel is deactivated and the synthesis panel shown only in the close animation's
        /// callback, which runs inside the handoff callback.
        /// </summary>
        public void Close()
        {
            UIHandoff.Show(()=>
            {
                animCom.CloseAnimation(transform.GetChild(0).transform, () =>
                {
                    cg.interactable = false;
                    transform.gameObject.SetActive(false);
                    UISynthesisFactory.Show();
                },UISCTransformAnimCompent.AnimType.TopInOut);
            });
        }

        /// <summary>
        /// Input stays off until the show animation's callback. The request's callback, which
        /// rebuilds the section list, may run after the panel is already visible.
        /// </summary>
        public void Show()
        {
            transform.gameObject.SetActive(true);
            transform.SetAsLastSibling();
            cg.alpha = 0;
            cg.interactable = false;

            GetSynthesisStore();

            cg.alpha =1;
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = true;
            },UISCTransformAnimCompent.AnimType.TopInOut);
        }

        /// <summary>
        /// Clears the container and creates one section per store entry in cache order. Each
        /// creation is awaited before the next, so sections appear in that order.
        /// </summary>
        private async void UpdateInfo()
        {
            EX.RemoveChildren(StoreItemParent);
            foreach (var item  in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore)
            {
                // The 精力满满 type gets no section of its own.
                if (item.commodityType != BaseSynthesisCommodity.SynthesisCommodityType.精力满满)
                {
                    UISynthesisStoreItemComponent syntheciStoreItem = await CreateSynthesisStoreItemUI.Create();
                    syntheciStoreItem.SetDate(item.commodityType);
                    syntheciStoreItem.transform.SetParent(StoreItemParent, false);
                    // When a section's refresh returns enough extra commodities, it calls this
                    // method to rebuild every section.
                    syntheciStoreItem.RefreshAction = UpdateInfo;
                }
            }
        }

        /// <summary>
        /// On code 200 the store list replaces userSynthesisStore in the cache before the rebuild,
        /// and the sections read from that list. Code 400 shows the payload as a prompt. Other
        /// codes change nothing.
        /// </summary>
        private void GetSynthesisStore()
        {
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SetSynthesisStore, null, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                    return;
                }

                if (message.code == 200)
                {
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore = message.Get<List<UserSynthesisStore>>();
                    UpdateInfo();
                }
            });
        }
    }
}
