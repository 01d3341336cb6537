/*
 * Renders one purchasable store commodity and handles buying it. The factory builds the
 * UISynthesisCommodity UI, and the awake system fills the widget fields. SetDate then resolves
 * three records by commodity id: the base commodity config, the linked synthesis item (if any) and
 * the player's purchase state. UpDateInfo draws the item from those records. A buy click
 * re-resolves the config and the player's entry, checks the cached currency, and sends a buy
 * request. A successful reply writes currency, stamina, shelf items and the commodity state back
 * into the shared Cache, then redraws the item.
 */
using System;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Protocol;
using ClientProtocol;

namespace ET
{
    public class CreateSynthesisCommodityItemUI
    {
        public static async ETTask<UISynthesisCommodityItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UISynthesisCommodityItemComponent>(Game.Scene, "UISynthesisCommodity").GetComponent<UISynthesisCommodityItemComponent>();
        }
    }
    public class UISynthesisCommodityItemComponent : Entity
    {
        public Transform transform;

        public Button selfBtn;
        public Image icon;
        public Text nameText;
        public Text priceText;
        public Text numText;
        public Transform free;
        public Button buyBtn;

        public Text LimitedPurchase;

        /// <summary>
        /// Set only when the commodity links to a synthesis item, so tapping the icon of an
        /// unlinked commodity, such as the 精力满满 type, does nothing.
        /// </summary>
        private Action selfClickAction;

        /// <summary>
        /// The three records that UpDateInfo reads: the base config, the linked synthesis config
        /// and the player's per-commodity purchase state. All three are set by SetDate, and
        /// userCommodityDate is replaced after a successful purchase.
        /// </summary>
        private BaseSynthesisCommodity curCommodity;
        private BaseSynthesis CommodityBaseDate;
        private UserSynthesisCommodity userCommodityDate;

        /// <summary>
        /// Must run after the awake system, because it uses buyBtn and the text fields. It expects
        /// the id to exist in ListBaseSynthesisCommodity and in the store section for the
        /// commodity's type.
        /// </summary>
        public void SetDate(long commodityId)
        {

            curCommodity = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesisCommodity.Find(t => { return t.lId == commodityId; });

            // A nonzero commodityId points into ListBaseSynthesis; the detail panel opened on tap
            // and the icon/name shown are both taken from that entry.
            if (curCommodity.commodityId != 0)
            {
                CommodityBaseDate = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => { return t.lId == curCommodity.commodityId; });
                selfClickAction = () =>
                {
                    UISynthesisDetailPlaneFactory.Show(curCommodity.commodityId);
                };
            }

            // The player's state is found in two steps: first the store section whose
            // commodityType matches this commodity, then the entry in that section with the same
            // lId.
            userCommodityDate = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore.Find(t => { return t.commodityType == curCommodity.commodityType; }).commodities.Find(t => { return t.lId == commodityId; });

            // The listener captures the id, so the purchase always targets the commodity passed
            // here.
            buyBtn.onClick.AddListener(() =>
            {
                BuyCommodityRequest(commodityId);
            });

            UpDateInfo();
        }
        /// <summary>
        /// Redraws the item from curCommodity, CommodityBaseDate and userCommodityDate; the
        /// purchase callback calls it again after replacing userCommodityDate.
        /// </summary>
        private void UpDateInfo()
        {
            // A linked commodity shows the synthesis item's icon and name. The 精力满满 type instead
            // uses a fixed sprite and a fixed name. Any other unlinked commodity leaves the icon
            // and name unchanged.
            if (curCommodity.commodityId != 0)
            {
                icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(CommodityBaseDate.szIcon);
                nameText.text = CommodityBaseDate.szName;
            }
            else if (curCommodity.commodityType == BaseSynthesisCommodity.SynthesisCommodityType.精力满满)
            {
                icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_012");
                nameText.text = "精力";
            }
            // Shows the bundle size; a count of 5 shows as "X5".
            numText.text = "X" + curCommodity.count.ToString();

            // For unlimited and daily-reset commodities the price grows with each purchase: a base
            // price of 10 with curBuyTimes 2 gives 10 * (1 + 2) = 30. Other limit types keep the
            // base price and show the remaining PurchaseTimes instead.
            int realPrice = curCommodity.price;

            if (curCommodity.limitedPurchaseType == BaseSynthesisCommodity.LimitedPurchaseType.不限购 || curCommodity.limitedPurchaseType == BaseSynthesisCommodity.LimitedPurchaseType.每日价格重置)
            {
                LimitedPurchaseSet(string.Empty, false);
                realPrice = curCommodity.price * (1 + userCommodityDate.curBuyTimes);
            }
            else
            {
                LimitedPurchaseSet("限购:" + userCommodityDate.PurchaseTimes.ToString() + "次", true);
            }

            // When no purchases remain, both the price and free markers are hidden and the method
            // returns early. This check runs for every limit type, after the limit label has
            // already been set.
            if (userCommodityDate.PurchaseTimes <= 0)
            {
                priceText.transform.parent.gameObject.SetActive(false);
                free.gameObject.SetActive(false);
                return;
            }
            // A computed price of zero or less shows the free marker instead of a number.
            if (realPrice <= 0)
            {
                priceText.transform.parent.gameObject.SetActive(false);
                free.gameObject.SetActive(true);
            }
            else
            {
                priceText.transform.parent.gameObject.SetActive(true);
                free.gameObject.SetActive(false);
                priceText.text = realPrice.ToString();
            }
        }

        /// <summary>
        /// Looks the commodity up again by id instead of using the fields, and stops with a prompt
        /// if the config or the player entry is missing.
        /// </summary>
        private void BuyCommodityRequest(long lId)
        {

            BaseSynthesisCommodity curCommodityBaseDate = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesisCommodity.Find(t => { return t.lId == lId; });
            if (curCommodityBaseDate == null)
            {
                PromotBox.Show("无此商品配置");
                return;
            }

            UserSynthesisCommodity curUserCommodity = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore.Find(t => { return t.commodityType == curCommodityBaseDate.commodityType; }).commodities.Find(t => { return t.lId == lId; });
            if (curUserCommodity == null)
            {
                PromotBox.Show("无此商品");
                return;
            }

            // The check uses the cached nSeashellCurrency against the base price; on failure it
            // shows a prompt and sends no request.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency < curCommodityBaseDate.price)
            {
                PromotBox.Show("钻石不足");
                return;
            }

            // The reply is handled by code. On 400 the payload is read as a string and shown. On
            // 200 the purchase is applied. Any other code is ignored.
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SynthesisStoreBuy, lId, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                    return;
                }

                if (message.code == 200)
                {
                    SynthesisStoreBuyResult BuyResult = message.Get<SynthesisStoreBuyResult>();

                    // The server's totals overwrite the shared cache, so other screens reading
                    // userInfo see the new currency, stamina and shelf items.
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = BuyResult.curSeashell;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina = BuyResult.curStamina;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listShelvesItem = BuyResult.curListShelvesItem;
                    // Replacing the purchase state before UpDateInfo lets the redraw pick up the
                    // raised buy count or the reduced remaining purchases.
                    userCommodityDate = BuyResult.curUserCommodity;

                    UpDateInfo();

                    // A reward animation appears only for a linked commodity whose synthesis entry
                    // exists; it shows the entry's icon, name, detail and the bundle count.
                    if (curCommodityBaseDate.commodityId != 0)
                    {
                        BaseSynthesis tmp = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => { return t.lId == curCommodityBaseDate.commodityId; });
                        if (tmp != null)
                        {
                            Sprite sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(tmp.szIcon);


                            UIMessageAnimBox.Show(MessageType.获得奖励, sprite, tmp.szName, tmp.szDetail, null, curCommodityBaseDate.count, null);
                        }
                    }

                    // Refreshes the status bar from the updated cache before showing the success
                    // prompt.
                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    PromotBox.Show("购买成功");
                }
            });
        }


        /// <summary>
        /// The awake system wires this to the icon button; it opens the detail panel only when
        /// SetDate set selfClickAction.
        /// </summary>
        public void OnSelfBtnClick()
        {
            selfClickAction?.Invoke();
        }

        /// <summary>
        /// Toggles the label's parent object. The text is written only when the label is shown, so
        /// a hidden label keeps its previous text.
        /// </summary>
        void LimitedPurchaseSet(string value, bool show = false)
        {
            LimitedPurchase.transform.parent.gameObject.SetActive(show);
            if (show)
            {
                LimitedPurchase.text = value;
            }
        }
    }
}
