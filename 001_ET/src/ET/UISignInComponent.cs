/*
 * Shows a seven-day sign-in panel and claims a day's rewards through the server. The Awake system
 * maps the first seven children of view/signInParent to day keys 1 to 7 in several dictionaries.
 * It then wires the close controls and one claim handler per day. UISignInFactory.Show creates the
 * "UISignIn" UI on first use and calls Show, which rebuilds every day's reward tiles from the
 * active-task table and paints received, current and pending days from the cached user info. A day
 * tap calls SigInRequest, which sends the finish command, copies the server's result into the
 * cached user info, plays reward effects and runs the same rebuild.
 */
using DG.Tweening;
using DragonBones;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ET
{
    /// <summary>
    /// 任务列表
    /// </summary>
    public class UISignInComponent : Entity
    {
        public Transform transform;

        /// <summary>
        /// Added by Awake; Show and Close clear its interactable flag, so taps are ignored while
        /// the open or close animation runs.
        /// </summary>
        public CanvasGroup cg;//画布组


        public Transform signInParent;
        /// <summary>
        /// Per-day lookups keyed 1 to 7, filled from signInParent's children 0 to 6 in Awake, so
        /// day 1 is child 0.
        /// </summary>
        public Dictionary<int, Image> taskBg;
        public Dictionary<int, Transform> rewardParent;
        public Dictionary<int, Transform> signInItem;

        public Dictionary<int, UnityArmatureComponent> finishAnim;
        public Dictionary<int, Transform> finish;

        /// <summary>
        /// Marker moved onto the current day's item; day 7 uses signInTip_Day_7 instead. Both are
        /// hidden at start and when a claim finishes.
        /// </summary>
        public Transform signInTip;
        public Transform signInTip_Day_7;

        public Button closeBtn;

        /// <summary>
        /// Created in the Awake system before any Show or Close can run.
        /// </summary>
        public UISCTransformAnimCompent animCom;

        /// <summary>
        /// Called from the Awake system after FindComponent, since closeBtn must already be set.
        /// </summary>
        public void RegComponentEvent()
        {
            closeBtn.onClick.AddListener(UISignInFactory.Hide);
        }

        /// <summary>
        /// Animates the first child with the leftInOut type over 0.2; the panel becomes
        /// non-interactive and inactive only in the completion callback, so it does not vanish at
        /// once.
        /// </summary>
        public void Close()
        {
                     //关闭动画
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = false;
                transform.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.leftInOut, 0.2f);
        }

        public void Show()
        {
            // SetAsLastSibling moves the panel to the end of its parent's children, which in a
            // Unity UI canvas draws it above its siblings.
            transform.gameObject.SetActive(true);
            cg.alpha = 0;
            cg.interactable = false;
            transform.SetAsLastSibling();

            //设置动画
            UpdateInfo();
            // UpdateInfo is async void and is not awaited, so the panel becomes visible and starts
            // animating while reward tiles are still being added. Taps stay blocked until the open
            // animation calls back.
            cg.alpha = 1;
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = true;
            }, UISCTransformAnimCompent.AnimType.leftInOut, 0.2f);
        }

        /// <summary>
        /// Runs from Show and after every successful claim; each reward tile is created with an
        /// await, so tiles appear one after another.
        /// </summary>
        async void UpdateInfo()
        {
            //更新信息
            for (int i = 1; i <= 7; i++)
            {
                // Looks up the active task whose lId equals the day number, so the table must hold
                // lIds 1 to 7.
                ClientProtocol.BaseActiveTasks signInTask = Cache.Instance.baseData.ListBaseActiveTasks.Find(t => t.lId == i);
                // Removes tiles from an earlier run, so repeated Show calls or claims do not stack
                // rewards.
                rewardParent[i].RemoveChildren();
                //显示奖励
                if (signInTask.propReward.Count > 0)
                {
                    //刷新道具奖励
                    foreach (ClientProtocol.BaseSynthesisTaskReward propReward in signInTask.propReward)
                    {
                        // Tiles are set up as rewards with names hidden; SetParent with
                        // worldPositionStays false lets each tile take the parent's layout.
                        UIBuildingUnlockRewardItemComponent rewardItem = await CreateBuildingUnlockRewardItemUI.Create();
                        rewardItem.SetDate(propReward.rewardId, propReward.rewardNumber, -1, true, false);
                        rewardItem.transform.SetParent(rewardParent[i], false);
                    }
                }
                if (signInTask.currencyReward.Count > 0)
                {
                    //刷新货币奖励
                    foreach (ClientProtocol.CurrencyTypeAndCount currencyReward in signInTask.currencyReward)
                    {
                        UIBuildingUnlockRewardItemComponent rewardItem = await CreateBuildingUnlockRewardItemUI.Create();
                        // Maps the server's currency type to a tile setup; 银币 uses the string
                        // silverCount rather than nCount. A type without a case here is still
                        // added, but gets no Set call and keeps the prefab's default look.
                        switch (currencyReward.type)
                        {
                            case ClientProtocol.ConsumptionType.钻石:
                                rewardItem.SetOtherCurrencyDate(RewardType.钻石, currencyReward.nCount, true, false);
                                break;
                            case ClientProtocol.ConsumptionType.体力:
                                rewardItem.SetOtherCurrencyDate(RewardType.体力, currencyReward.nCount, true, false);
                                break;
                            case ClientProtocol.ConsumptionType.金币:
                                rewardItem.SetOtherCurrencyDate(RewardType.金币, currencyReward.nCount, true, false);
                                break;
                            case ClientProtocol.ConsumptionType.繁荣度:
                                rewardItem.SetExpTypeDate(currencyReward.nCount, -1, true, false);
                                break;
                            case ClientProtocol.ConsumptionType.银币:
                                rewardItem.SetSilverDate(currencyReward.silverCount, true, false);
                                break;
                        }
                        rewardItem.transform.SetParent(rewardParent[i], false);
                    }
                }

                // Received days get the finish animation and the highlight background, which the
                // current day also uses; day 7 takes its sprite from a different atlas than days 1
                // to 6.
                if (Cache.Instance.userInfoCache.userInfo.activeTasksSingnIn.receiveTasks.Contains(signInTask.lId))
                {
                    finish[i].gameObject.SetActive(true);
                    finishAnim[i].anim.Play("newAnimation", 1);
                    if (i != 7)
                    {
                        taskBg[i].sprite = AtlasCache.Instance.Get(AtlasType.BuildingAbout_tex).GetSprite("SDshengji_tb_023");
                    }
                    else
                    {
                        taskBg[i].sprite = AtlasCache.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("QRDL_tb_008");
                    }
                }
                else
                {
                    finish[i].gameObject.SetActive(false);
                    // The current day is the one whose number equals curTaskId; only that day gets
                    // a tip marker, placed at its item's position.
                    if (Cache.Instance.userInfoCache.userInfo.activeTasksSingnIn.curTaskId == i)
                    {
                        if (i != 7)
                        {
                            taskBg[i].sprite = AtlasCache.Instance.Get(AtlasType.BuildingAbout_tex).GetSprite("SDshengji_tb_023");
                        }
                        else
                        {
                            taskBg[i].sprite = AtlasCache.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("QRDL_tb_008");
                        }

                        if (i == 7)
                        {
                            signInTip_Day_7.transform.position = signInItem[i].transform.position;
                            signInTip_Day_7.gameObject.SetActive(true);
                        }
                        else
                        {
                            signInTip.transform.position = signInItem[i].transform.position;
                            signInTip.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // Days neither received nor current get the pending backgrounds, again
                        // with a separate sprite for day 7.
                        if (i != 7)
                        {
                            taskBg[i].sprite = AtlasCache.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("QRDL_tb_012");
                        }
                        else
                        {
                            taskBg[i].sprite = AtlasCache.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("QRDL_tb_013");
                        }

                    }

                }
            }
        }

        //签到
        public void SigInRequest(long taskId)
        {
            // taskId is the day key 1 to 7 passed by a day button; it is cast to int to index the
            // per-day dictionaries.
            Debug.Log("签到id===" + taskId.ToString());
            ClientProtocol.BaseActiveTasks signInTask = Cache.Instance.baseData.ListBaseActiveTasks.Find(t => t.lId == taskId);
            //接收任务
            Handler.Instance.GameRequest(Protocol.GameCmd.Cmd_ActiveTasksFinish, taskId, message => {

                // Only codes 400 and 200 are handled; for 400 the message body is shown as a
                // string for 1.5 seconds, and any other code does nothing.
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                else if (message.code == 200)
                {
                    ClientProtocol.ActiveTasksUpDateInfoResult data = message.Get<ClientProtocol.ActiveTasksUpDateInfoResult>();

                    // Writes each returned field onto the cached user info object itself, so other
                    // readers of userInfo see the new values.
                    ClientProtocol.UserInfo temp = Cache.Instance.userInfoCache.userInfo;
                    temp.activeTasksSingnIn = data.userSingnIn;
                    temp.activeTasksOnlineTime = data.userOnlineTime;
                    temp.activeTaskReceiveCurrency = data.userReceiveCurrency;
                    temp.activeTaskWatchVideo = data.userWatchVideo;
                    temp.listShelvesItem = data.userListShelvesItem;
                    temp.Stamina = data.userStamina;
                    temp.nSeashellCurrency = data.userSeashell;
                    //银币单独处理，因为是大数，后端返回的是增加的截取后字符串，前端处理
                    temp.nSilverCurrency = LargeNumberHelper.StringIntAdd(temp.nSilverCurrency, data.addSilver);

                    // Only when the server reports the task as finished are the tips hidden and
                    // reward effects played; otherwise only the status bar refreshes. Both paths
                    // then rebuild the panel.
                    if (data.isFinish)
                    {
                        signInTip.gameObject.SetActive(false);
                        signInTip_Day_7.gameObject.SetActive(false);

                        finish[(int)taskId].gameObject.SetActive(true);
                        finishAnim[(int)taskId].anim.Play("newAnimation", 1);
                        if (signInTask.propReward.Count > 0)
                        {
                            //刷新道具奖励
                            foreach (ClientProtocol.BaseSynthesisTaskReward propReward in signInTask.propReward)
                            {
                                // Each item reward opens a reward popup with the synthesis entry's
                                // icon, name and detail and the reward count.
                                ClientProtocol.BaseSynthesis baseSynthesis = Cache.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == propReward.rewardId);//获取对应的物品
                                Sprite icon = AtlasCache.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(baseSynthesis.szIcon);
                                UIMessageAnimBox.Show(MessageType.获得奖励, icon, baseSynthesis.szName, baseSynthesis.szDetail, null, propReward.rewardNumber, null);
                            }
                        }
                        if (signInTask.currencyReward.Count > 0)
                        {
                            //刷新货币奖励
                            foreach (ClientProtocol.CurrencyTypeAndCount currencyReward in signInTask.currencyReward)
                            {
                                if (currencyReward.type == ClientProtocol.ConsumptionType.银币)//银币金额默认10
                                {
                                    // Currency rewards fly from the claimed day's item position;
                                    // each animation's callback refreshes the status bar, so it
                                    // refreshes once per currency reward.
                                    UIStatusbarCompent.Instance.ReceiveCcurrency(signInItem[(int)taskId].transform.position, currencyReward.type, 10, () =>
                                    {
                                        UIStatusbarCompent.Instance.UpdateUserInfoUI();

                                    }, false, 1f, ReceiveAnimType.右下散开);
                                }
                                else
                                {
                                    UIStatusbarCompent.Instance.ReceiveCcurrency(signInItem[(int)taskId].transform.position, currencyReward.type, currencyReward.nCount, () =>
                                    {
                                        UIStatusbarCompent.Instance.UpdateUserInfoUI();

                                    }, false, 1f, ReceiveAnimType.右下散开);
                                }
                            }
                        }
                        PromotBox.Show("领取成功", 1.5f);

                    }
                    else
                    {
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    }

                    // Rebuilds the tiles and backgrounds from the updated cache, then calls
                    // SignInRedPointSet with true on the main UI.
                    UpdateInfo();
                    UIMainCompent.Instance.SignInRedPointSet(true);


                }
            });
        }

    }


    [UIEvent("UISignIn")]
    public class UISignInTaskEvent : AUIEvent
    {
        //UI创建
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            // Reuses an existing "UISignIn" UI if the UI component already holds one, so repeated
            // OnCreate calls return the same UI.
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISignIn");

            if (ui == null)
            {
                ui = this.CreateUI<UISignInComponent>("UISignIn");
            }
            await ETTask.CompletedTask;
            return ui;
        }

        //UI释放
        public override void OnRemove(UIComponent uiComponent)
        {
            // Unloads the "UISignIn" bundle when the UI is removed.
            ResCache.Instance.UnBundle("UISignIn");
        }
    }

    public class UISignInFactory
    {
        ///<summary>
        ///显示
        ///</summary>
        public static async void Show()
        {
            // Show is async void, so callers cannot wait for the panel; the UI is created on the
            // first call and reused afterwards.
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISignIn");

            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UISignIn", true);
            }

            UISignInComponent component = ui.GetComponent<UISignInComponent>();
            component.Show();
        }

        ///<summary>
        ///隐藏
        ///</summary>
        public static void Hide()
        {
            // Does nothing if the panel was never created; otherwise runs the animated Close.
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISignIn");

            if (ui == null)
            {
                return;
            }

            UISignInComponent component = ui.GetComponent<UISignInComponent>();
            component.Close();
        }
    }


    public class UISignInComponentAwakeSystem : AwakeSystem<UISignInComponent>
    {
        private UISignInComponent self;
        public override void Awake(UISignInComponent self)
        {
            // FindComponent must run first, since the event wiring and InitState read the fields
            // it fills.
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;

            // Adds a new CanvasGroup to the root rather than looking up an existing one.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();

            self.signInParent = self.transform.Find("view/signInParent");
            self.signInItem = new Dictionary<int, Transform>();
            self.taskBg = new Dictionary<int, Image>();
            self.rewardParent = new Dictionary<int, Transform>();
            self.finish = new Dictionary<int, Transform>();
            self.finishAnim = new Dictionary<int, UnityArmatureComponent>();

            // Expects at least seven children under signInParent, each with bg, rewardParent and
            // finishAnim/Armature children.
            for (int i = 1; i <= 7; i++)
            {
                self.signInItem.Add(i, self.signInParent.GetChild(i - 1));
                self.taskBg.Add(i, self.signInItem[i].transform.Find("bg").GetComponent<Image>());
                self.rewardParent.Add(i, self.signInItem[i].transform.Find("rewardParent"));
                self.finish.Add(i, self.signInItem[i].transform.Find("finishAnim"));
                self.finishAnim.Add(i, self.finish[i].transform.Find("Armature").GetComponent<UnityArmatureComponent>());

            }


            self.signInTip = self.transform.Find("view/SignInTip/signInTip");
            self.signInTip_Day_7 = self.transform.Find("view/SignInTip/signInTip_Day_7");

            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();


        }

        /// <summary>
        /// The animation helper is created here, before the component's own RegComponentEvent and
        /// before any Show or Close can use it.
        /// </summary>
        void RegComponentEvent()
        {
            //初始化动画
            self.animCom = new UISCTransformAnimCompent();


            //注册组件
            self.RegComponentEvent();

            ///绑定事件
            self.transform.GetChildAllToTouchFunc(() =>
            {
                AudioClip clip = Game.Scene.GetBundle<AudioClip>("button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            });

            // The panel root also carries a Button, so tapping it hides the panel, just as
            // closeBtn does.
            self.transform.GetComponent<Button>().onClick.AddListener(UISignInFactory.Hide);

            foreach (var item in self.signInItem)
            {
                // In C#, foreach declares a fresh variable for each iteration, so each button's
                // lambda sends its own day key.
                item.Value.GetComponent<Button>().onClick.AddListener(() =>
                {
                    self.SigInRequest(item.Key);
                });
            }
        }

        /// <summary>
        /// 初始化状态
        /// </summary>
        void InitState()
        {
            // Both tips start hidden; UpdateInfo shows one only for the current day.
            self.signInTip.gameObject.SetActive(false);
            self.signInTip_Day_7.gameObject.SetActive(false);
        }

    }
}
