/*
 * Fills one row of the sale-slot list for a building and handles buying an extra slot. SetDate
 * reads the building's config and the user's unlock record, shows the slot count against a maximum
 * of addSaleCountNeed.Count + 1, and arms the buy button. The click handler checks the limit and
 * the currency locally, then sends the request. On a reply it updates the cached user data and
 * calls SetDate again to redraw. The config and user records stay in fields between SetDate and
 * the click handler.
 */
using System;
using ClientProtocol;

namespace ET
{
    using UnityEngine;
    using UnityEngine.UI;
    /// <summary>
    /// 经营类建筑管理界面增加销量位的组件
    /// </summary>
    public class UIOperationManageItemComponent : Entity
    {
        public Transform transform;
        public Image buildingIcon;
        public Text curLockCount;
        public Text detail;
        public Button buyBtn;
        public Text buyNeed;
        public Transform maxLevel;
        public Transform unLock;

        /// <summary>
        /// Read by the management panel's guide to pick a row; it is 0 until SetDate runs.
        /// </summary>
        public long curBuildingId = 0;
        BaseBuilderUnlock curBaseBuilding;
        UserBuilderUnlock curUserBuilding;

        public void SetDate(long buildingId)
        {
            curBuildingId = buildingId;
            curBaseBuilding = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find
                (t => t.lId == buildingId);
            curUserBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find
                (t => t.lId == buildingId);

            // Without a user record the row keeps the locked state set by the awake system, and
            // the buy button is not touched.
            if (curUserBuilding == null)
            {
                //显示未解锁
                return;
            }
            unLock.gameObject.SetActive(false);

            buildingIcon.gameObject.SetActive(true);
            buildingIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.operationBuilding_Icon_tex)
                .GetSprite(curBaseBuilding.miniIcon);

            // A building starts with one slot and each price entry buys one more, so three prices
            // give a maximum of 4.
            int maxCount = curBaseBuilding.addSaleCountNeed.Count + 1;
            curLockCount.text = "店铺售位 " + curUserBuilding.curSaleCount.ToString() + "/" + maxCount.ToString();
            detail.text = "为" + curBaseBuilding.szName + "增加一个售货位置";
            if (curUserBuilding.curSaleCount >= maxCount)
            {
                maxLevel.gameObject.SetActive(true);
                buyBtn.gameObject.SetActive(false);
            }
            else
            {
                // The price of the next slot is at index curSaleCount - 1: with curSaleCount 2 the
                // button shows entry 1, the cost of going to 3 slots.
                buyNeed.text = curBaseBuilding.addSaleCountNeed[curUserBuilding.curSaleCount - 1].ToString();
                maxLevel.gameObject.SetActive(false);
                // Clearing first keeps exactly one click handler after repeated SetDate calls.
                buyBtn.onClick.RemoveAllListeners();
                buyBtn.gameObject.SetActive(true);
                buyBtn.onClick.AddListener(() =>
                {
                    OnBuySaleCountClick();
                });
            }
        }

        /// <summary>
        /// 点击购买钻石按钮
        /// </summary>
        void OnBuySaleCountClick()
        {
            // Listeners are dropped to stop repeat taps while a request is pending; SetDate adds
            // them back on every outcome.
            buyBtn.onClick.RemoveAllListeners();
            // Same limit as in SetDate: with 3 prices, a curSaleCount of 4 is greater than 3 and
            // is refused.
            if (curUserBuilding.curSaleCount > curBaseBuilding.addSaleCountNeed.Count)
            {
                PromotBox.Show("已达最大购买次数", 1.5f);
                SetDate(curBaseBuilding.lId);
                return;
            }
            // Local diamond check before sending.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency <
                curBaseBuilding.addSaleCountNeed[curUserBuilding.curSaleCount - 1])
            {
                PromotBox.Show("钻石不足", 1.5f);
                SetDate(curBaseBuilding.lId);
                return;
            }
            // Sends the building's lId. The reply callback handles code 400 with a message string
            // and code 200 with a result object.
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_BuildingManageAddSaleCount,
                curBaseBuilding.lId, (global::SocketModel message) =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>(), 1.5f);
                        SetDate(curBaseBuilding.lId);
                    }
                    else if (message.code == 200)
                    {
                        var resultMessage = message.Get<OperationBuildingManageAddSaleCountResult>();
                        // The server's values replace the cached slot count and currency before
                        // the row is redrawn.
                        curUserBuilding.curSaleCount = resultMessage.curBuildingSaleCount;
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = resultMessage.curUserSeashell;
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                        SetDate(curBaseBuilding.lId);
                        PromotBox.Show("购买成功", 1.5f);
                        // Refreshes the tip state of the matching world building after a purchase.
                        UIWorldComponent.Instance.listUnlockBuilding
                        .Find(t => t.lBaseUnlockBuildId == curBaseBuilding.lId).SetUpgrandeTipValue();
                    }
                });
        }

        public void RemoveSelf()
        {
            // Disposes the entity first, then destroys the row's GameObject if the transform was
            // assigned.
            this.Dispose();
            if (transform != null)
            {
                GameObject.Destroy(transform.gameObject);
            }
        }
    }
}
