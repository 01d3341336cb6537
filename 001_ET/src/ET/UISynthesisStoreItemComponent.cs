/*
 * Renders one store section, which lists the commodities of a single type. The factory builds the
 * UISynthesisStoreItem UI, and the awake system resolves the widgets and hides the refresh button.
 * SetDate takes that type's commodity list from the cached store and builds one commodity item per
 * entry. The 限量供应 type also shows a refresh button. That button shows a rewarded ad and then asks
 * the server for new commodities. The reply either rebuilds this section or asks the owning store
 * to rebuild every section.
 */
using ClientProtocol;
using Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class CreateSynthesisStoreItemUI
    {
        public static async ETTask<UISynthesisStoreItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UISynthesisStoreItemComponent>(Game.Scene, "UISynthesisStoreItem").GetComponent<UISynthesisStoreItemComponent>();
        }
    }

    public class UISynthesisStoreItemComponent : Entity
    {
        public Transform transform;

        public Button selfBtn;
        public Transform commodityParent;
        public Text titleText;
        public Button refreshBtn;

        /// <summary>
        /// Commodities of this section's type, taken from the cached store in SetDate and replaced
        /// by each refresh reply.
        /// </summary>
        private List<UserSynthesisCommodity> curTypecommodities;

        /// <summary>
        /// Set by the store panel to its own UpdateInfo, so a refresh can rebuild all sections.
        /// </summary>
        public Action RefreshAction;

        /// <summary>
        /// Expects a store section with this type in the cache; the section title is the enum name
        /// of the type.
        /// </summary>
        public void SetDate(BaseSynthesisCommodity.SynthesisCommodityType Type)
        {
            curTypecommodities = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore.Find(t => { return t.commodityType == Type; }).commodities;

            // Only the 限量供应 type shows the refresh button, and the refresh request runs from the
            // rewarded-ad callback.
            if (Type == BaseSynthesisCommodity.SynthesisCommodityType.限量供应)
            {
                refreshBtn.gameObject.SetActive(true);
                refreshBtn.onClick.AddListener(() =>
                {
                    MelravanGameHelper.ShowRewardAd(() =>
                    {
                        RefreshCurStore(Type);
                    });
                });
            }
            Debug.Log(Type.ToString() + "数量" + curTypecommodities.Count);
            titleText.text = Type.ToString();
            UpdateInfo();
        }

        /// <summary>
        /// Clears the container, then creates and fills one commodity item per entry, awaiting each
        /// before the next; an empty or null list leaves the section empty.
        /// </summary>
        private async void UpdateInfo()
        {
            EX.RemoveChildren(commodityParent);
            if (curTypecommodities != null && curTypecommodities.Count > 0)
            {
                foreach (UserSynthesisCommodity item in curTypecommodities)
                {
                    UISynthesisCommodityItemComponent syntheciStoreItem = await CreateSynthesisCommodityItemUI.Create();
                    syntheciStoreItem.SetDate(item.lId);
                    syntheciStoreItem.transform.SetParent(commodityParent, false);
                }
            }
        }

        /// <summary>
        /// On code 200 the reply's list is written into the cached store for this type before
        /// either redraw path runs. The commodity items read their state from that cache, so they
        /// show the new data.
        /// </summary>
        private void RefreshCurStore(BaseSynthesisCommodity.SynthesisCommodityType Type)
        {
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_RefreshSynthesisStore, (int)Type, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                    return;
                }

                if (message.code == 200)
                {
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore.Find(t => { return t.commodityType == Type; }).commodities = message.Get<List<UserSynthesisCommodity>>();

                    // The counts are compared in whole groups of three. Going from 6 to 9
                    // commodities gives 3 > 2, so the whole store is rebuilt. Going from 6 to 7
                    // gives 2 > 2, which is false, so only this section is redrawn.
                    if (message.Get<List<UserSynthesisCommodity>>().Count / 3 > curTypecommodities.Count / 3)
                    {
                        curTypecommodities = message.Get<List<UserSynthesisCommodity>>();
                        RefreshAction?.Invoke();
                    }
                    else
                    {
                        curTypecommodities = message.Get<List<UserSynthesisCommodity>>();
                        UpdateInfo();
                    }
                }
            });
        }
    }
}
