/*
 * Shows a panel for topping up a currency, where only ConsumptionType.体力 is filled in. One button
 * watches a reward ad to claim the free task of that type, and the other buys the currency from
 * the store. Show stores the requested type and calls UpdateInfo, which reads the cached task data
 * and requests the store list from the server to set up both buttons. A successful claim or
 * purchase writes the server's results into the shared user cache, plays a currency animation from
 * the pressed button, refreshes the panel and hides it through UIAddCurrencyFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientProtocol;
using DG.Tweening;
using Protocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIAddCurrencyComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;

        public Button selfBtn;
        public Transform addStamina;
        public Button closeBtn;

        public Button watchVideoBtn;
        public Button diamondBuyBtn;
        public Transform videoUnclick;
        public Transform buyUnclick;
        public Text videoBtnText;
        public Text videoAddCount;
        public Text videoTimes;
        public Text buyBtnText;
        public Text buyAddCount;

        public UISCTransformAnimCompent animCom;

        /// <summary>
        /// Set by Show before UpdateInfo reads it.
        /// </summary>
        public ConsumptionType addCurrencyType;

        public void RegComponentEvent()
        {
            // Both the root's button and the close button call Hide.
            selfBtn.onClick.AddListener(UIAddCurrencyFactory.Hide);
            closeBtn.onClick.AddListener(UIAddCurrencyFactory.Hide);
        }

        public void Close()
        {
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = false;
                transform.gameObject.SetActive(false);
            });
        }

        public void Show(ConsumptionType type)
        {
            transform.gameObject.SetActive(true);
            cg.alpha = 0;
            cg.interactable = false;
            addCurrencyType = type;
            transform.SetAsLastSibling();
            UpdateInfo();
            cg.alpha = 1;
            animCom.ShowAnimation(transform.GetChild(0).transform, () => { cg.interactable = true; });
        }

        /// <summary>
        /// For any type other than 体力 nothing changes, so the panel keeps whatever the last setup
        /// left.
        /// </summary>
        private void UpdateInfo()
        {
            if (addCurrencyType == ConsumptionType.体力)
            {
                // Listeners are cleared first because UpdateInfo runs on every Show and after each
                // claim or purchase. Without this, the handlers would pile up and fire repeatedly.
                diamondBuyBtn.onClick.RemoveAllListeners();
                watchVideoBtn.onClick.RemoveAllListeners();

                // The user's 免费领体力 entry gives the current task id, and that task's base config
                // gives the amount shown on the video button.
                var activeTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTaskReceiveCurrency.Find(t => t.taskType == BaseActiveTasks.TaskType.免费领体力);
                var activeTaskInfo = SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks.Find(t => t.lId == activeTask.curTaskId);

                videoAddCount.text = "+" + activeTaskInfo.currencyReward.Find(t => t.type == ConsumptionType.体力).nCount;
                // The remaining tries are the number of base tasks of type 免费领体力 minus those
                // already received. For example, 5 such tasks with 2 received shows 剩余3次.
                int maxTimes = 0;
                foreach (BaseActiveTasks item in SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks)
                {
                    if (item.taskType == BaseActiveTasks.TaskType.免费领体力)
                    {
                        maxTimes++;
                    }
                }
                maxTimes -= activeTask.receiveTasks.Count;
                videoTimes.text = "剩余"+ maxTimes +"次";

                // If the current task was already received, the videoUnclick overlay is shown and
                // the button only shows a prompt. Otherwise the button plays a reward ad and
                // claims the task in the ad's callback.
                if (activeTask.receiveTasks.Contains(activeTask.curTaskId))
                {
                    videoUnclick.gameObject.SetActive(true);
                    watchVideoBtn.onClick.AddListener(() => 
                            PromotBox.Show("已达购买次数上限"));
                }
                else
                {
                    watchVideoBtn.onClick.AddListener(() => { MelravanGameHelper.ShowRewardAd(() => { OnRewardBtnClick(activeTask.curTaskId); }); });
                }


                // The store list is fetched with no payload each time, and the buy button is only
                // wired after this response arrives.
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SetSynthesisStore,null,  async (message) => {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                    }
                    else if (message.code == 200)
                    {

                        // The reply replaces the whole cached store list before the 精力满满
                        // commodities are read from it.
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore = message.Get<List<UserSynthesisStore>>();
                        var curTypecommodities = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore.Find(t => t.commodityType == BaseSynthesisCommodity.SynthesisCommodityType.精力满满).commodities;
                        //钻石购买界面

                        if (curTypecommodities == null || curTypecommodities.Count<=0)
                        {
                            PromotBox.Show("商店无对应配置");
                            return;
                        }

                        // Picks the first commodity with purchases left and wires the buy button
                        // to it. For example, purchase times of 0, 2, 1 select the second entry,
                        // while 0, 0, 0 fall through to the third.
                        for (int i = 0; i < curTypecommodities.Count; i++)
                        {
                            if (curTypecommodities[i].PurchaseTimes > 0)
                            {
                                BaseSynthesisCommodity curBaseCommodity = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesisCommodity.Find(t => t.lId == curTypecommodities[i].lId);
                                buyAddCount.text = "+" + curBaseCommodity.count;
                                buyBtnText.text = "×" + curBaseCommodity.price;
                                diamondBuyBtn.onClick.AddListener(() => {

                                            BuyCommodityRequest(curBaseCommodity.lId);
                                        });
                                break;
                            }

                            // Reached only when every entry, the last included, has no purchases
                            // left. The last one's count and price are then shown, the button
                            // sprite is swapped and the button only shows a prompt.
                            if (i == curTypecommodities.Count - 1)
                            {
                                BaseSynthesisCommodity curBaseCommodity = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesisCommodity.Find(t => t.lId == curTypecommodities[i].lId);
                                buyAddCount.text = "+" + curBaseCommodity.count;
                                buyBtnText.text = "×" + curBaseCommodity.price;
                                diamondBuyBtn.image.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("HD_tb_002");
                                diamondBuyBtn.onClick.AddListener(() => PromotBox.Show("已达购买次数上限"));
                            }
                        }

                    }
                });
            }
        }

        /// <summary>
        /// Claims the free task after the ad. The base config is fetched first so its reward lists
        /// are available in the callback.
        /// </summary>
        private void OnRewardBtnClick(long taskId)
        {
            BaseActiveTasks signInTask = SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks.Find(t => t.lId == taskId);

            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_ActiveTasksFinish, taskId, (message) => {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    //数据更新
                    ActiveTasksUpDateInfoResult result = message.Get<ActiveTasksUpDateInfoResult>();

                    // Overwrites the cached user info from the result, and adds addSilver to
                    // silver through LargeNumberHelper.StringIntAdd.
                    UserInfo userInfo = SingleInstance<Cache>.Instance.userInfoCache.userInfo;
                    userInfo.activeTasksSingnIn = result.userSingnIn;
                    userInfo.activeTasksOnlineTime = result.userOnlineTime;
                    userInfo.activeTaskReceiveCurrency = result.userReceiveCurrency;
                    userInfo.activeTaskWatchVideo = result.userWatchVideo;
                    userInfo.listShelvesItem = result.userListShelvesItem;
                    userInfo.Stamina = result.userStamina;
                    userInfo.nSeashellCurrency = result.userSeashell;
                    userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(userInfo.nSilverCurrency, result.addSilver);

                    //解锁物品
                    if (signInTask.propReward.Count > 0)
                    {
                        // Each prop reward opens a message box with the synthesis item's icon,
                        // name, detail and reward count.
                        foreach (BaseSynthesisTaskReward item in signInTask.propReward)
                        {
                            BaseSynthesis baseSynthesis = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == item.rewardId);
                            var icon = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(baseSynthesis.szIcon);
                            UIMessageAnimBox.Show(MessageType.获得奖励, icon, baseSynthesis.szName, baseSynthesis.szDetail, null, item.rewardNumber);
                        }
                    }
                    //加货币
                    if (signInTask.currencyReward.Count > 0)
                    {
                        foreach (CurrencyTypeAndCount currencyAndCount in signInTask.currencyReward)
                        {
                            // Silver animates with a fixed count of 10 and other currencies with
                            // nCount, each starting at the video button.
                            if (currencyAndCount.type == ConsumptionType.银币)
                            {
                                UIStatusbarCompent.Instance.ReceiveCcurrency(watchVideoBtn.transform.position, currencyAndCount.type, 10, () => {
                                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                                });
                            }
                            else
                            {
                                UIStatusbarCompent.Instance.ReceiveCcurrency(watchVideoBtn.transform.position, currencyAndCount.type, currencyAndCount.nCount, () => {
                                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                                });
                            }

                        }
                        // The success prompt, the refresh and the hide sit inside the
                        // currency-reward block, so they only run when the task has at least one
                        // currency reward.
                        if (result.isFinish)
                        {
                            PromotBox.Show("领取成功");
                        }
                        UpdateInfo();
                        UIAddCurrencyFactory.Hide();
                    }
                }
            });

        }

        /// <summary>
        /// Buys a store commodity by id. The base config and the user's matching commodity must
        /// both exist, and the cached nSeashellCurrency must cover the price before any request is
        /// sent.
        /// </summary>
        private void BuyCommodityRequest(long lId)
        {
            var curCommodityBaseDate = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesisCommodity.Find(t => t.lId == lId);

            if (curCommodityBaseDate == null)
            {
                PromotBox.Show("无此商品配置");
                return;
            }
            else
            {
                // Looks in the user's store group with the same commodityType for an entry with
                // this lId.
                var userCommodity = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userSynthesisStore.Find(t => t.commodityType == curCommodityBaseDate.commodityType).commodities.Find(t=>t.lId == lId);
                if (userCommodity == null)
                {
                    PromotBox.Show("无此商品");
                    return;
                }
            }

            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency < curCommodityBaseDate.price)
            {
                PromotBox.Show("钻石不足");
            }
            else
            {
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SynthesisStoreBuy, lId, (message) => {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                    }
                    else if (message.code == 200)
                    {
                        // Stamina and nSeashellCurrency take the server's values. UpdateInfo runs
                        // before the animation so the panel reflects the new store state, and then
                        // the panel hides.
                        SynthesisStoreBuyResult result = message.Get<SynthesisStoreBuyResult>();
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina = result.curStamina;
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = result.curSeashell;

                        UpdateInfo();
                        UIStatusbarCompent.Instance.ReceiveCcurrency(diamondBuyBtn.transform.position, ConsumptionType.体力, curCommodityBaseDate.count, () => {
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                        });
                        PromotBox.Show("购买成功");
                        UIAddCurrencyFactory.Hide();
                    }
                });
            }
        }
    }
}
