/*
 * Drives a popup that lists what one synthesis task needs and rewards, for building, villager or
 * wish tasks, and submits the task to the server. The factory's Show reaches the component's Show,
 * which picks a fill method by task type; each fill method calls UpdateTaskInfo to rebuild the
 * item rows and bind the main button. A successful submit goes through OnTaskFinishBtnClick, which
 * rewrites the user cache, then FinishAnim, then the queued ReceiveAction reward animations. The
 * fields taskType, taskId and ReceiveAction are shared across these steps. Awake must look up the
 * widgets before it wires any events.
 */
using ClientProtocol;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// Sets up a freshly created popup: it finds the widgets, wires the buttons, then hides both
    /// detail panels.
    /// </summary>
    public class UIBuildingUnlockComponentAwakeSystem : AwakeSystem<UIBuildingUnlockComponent>
    {
        /// <summary>
        /// Keeps the entity being awakened so the helper methods below can reach it without taking
        /// a parameter.
        /// </summary>
        private UIBuildingUnlockComponent self;

        public override void Awake(UIBuildingUnlockComponent self)
        {
            this.self = self;

            // The order matters: RegComponentEvent reads closeBtn and transform, which
            // FindComponent assigns.
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform    = self.GetParent<UI>().GameObject.transform;
            // The added CanvasGroup lets Show and Close fade the panel and block clicks while it
            // animates.
            self.cg           = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn     = self.transform.Find("Bg/ContentBg/CloseBtn").GetComponent<Button>();
            self.unlockBtn    = self.transform.Find("Bg/ContentBg/UnlockBtn").GetComponent<Button>();
            self.btnText      = self.unlockBtn.transform.Find("Text").GetComponent<Text>();
            self.title        = self.transform.Find("Bg/ContentBg/topImage/titleTxt").GetComponent<Text>();
            self.taskNeedParent = self.transform.Find("Bg/ContentBg/bg/needBg/need");
            self.rewardParent   = self.transform.Find("Bg/ContentBg/bg/rewardText/reward");
            self.buildingDetail = self.transform.Find("Bg/ContentBg/bg/buidingDetail");
            self.stageText      = self.buildingDetail.Find("StageTxt").GetComponent<Text>();
            self.buildingDetailText = self.buildingDetail.Find("detail").GetComponent<Text>();
            self.stageImg           = self.buildingDetail.Find("StageTxt/StageImg/value").GetComponent<Image>();
            self.villagerDetaill        = self.transform.Find("Bg/ContentBg/bg/villagerDetail");
            self.villagerDetaillText    = self.villagerDetaill.Find("detail").GetComponent<Text>();
        }

        private void RegComponentEvent()
        {
            // The animation helper must exist before Show or Close runs, because both start their
            // tweens through it.
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();
            // Hooks a shared button sound onto every child under the panel, so each touch plays
            // the "button" clip.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                var clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            });
        }
        private void InitState()
        {
            // Both detail panels start hidden. Each fill method later turns on only the one that
            // fits its task type.
            self.buildingDetail.gameObject.SetActive(false);
            self.villagerDetaill.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Forwards the per-frame tick to the component, which uses it only for the wish countdown.
    /// </summary>
    public class UIBuildingUnlockComponentUpdateSystem : UpdateSystem<UIBuildingUnlockComponent>
    {
        private UIBuildingUnlockComponent self;
        public override void Update(UIBuildingUnlockComponent self)
        {
            this.self = self;
            self.Update();
        }
    }

    /// <summary>
    /// Holds the popup's widgets and the state of the task on show. It rebuilds its contents on
    /// every Show call.
    /// </summary>
    public class UIBuildingUnlockComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Button closeBtn;
        public Button unlockBtn;
        public Text btnText;
        public Text title;

        public Transform buildingDetail;
        public Transform villagerDetaill;
        public Text stageText;
        public Text buildingDetailText;
        public Text villagerDetaillText;
        public Image stageImg;

        public Transform taskNeedParent;
        public Transform rewardParent;

        public UISCTransformAnimCompent animCom;

        /// <summary>
        /// This is the building id passed to Show. UpdateInfo uses it for the title and stage, and
        /// UpdateTaskInfo uses it for the level check.
        /// </summary>
        private long unlockBuildingId;
        /// <summary>
        /// The task type set by Show. It drives the countdown in Update, the button label and the
        /// finish animation path.
        /// </summary>
        private SynthesisTaskType taskType;
        /// <summary>
        /// For building tasks, UpdateInfo replaces this with the user's real task id. Submitting,
        /// reward animations and the countdown all look tasks up by this value.
        /// </summary>
        private long taskId;

        private List<SynthesisTaskNeed> taskNeeds;
        private int needSilver;
        /// <summary>
        /// A multicast delegate of reward animations, built in UpdateTaskInfo and run once after a
        /// successful submit.
        /// </summary>
        private Action ReceiveAction;
        private bool isCheckSilver;
        /// <summary>
        /// Runs at the end of a successful submit to refresh the synthesis screen and request its
        /// task list again.
        /// </summary>
        public Action OnFinishClickAction;
        private float fTime;

        public void RegComponentEvent()
        {
            // The close button goes through the factory, so closing also removes the UI and
            // unloads its bundle, not just hides it.
            this.closeBtn.onClick.AddListener(UIBuildingUnlockFactory.Hide);
            OnFinishClickAction = () =>
            {
                var com = UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>();
                com.UpdateInfo();
                com.InitTaskRequest();
            };

        }

        public void Close()
        {
            // Animates the first child out. Only when the tween ends does it block input and
            // deactivate the root.
            this.animCom.CloseAnimation(this.transform.GetChild(0), () =>
            {
                cg.interactable = false;
                this.transform.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.BottomInOut);
        }

        public void Show(long buildingId, SynthesisTaskType taskType, long taskId)
        {
            this.transform.gameObject.SetActive(true);

            // Moving the panel to the last sibling draws it above the other UI under the same
            // parent.
            this.transform.SetAsLastSibling();
            // The panel stays transparent and non-interactive while its contents are rebuilt.
            // Input is only re-enabled when the show animation finishes.
            cg.alpha = 0;
            cg.interactable = false;
            this.unlockBuildingId = buildingId;
            this.taskType = taskType;
            this.taskId = taskId;

            // An unhandled task type rebuilds nothing, so the panel shows whatever the previous
            // Show left in it.
            switch (taskType)
            {
                case SynthesisTaskType.建筑:
                    UpdateInfo();
                    break;
                case SynthesisTaskType.村民:
                    VillagetTaskUpdateInfo();
                    break;
                case SynthesisTaskType.许愿:
                    VillagetWishTaskUpdateInfo();
                    break;
                default:
                    break;
            }

            cg.alpha = 1;
            this.animCom.ShowAnimation(this.transform.GetChild(0), () =>
            {
                cg.interactable = true;
            }, UISCTransformAnimCompent.AnimType.BottomInOut);

        }

        public void Update()
        {
            // Only wish tasks have a countdown. It is recomputed every frame from the cached
            // task's LimitTime.
            if(taskType == SynthesisTaskType.许愿)
            {
                var curUserTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == taskId);
                if (curUserTask != null)
                {
                    // The difference is divided by 1000 and truncated. For example, 90500 becomes
                    // 90.5, which becomes 90, and that is passed to MiaoToValue.
                    villagerDetaillText.text = $"剩余完成时间：{TimeFunc.MiaoToValue((long)((curUserTask.LimitTime - TimeFunc.GetTimeStamp()) / 1000.0f))}";
                }
                else
                {
                    // Once the task leaves the cache, the text is set only once instead of being
                    // reassigned every frame.
                    if(!villagerDetaillText.text.Equals("已过时"))
                    {
                        villagerDetaillText.text = "已过时";
                    }
                }
            }
        }

        private void UpdateInfo()
        {
            // The old rows are cleared before new ones are built, so reopening never stacks items
            // from a previous task.
            EX.RemoveChildren(taskNeedParent);
            EX.RemoveChildren(rewardParent);

            BaseBuilderUnlock baseUnlock = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == unlockBuildingId);
            title.text = baseUnlock.szName;

            UserCurUnlockBuilder curUserUnlockBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCurUnlockBuilder.Find(t => t.lId == unlockBuildingId);
            // The building must be in the user's current-unlock list. Otherwise there is no active
            // stage to show, and the popup is closed.
            if(curUserUnlockBuilding != null)
            {
                BaseBuildingSynthesisTask baseTask = SingleInstance<Cache>.Instance.baseData.ListBaseBuildingSynthesisTask.Find(t => t.buidlingId == curUserUnlockBuilding.lId && t.stage == curUserUnlockBuilding.curStage);
                villagerDetaill.gameObject.SetActive(false);
                buildingDetail.gameObject.SetActive(true);
                // Stage 2 with unlockNeed 5 shows "2 / 5" and sets the bar to 0.4.
                stageText.text = baseTask.stage.ToString() + " / " + baseUnlock.unlockNeed.ToString();
                buildingDetailText.text = baseTask.szDetail + " 村庄等级达" + baseUnlock.unlockUserLevel.ToString() + "级可完成";
                // Casting to float first avoids integer division, which would give 0 for every
                // stage below unlockNeed.
                stageImg.fillAmount = (float)baseTask.stage / baseUnlock.unlockNeed;

                // This finds the user's building task for the stage's base task. Its id then
                // replaces taskId for later lookups.
                var userTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskType == SynthesisTaskType.建筑 && t.lBaseId == baseTask.lId);
                this.taskId = userTask.taskId;
                // Building tasks are the only ones that pass a silver cost and experience from the
                // base table.
                UpdateTaskInfo(userTask.taskId, baseTask.taskNeed, baseTask.needSilver, baseTask.addExperience, baseTask.rewards, "0");


            }
            else
            {
                // Returning right after Hide leaves the button and the rows untouched.
                UIBuildingUnlockFactory.Hide();
                return;
            }

        }

        private void VillagetTaskUpdateInfo()
        {
            title.text = "村民的委托";

            // A villager task is found by the task id given to Show. Its base data comes through
            // lBaseId.
            var userTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == this.taskId);
            if(userTask != null)
            {
                var baseTask = SingleInstance<Cache>.Instance.baseData.ListBaseVillagerSynthesisTask.Find(t => t.lId == userTask.lBaseId);
                buildingDetail.gameObject.SetActive(false);
                villagerDetaill.gameObject.SetActive(true);
                villagerDetaillText.text = baseTask.szDetail;
                // A silver cost of -1 skips the silver row, and 0 experience skips the experience
                // reward. Stars come from the base task.
                UpdateTaskInfo(this.taskId, baseTask.taskNeed, -1, 0, baseTask.rewards, "0", baseTask.stars);

            }
            else
            {
                UIBuildingUnlockFactory.Hide();
                return;
            }
        }
        private void VillagetWishTaskUpdateInfo()
        {
            title.text = "村民的许愿(限时)";
            var userTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == this.taskId);
            if(userTask != null)
            {
                villagerDetaillText.text = $"剩余完成时间：{TimeFunc.MiaoToValue((long)((userTask.LimitTime - TimeFunc.GetTimeStamp()) / 1000.0f))}";
                buildingDetail.gameObject.SetActive(false);
                villagerDetaill.gameObject.SetActive(true);

                // Wish tasks take their needs and rewards from the user task itself, not from a
                // base table, and they show no stars.
                UpdateTaskInfo(this.taskId, userTask.needList, -1, 0, userTask.rewards, "0", 0);
            }
            else
            {
                UIBuildingUnlockFactory.Hide();
                return;
            }
        }

        /// <summary>
        /// Rebuilds the needs and rewards lists, queues the reward animations, and binds the main
        /// button. It is async void, so callers continue before the rows exist.
        /// </summary>
        private async void UpdateTaskInfo(long taskId, List<SynthesisTaskNeed> taskNeed, int needSilver, int addExperience, List<BaseSynthesisTaskReward> rewards, string addSilver = "0", int addStars = 0)
        {
            // Rows are cleared again here because the building path clears them before this call,
            // but the villager and wish paths do not.
            this.needSilver = needSilver;
            EX.RemoveChildren(taskNeedParent);
            EX.RemoveChildren(rewardParent);

            foreach (var item in taskNeed)
            {
                // Each row is awaited in turn, so rows appear in list order. The button is only
                // bound after every row is created.
                var com = await CreateBuildingUnlockRewardItemUI.Create();

                int hadCount = 0;
                // Counts each unlocked, known entry with a matching id as one item held; locked
                // and fogged entries are ignored.
                foreach (var i in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses)
                {
                    if (i.lId == item.itemId && !i.isLock && !i.isUnkonw)
                    {
                        hadCount += 1;
                    }
                }

                // The row shows the required count against hadCount. For example, a need of 3 with
                // two matching entries shows 2 of 3.
                com.SetDate(item.itemId, item.count, hadCount);
                com.transform.SetParent(taskNeedParent, false);
            }
            // Only negative values hide the silver row, so a cost of 0 still shows one.
            if(needSilver >= 0)
            {
                var com = await CreateBuildingUnlockRewardItemUI.Create();
                com.SetSilverDate(needSilver.ToString(), false);
                com.transform.SetParent(taskNeedParent, false);
            }


            // Clearing the delegate stops rewards from an earlier Show from playing after this
            // task is submitted.
            ReceiveAction = null;
            if (rewards.Count > 0)
            {
                foreach (var item in rewards)
                {
                    var com = await CreateBuildingUnlockRewardItemUI.Create();
                    com.SetDate(item.rewardId, item.rewardNumber, -1, true);
                    com.transform.SetParent(rewardParent, false);
                    // Each iteration captures its own row and reward count, so every queued
                    // animation starts from its own item.
                    ReceiveAction += () => ReceiveAnim(com, item.rewardNumber, "0");
                }
            }
            if(addExperience > 0)
            {
                var com = await CreateBuildingUnlockRewardItemUI.Create();
                com.SetExpTypeDate(addExperience, -1, true);
                com.transform.SetParent(rewardParent, false);
                ReceiveAction += () => ReceiveAnim(com, addExperience, "0");
            }           
            if(addSilver != "0")
            {
                var com = await CreateBuildingUnlockRewardItemUI.Create();
                com.SetSilverDate(addSilver, true);
                com.transform.SetParent(rewardParent, false);
                ReceiveAction += () => ReceiveAnim(com, 0, addSilver);
            }
            // The star row is display only. The star flight is triggered in FinishAnim from the
            // task's taskStars.
            if(addStars > 0)
            {
                var com = await CreateBuildingUnlockRewardItemUI.Create();
                com.SetOtherCurrencyDate(RewardType.星星, addStars, true, true);
                com.transform.SetParent(rewardParent, false);
            }


            // The same finish message is used by both the click handler and the immediate submit
            // below.
            var finish = new SynthesisTaskFinish();
            finish.taskId = taskId;

            // The check also fills finish.lattices with the grid cells whose items would be used
            // to finish the task.
            if (UIMainCompent.Instance.CheackSynthesisTaskWillFinish(taskNeed, out finish.lattices))
            {
                if (taskType == SynthesisTaskType.建筑)
                {
                    // For building tasks, the label first checks the user's level against the
                    // building's unlockUserLevel, then checks silver.
                    if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel < SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == unlockBuildingId).unlockUserLevel)
                    {
                        btnText.text = "等级不足";
                    }
                    else if (LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, needSilver.ToString()) == needSilver.ToString())
                    {
                        // This branch is taken when CompareStringLarge returns the needSilver
                        // string. Silver amounts are compared as strings through
                        // LargeNumberHelper.
                        btnText.text = "银币不足";
                    }
                    else
                    {
                        btnText.text = "提交任务";
                    }
                }
                else
                {
                    btnText.text = "提交任务";
                }
                // Removing the old listeners first keeps every click to a single handler, even
                // though the panel is reused across Show calls.
                this.unlockBtn.onClick.RemoveAllListeners();
                this.unlockBtn.onClick.AddListener(() =>
                {
                    OnTaskFinishBtnClick(finish);
                });
                // When the needs are met, the submit request is also sent right away, without
                // waiting for a click. The label text does not change this.
                OnTaskFinishBtnClick(finish);
            }
            else
            {
                btnText.text = "前往合成";
                this.unlockBtn.onClick.RemoveAllListeners();
                // A building task opened from the world view routes through UIHandoff to the
                // synthesis screen. Other cases open that screen at once and close the popup on
                // click.
                if (taskType == SynthesisTaskType.建筑 && UIMainCompent.Instance.isInWorld)
                {
                    this.unlockBtn.onClick.AddListener(() =>
                    {
                        UIBuildingUnlockFactory.Hide();
                        UIHandoff.Show(() => UISynthesisFactory.Show(), null);
                        UIMainCompent.Instance.CurUserInSet(CurUserIn.合成);
                    });
                }
                else
                {
                    this.unlockBtn.onClick.AddListener(UIBuildingUnlockFactory.Hide);
                    UISynthesisFactory.Show();
                }
            }
        }

        private void OnTaskFinishBtnClick(SynthesisTaskFinish finish)
        {
            // The star count is read before the request, because a successful reply replaces the
            // cached task list.
            var baseTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == this.taskId);
            int addStar = baseTask.taskStars;
           
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_SynthesisTaskResult, finish, (message) =>
            {
                // A code of 400 carries a message string that is shown in a prompt. Other codes
                // besides 200 are ignored.
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    UIBuildingUnlockFactory.Hide();

                    var data = message.Get<SynthesisTaskFinishResult>();
                    // The server's lists replace the cached ones outright rather than being
                    // merged.
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = data.userSyntheses;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks = data.synthesisTasks;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks = data.userBuilderUnlocks;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCurUnlockBuilder = data.userCurUnlockBuilder;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars = data.curStart;
                    // Silver is subtracted only when the reply reports a positive cost. The
                    // arithmetic is done on strings to keep large balances.
                    if (data.needSilver > 0)
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntSub(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, data.needSilver.ToString());
                    }

                    // The reward animations and the UI refresh wait until the finish animation
                    // reports that it has ended.
                    FinishAnim(finish, addStar, () =>
                    {
                        if (ReceiveAction != null)
                        {
                            ReceiveAction.Invoke();
                            ReceiveAction = null;
                        }
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                        OnFinishClickAction?.Invoke();
                    });
                }
            });
        }

        private void FinishAnim(SynthesisTaskFinish finish, int starCount, Action AnimEndAction = null)
        {
            // Only villager and wish tasks fly the used grid items to the task card. Building
            // tasks run the end action straight away.
            if (taskType == SynthesisTaskType.村民 || taskType == SynthesisTaskType.许愿)
            {
                // In the world view the synthesis grid is not used, so the animation is skipped.
                if (UIMainCompent.Instance.isInWorld)
                {
                    AnimEndAction?.Invoke();
                    return;
                }
                var com = UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>();
                // Each used cell is hidden and its icon flies to the matching task card. With no
                // lattices, the end action never runs.
                foreach (var item in finish.lattices)
                {
                    com.selfItem[item].HideSelf();
                    UIStatusbarCompent.Instance.ReceiveSynthseis(com.selfItem[item].transform.position, com.selfItem[item].icon.sprite, 1, com.thisSynthesisTaskItem.Find(t => t.taskId == this.taskId).transform, () => { 
                        // Only the first flight to finish awards the stars and runs the end
                        // action. Nulling the action makes the later flights do nothing.
                        if (AnimEndAction != null)
                        {
                            UIStatusbarCompent.Instance.ReceiveCcurrency(com.thisSynthesisTaskItem.Find(t => t.taskId == this.taskId).transform.position, ConsumptionType.星星, starCount);
                            AnimEndAction?.Invoke();
                            AnimEndAction = null;
                        }
                    }, 0.5f, false);
                }
            }
            else
            {
                AnimEndAction?.Invoke();
            }
        }

        private void ReceiveAnim(UIBuildingUnlockRewardItemComponent Reward, int count, string silverCount = "0")
        {
            var BaseSynthesis = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == Reward.lId);
            // The animation depends on the reward's curType. Any other type plays nothing.
            switch (Reward.curType)
            {
                case RewardType.物品:
                    // The item icon flies from the task card to the shelves, and the shelf
                    // contents are refreshed when it lands.
                    UIStatusbarCompent.Instance.ReceiveSynthseis(UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().thisSynthesisTaskItem.Find(t => t.taskId == this.taskId).transform.position, Reward.icon.sprite, count, UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().shelves, () => UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().GetShelvesItem(), 1f, true);
                    break;
                case RewardType.繁荣度:
                    UIStatusbarCompent.Instance.ReceiveCcurrency(UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().thisSynthesisTaskItem.Find(t => t.taskId == this.taskId).transform.position, ConsumptionType.繁荣度, count, () =>
                    {
                        // Each landing adds 1 to userExperience before the level and experience
                        // display is refreshed.
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.userExperience += 1;
                        UIStatusbarCompent.Instance.UpdateUserLevelAndExp();
                    });
                    break;
                case RewardType.银币:
                    // A single coin flies no matter the amount. The full silverCount string is
                    // added to the balance when it lands.
                    UIStatusbarCompent.Instance.ReceiveCcurrency(UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().thisSynthesisTaskItem.Find(t => t.taskId == this.taskId).transform.position, ConsumptionType.银币, 1, () =>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, silverCount);
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    });
                    break;
                default:
                    break;
            }
        }


        private void TickGuide(int step = 0)
        {
            var hasTask = SingleInstance<Cache>.Instance.userInfoCache.IsOkTask(out int taskId);
            // The guide shows only for a valid task id whose config type is 新手指引, when IsOkTask
            // returns false and step is 0.
            if (taskId != -1 && SingleInstance<Cache>.Instance.baseData.ListTaskRewardConfig.Find(t => t.lId == taskId).eType == TaskType.新手指引 && !hasTask && step == 0)
            {
                // The guide points at the unlock button, and its action invokes that button's
                // current click handlers.
                UIGuide.Show(taskId, this.unlockBtn.transform, false, "点击解锁吧", this.unlockBtn.onClick.Invoke, GuideRoleTansform.bottom, GuideRoleType.role).Coroutine();
            }
        }
    }
}
