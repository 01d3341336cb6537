/*
 * Shows the active-task panel: a list of task rows and a row of cumulative ad-video milestones
 * with a progress bar, all built from the cached user info and base task data. UIActiveTaskFactory
 * drives Show and Close. Show rebuilds every row through UpdateInfo and plays an open animation,
 * and each row's button calls back into OnRewardBtnClick. A successful claim writes the server's
 * result into the shared user cache, plays reward effects from the claimed row's position and
 * rebuilds the rows again. The awake system must set the fields, animCom and the events before
 * Show or Close is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProtocol;
using Protocol;
namespace ET
{
    public class UIActiveTaskComponent : Entity
    {
        /// <summary>
        /// Root of the panel; its first child is the part that the open and close animations move.
        /// </summary>
        public Transform transform;
        /// <summary>
        /// Added at awake; its alpha and interactable flags hide the panel and block input while
        /// the animations run.
        /// </summary>
        public CanvasGroup cg;
        public Button closeBtn;
        public Transform taskItemParent;
        public Transform AdVideoTimesParent;
        public Text watchAdVideoTimes;

        public RectTransform progressValue;

        public UISCTransformAnimCompent animCom;
        /// <summary>
        /// Rows built by the last UpdateInfo call. They are kept so the next rebuild can destroy
        /// them and a claim can search them by task id.
        /// </summary>
        private List<UIActiveTaskItemComponent> listTasks = new List<UIActiveTaskItemComponent>();
        private List<UIAdVideoTimesItemComponent> listAdCideoTimes =new List<UIAdVideoTimesItemComponent>();

        /// <summary>
        /// Needs closeBtn and transform already assigned. Both the close button and a Button on the
        /// root call Hide, so a tap on the root outside the inner view also closes the panel.
        /// </summary>
        public void RegComponentEvent()
        {
            closeBtn.onClick.AddListener(UIActiveTaskFactory.Hide);
            transform.GetComponent<Button>().onClick.AddListener(UIActiveTaskFactory.Hide);
        }

        public void Close()
        {
            // Input is cut off and the object deactivated only after the close animation finishes.
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = false;
                transform.gameObject.SetActive(false);
            });
        }

        public void Show()
        {
            transform.gameObject.SetActive(true);
            // The panel stays hidden and non-interactive while the rows are rebuilt, then becomes
            // visible; input is only re-enabled when the show animation completes.
            cg.alpha = 0;
            cg.interactable = false;
            // Moves the panel to the end of its siblings so it draws above them.
            transform.SetAsLastSibling();
            UpdateInfo();
            cg.alpha = 1;
            animCom.ShowAnimation(transform.GetChild(0).transform, () => { cg.interactable = true; });
        }

        /// <summary>
        /// Rebuilds both rows from scratch. It is async void, so Show and the claim handler do not
        /// wait for it; rows are added as each awaited Create finishes, in the order written here.
        /// </summary>
        private async void UpdateInfo()
        {
            // Old row components are destroyed before the lists are cleared, and EX.RemoveChildren
            // then empties both parent transforms.
            if (listTasks.Count > 0)
            {
                foreach (var task in listTasks)
                {
                    task.DestroySelf();
                }
            }
            listTasks.Clear();

            if (listAdCideoTimes.Count>0)
            {
                foreach (UIAdVideoTimesItemComponent task in listAdCideoTimes)
                {
                    task.DestroySelf();
                }
            }
            listAdCideoTimes.Clear();

            EX.RemoveChildren(taskItemParent);
            EX.RemoveChildren(AdVideoTimesParent);
            // The first task row is for the online-time task's current id. It is followed by one
            // row per receive-currency entry, and every row reports clicks to OnRewardBtnClick.
            UIActiveTaskItemComponent item = await CreateActiveTaskItemUI.Create();
            item.SetDate(SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTasksOnlineTime.curTaskId);
            item.transform.SetParent(taskItemParent, false);
            item.OnTaskBtnClickAction = OnRewardBtnClick;
            listTasks.Add(item);
            foreach (UserActiveTasksReceiveCurrency activeTasksReceiveCurrency in SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTaskReceiveCurrency)
            {
                UIActiveTaskItemComponent activeTask = await CreateActiveTaskItemUI.Create();
                activeTask.SetDate(activeTasksReceiveCurrency.curTaskId);
                activeTask.transform.SetParent(taskItemParent, false);
                activeTask.OnTaskBtnClickAction = OnRewardBtnClick;
                listTasks.Add(activeTask);
            }

            // Only base tasks of type 累计观看视频 become ad-video milestone rows, keyed by their lId.
            foreach (BaseActiveTasks baseactiveTask in SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks)
            {
                if (baseactiveTask.taskType == BaseActiveTasks.TaskType.累计观看视频)
                {
                    UIAdVideoTimesItemComponent activeTask = await CreateAdVideoTimesItemUI.Create();
                    activeTask.SetDate(baseactiveTask.lId);
                    activeTask.transform.SetParent(AdVideoTimesParent, false);
                    activeTask.OnTaskBtnClickAction = OnRewardBtnClick;
                    listAdCideoTimes.Add(activeTask);
                }
            }
            watchAdVideoTimes.text = "累计观看视频（已观看" + SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTaskWatchVideo.watchTimes + "次）";
            // The bar width is 710 times the watch count divided by 20, with the height fixed at
            // 42. For example, 10 views gives 7100 / 20f = 355. The multiplication runs before the
            // float division.
            progressValue.sizeDelta = new Vector2(710 * SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTaskWatchVideo.watchTimes / 20f,42);
        }

        /// <summary>
        /// Claims a task by id. The base config is looked up before the request, so its reward
        /// lists are at hand in the callback.
        /// </summary>
        private void OnRewardBtnClick(long taskId)
        {
                BaseActiveTasks signInTask = SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks.Find(t => t.lId == taskId);

            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_ActiveTasksFinish, taskId,(message) => {
                    // Code 400 carries a message string, which is shown. Codes other than 400 and
                    // 200 are ignored.
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                    }
                    else if (message.code == 200)
                    {
                        //数据更新
                        ActiveTasksUpDateInfoResult result = message.Get<ActiveTasksUpDateInfoResult>();

                        // The cached user info is overwritten field by field from the result.
                        // Silver is not replaced; LargeNumberHelper.StringIntAdd combines it with
                        // result.addSilver.
                        UserInfo userInfo = SingleInstance<Cache>.Instance.userInfoCache.userInfo;
                        userInfo.activeTasksSingnIn = result.userSingnIn;
                        userInfo.activeTasksOnlineTime = result.userOnlineTime;
                        userInfo.activeTaskReceiveCurrency = result.userReceiveCurrency;
                        userInfo.activeTaskWatchVideo = result.userWatchVideo;
                        userInfo.listShelvesItem = result.userListShelvesItem;
                        userInfo.Stamina = result.userStamina;
                        userInfo.nSeashellCurrency = result.userSeashell;
                        userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(userInfo.nSilverCurrency, result.addSilver);

                        // Reward effects only play when the server reports the task finished;
                        // otherwise only the status bar is refreshed.
                        if (result.isFinish)
                        {
                            // The effect starts at the claimed row: task rows are searched first,
                            // then the ad-video rows.
                            UIActiveTaskItemComponent itemUI = listTasks.Find(t => t.curTaskId == taskId);
                            Vector3 pos;
                            if (itemUI!=null)
                            {
                                 pos = itemUI.transform.position;
                            }
                            else
                            {
                                UIAdVideoTimesItemComponent AdVideoTimesUI = listAdCideoTimes.Find(t => t.curTaskId == taskId);
                                pos = AdVideoTimesUI.transform.position;
                            }

                            //解锁物品
                            if (signInTask.propReward.Count > 0)
                            {
                                // Each prop reward opens a message box with the synthesis item's
                                // icon, name, detail and reward count.
                                foreach (BaseSynthesisTaskReward item in signInTask.propReward)
                                {
                                    BaseSynthesis baseSynthesis = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == item.rewardId);
                                    var icon = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(baseSynthesis.szIcon);
                                    UIMessageAnimBox.Show(MessageType.获得奖励, icon, baseSynthesis.szName, baseSynthesis.szDetail,null, item.rewardNumber);
                                }
                            }
                            //加货币
                            if (signInTask.currencyReward.Count > 0)
                            {
                                foreach (CurrencyTypeAndCount currencyAndCount in signInTask.currencyReward)
                                {
                                    // Silver rewards animate with a fixed count of 10, while other
                                    // currencies use nCount. The status bar refreshes when each
                                    // animation ends.
                                    if (currencyAndCount.type == ConsumptionType.银币)
                                    {
                                        UIStatusbarCompent.Instance.ReceiveCcurrency(pos, currencyAndCount.type, 10, ()=> {
                                            UIStatusbarCompent.Instance.UpdateUserInfoUI();
                                        });
                                    }
                                    else {
                                        UIStatusbarCompent.Instance.ReceiveCcurrency(pos, currencyAndCount.type, currencyAndCount.nCount, () => {
                                            UIStatusbarCompent.Instance.UpdateUserInfoUI();
                                        });
                                    }

                                }
                            }
                            PromotBox.Show("领取成功");
                        }
                        else
                        {
                            UIStatusbarCompent.Instance.UpdateUserInfoUI();
                        }

                        // Rows are rebuilt from the updated cache whether or not the task
                        // finished, and then the main view's red point is set.
                        UpdateInfo();
                        UIMainCompent.Instance.ActiveTaskRedPointSet(true);
                    }
                });

        }
    }
}
