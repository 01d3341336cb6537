/*
 * Runs the main game HUD as an ET entity. Awake looks up child nodes by fixed paths and wires
 * their listeners, then Show resets state, starts the scripted guides and recomputes every red-dot
 * badge. Update runs each frame: it drives the hasten energy meter, which drains in milliseconds
 * while hasten is on and otherwise refills from the persisted worldHastenSaveTime, and it also
 * ages the caravanserai timer and rechecks the active-task badge every 60 seconds. Server work
 * goes through Handler.GameRequest, where a 400 reply shows the server text in PromotBox and a 200
 * reply applies the result. Other HUD parts reach this object through the static Instance and its
 * public fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using ClientProtocol;
using DragonBones;
using Protocol;
using Button = UnityEngine.UI.Button;
using Sequence = DG.Tweening.Sequence;
using Image = UnityEngine.UI.Image;
using Transform = UnityEngine.Transform;

namespace ET
{
    public class UIMainCompent : Entity
    {
        /// <summary>
        /// Root of the UI node tree, taken from the parent UI entity in FindComponent. Every path
        /// lookup in this class is relative to it.
        /// </summary>
        public Transform transform;
        /// <summary>
        /// Shared access point used by lambdas here, such as the synthesis button handler and
        /// ClearnUI. It is not assigned in this class, so it must be set before those handlers run.
        /// </summary>
        public static UIMainCompent Instance;

        /// <summary>
        /// CanvasGroup added to the root in FindComponent. Show and Hide toggle its alpha and
        /// interactable instead of deactivating the GameObject, so Update keeps running while the
        /// HUD is hidden.
        /// </summary>
        private CanvasGroup cg;

        //开始任务面板
        private StartTaskUI startTaslUI;

        //合成
        public Button SynthesisBtn;
        //图鉴
        private Button goodsAtlasBtn;
        /// <summary>
        /// Badge child named "redPoint" under each button. The matching *RedPointSet method turns
        /// it on or off.
        /// </summary>
        private Transform goodsAtlasRedPoint;
        //活动任务
        private Button activeTaskBtn;
        private Transform activeTaskRedPoint;
        //成就任务
        public Button mainTaskBtn;
        private Transform mainTaskRedPoint;
        //签到
        private Button signInBtn;
        private Transform signInRedPoint;
        //排行榜
        private Button LeaderboardBtn;
        //建造统计
        private Button buildingBtn;
        private Transform buildingRedPoint;
        //EmailBtn
        private Button EmailBtn;
        private Transform emailRedPoint;
        //右侧按钮列表
        private RectTransform rightSideBtns;
        /// <summary>
        /// Toggle for the side menu. RightSideBtnListSet replaces its listener after every slide,
        /// so each click flips the menu's direction.
        /// </summary>
        private Button rightBtnsClose;
        //特殊对象提示
        private Button thiefTip;
        /// <summary>
        /// Shown and hidden by SpecialTipSet. A click pans the world camera to the tracked
        /// creature.
        /// </summary>
        private Button mammonTip;
        //珊瑚商队
        private Button caravanseraiTip;
        /// <summary>
        /// Fill bar for the caravanserai's remaining stay. Update sets its fill amount and color
        /// each frame while the tip is visible.
        /// </summary>
        public Image curCaravanseraiTime;
        //视图滑动条
        public Slider viewSlider;
        //银币获得物
        public Transform receiveGoParent;
        //VIP加速卡
        public Button HastenBtn;
        //评价
        public Button ratingBtn;
        /// <summary>
        /// Armature and silver effect on HastenBtn. HastenAnimSet keeps these visible only while
        /// isHasten is true.
        /// </summary>
        public Transform HastenAnim;
        public Transform SilverAnim;
        public Transform outlineHastenAnim;
        public UnityArmatureComponent outlineHastenAnimLeft;
        /// <summary>
        /// Energy bar. Its fill amount is hastenTime divided by MaxHastenTime, written in both
        /// branches of Update.
        /// </summary>
        public Image HastenTime;

        /// <summary>
        /// Confirmation shown when the hasten button is pressed during an active hasten. Its stop
        /// button ends hasten through HastenEndPanelShow.
        /// </summary>
        public Transform checkStopHastenPanel;
        public Button stopBtn;
        public Button cancelBtn;

        /// <summary>
        /// Result panel that lists the silver earned by the hasten run just ended and offers a
        /// normal or ad-doubled claim.
        /// </summary>
        public Transform hastenEndPanel;
        public Text hastenAddSilverValueText;
        public Button hastenReceiveBtn;
        public Button doubleHastenReceiveBtn;

        /// <summary>
        /// Shown when energy is too low to start hasten. It refills energy for diamonds or for a
        /// rewarded video.
        /// </summary>
        public Transform buyHastenTimePanel;
        public Button buyHastenTimeBtn;
        public Button watchVideoAddHastenTimeBtn;
        //珊瑚商队
        public Transform caravanseraiPanel;
        public Button receiveBtn;
        public Button closeBtn;
        public Button textCloseBtn;
        public Text tipValue;


        //特殊生物提示
        public bool isThiefIn = false;
        /// <summary>
        /// Presence flags and player ids for the two special creatures, written together by
        /// SpecialTipSet.
        /// </summary>
        public bool isMammonIn = false;
        public long thiefId;
        public long mammonId;

        private Player guidePlayer;

        private DragonBones.UnityArmatureComponent armature;
        /// <summary>
        /// Timestamp at which energy will be full again. hastenTime is derived from it while idle,
        /// and it is recomputed from hastenTime while hasten runs. SaveWorldHastenTime sends it to
        /// the server.
        /// </summary>
        public long worldHastenSaveTime;
        /// <summary>
        /// Remaining energy in milliseconds, because Update subtracts deltaTime times 1000 each
        /// frame. It is clamped to MaxHastenTime.
        /// </summary>
        public long hastenTime;
        /// <summary>
        /// Refill-to-drain ratio: RecoverHastenTime divided by MaxHastenTime with integer division,
        /// computed in InitState. Both energy formulas divide by it, so it must not be zero.
        /// </summary>
        private long recoverTimes;
        /// <summary>
        /// True while hasten is running. Set by OnHastenBtnClick, cleared by HastenEndPanelShow.
        /// </summary>
        private bool isHasten;
        /// <summary>
        /// Minutes of hasten accumulated in the current run (Update adds deltaTime/60).
        /// HastenEndPanelShow turns it into silver and resets it to 0.
        /// </summary>
        public float lastHastenTime = 0f;
        /// <summary>
        /// True while the player is on the island map, false on the synthesis screen. Set by
        /// CurUserInSet and read by ClearnUI, ReceiveCcurrency and the building guides.
        /// </summary>
        public bool isInWorld = true;
        /// <summary>
        /// Silver earned by the last hasten run, stored as a big-number string for
        /// LargeNumberHelper. ReceiveHastenSilver resets it to "0" after a successful claim.
        /// </summary>
        public string hastenAddSilverCount = "0";

        /// <summary>
        /// Shared helper that plays the center scale in and out open and close animations for every
        /// popup panel here.
        /// </summary>
        public UISCTransformAnimCompent animCom;

        /// <summary>
        /// Seconds since the last periodic active-task badge check. Update resets it after 60.
        /// </summary>
        private float upActiveTaskRedTime;
        /// <summary>
        /// Flags set to true inside guide callbacks just before the guided button is clicked, so
        /// the screen that opens can tell it was reached through a guide.
        /// </summary>
        public bool isBulletinBoardGuide;
        public bool DiaoXiangUnlcokGuide;
        public bool BaChangUnlockGuide;
        public bool MuWuUnlockGuide;
        public bool ChiTangUnlockGuide;
        public bool isShuiDaoJieShuo;

        /// <summary>
        /// Ratings built locally. MainGuide step 1000 adds a negative rating for building 2 here.
        /// </summary>
        public List<UserRating> userRatings = new List<UserRating>();

        //严选
        public float sellGainOfGoodReviews = 1f;

        /// <summary>
        /// The order is required. FindComponent fills the fields that RegComponentEvent subscribes
        /// to, and Show needs both the CanvasGroup and the listeners. The event subscription lets
        /// other code refresh the start-task panel through EventCenter.
        /// </summary>
        public void Awake()
        {
            FindComponent();
            RegComponentEvent();
            Show();

            SingleInstance<EventCenter>.Instance.AddListener("UpdateStartTaskProgress", Game_UpdateStartTaskProgress);
        }

        /// <summary>
        /// Energy model: idle refill takes recoverTimes times as long as the drain. For example,
        /// with MaxHastenTime 600000 and RecoverHastenTime 1800000, recoverTimes is 3, so 100000 ms
        /// of drained energy takes 300000 ms to come back.
        /// </summary>
        public void Update()
        {
            if (isHasten)
            {
                if (hastenTime > 0)
                {
                    // Drains real elapsed milliseconds. At 60 fps this is about 16 per frame,
                    // because the cast to long truncates.
                    hastenTime -= (long)(Time.deltaTime * 1000);
                    // Moves the full-again timestamp forward to match the drain. With recoverTimes
                    // 3, Max 600000 and hastenTime 500000, it becomes now + 300000, the exact
                    // inverse of the idle formula below.
                    worldHastenSaveTime = TimeFunc.GetTimeStamp() + recoverTimes * (SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime - hastenTime);
                    HastenTime.fillAmount = (float)hastenTime / (float)SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime;
                    // Below 100 ms the run counts as finished. The end panel clears isHasten, so
                    // this branch runs once per run.
                    if (hastenTime < 100)
                    {
                        HastenEndPanelShow();
                    }
                    else
                    {
                        // Adds elapsed time in minutes. For example, 90 seconds of hasten adds up
                        // to 1.5.
                        lastHastenTime += Time.deltaTime / 60;
                        HastenAnimSet();
                    }
                }
                else
                {
                    // Reached only when energy is already at or below zero while isHasten is still
                    // set. It puts the world speed back to normal.
                    if (UIWorldComponent.Instance.wordSpeed != 1)
                    {
                        UIWorldComponent.Instance.wordSpeed = 1;
                    }
                }
            }
            else
            {
                // Idle refill, recomputed each frame from the saved timestamp rather than
                // accumulated. This keeps it correct across pauses and app restarts.
                if (hastenTime < SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime)
                {
                    HastenAnimSet();
                    // Example: Max 600000, recoverTimes 3, saved timestamp 300000 ahead of now
                    // gives 600000 - 100000 = 500000 ms of energy.
                    hastenTime = SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime - (worldHastenSaveTime - TimeFunc.GetTimeStamp()) / recoverTimes;
                    // Once the saved timestamp is in the past, the formula exceeds Max. Both
                    // values are clamped so later drains start from a current timestamp.
                    if (hastenTime > SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime)
                    {
                        hastenTime = SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime;
                        worldHastenSaveTime = TimeFunc.GetTimeStamp();
                    }
                    HastenTime.fillAmount = (float)hastenTime / (float)SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime;
                }
            }

            // While the caravanserai tip is shown, it counts down to the stored residenceTime and
            // closes both tip and panel once that moment passes.
            if (caravanseraiTip.gameObject.activeSelf)
            {
                MysteriousCaravanserai curUser = SingleInstance<Cache>.Instance.userInfoCache.userInfo.mysteriousCaravanserai;
                if (curUser.residenceTime < TimeFunc.GetTimeStamp())
                {
                    CaravanseraiPanelHide();
                    CaravanseraiTipSet(false);
                }
                else
                {
                    // Fraction of the stay still left. For example, 240000 remaining of a 600000
                    // residence gives 0.4, which is at or below 0.5 and so turns the bar red.
                    float valueRate = (float)(curUser.residenceTime - TimeFunc.GetTimeStamp()) / SingleInstance<Cache>.Instance.baseData.Constant.MysteriousCaravanseraiResidenceTime;
                    curCaravanseraiTime.fillAmount = valueRate;
                    if (valueRate > 0.5f)
                    {
                        curCaravanseraiTime.color = new Color(122f / 255f, 207f / 255f, 243f / 255f);
                    }
                    else
                    {
                        curCaravanseraiTime.color = Color.red;
                    }
                }
            }
            // Every 60 seconds the active-task badge is rechecked without upData. A badge that is
            // already lit stays lit.
            upActiveTaskRedTime += Time.deltaTime;
            if (upActiveTaskRedTime > 60)
            {
                upActiveTaskRedTime = 0;
                ActiveTaskRedPointSet();
            }
        }

        /// <summary>
        /// Called from Show, so it also runs when the HUD is shown again. It resets tips and panels
        /// and rebuilds hasten energy from the cached server timestamp.
        /// </summary>
        private void InitState()
        {
            Game_UpdateStartTaskProgress();
            // Setting the value to 1 above the 0.73 maximum clamps it to 0.73. Because
            // RegComponentEvent ran first, a changed value also fires the listener that calls
            // UIWorldComponent.ChangeView.
            viewSlider.minValue = 0.4f;
            viewSlider.maxValue = 0.73f;
            viewSlider.value = 1;
            // The offline earnings popup is skipped when the cached amount string is exactly "0".
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.OfflineEarnings != "0")
            {
                UIOfflineEarningFactory.Show();
            }

            thiefTip.gameObject.SetActive(false);
            mammonTip.gameObject.SetActive(false);
            caravanseraiTip.gameObject.SetActive(false);
            // Integer division, so for example RecoverHastenTime 1000000 and MaxHastenTime 600000
            // give a ratio of 1, not 1.67.
            recoverTimes = SingleInstance<Cache>.Instance.baseData.Constant.RecoverHastenTime / SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime;
            worldHastenSaveTime = SingleInstance<Cache>.Instance.userInfoCache.userInfo.worldHastenSaveTime;
            // Same formula and clamp as the idle branch of Update, applied once so the bar is
            // right on the first frame.
            hastenTime = SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime - (worldHastenSaveTime - TimeFunc.GetTimeStamp()) / recoverTimes;
            if (hastenTime > SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime)
            {
                hastenTime = SingleInstance<Cache>.Instance.baseData.Constant.MaxHastenTime;
                worldHastenSaveTime = TimeFunc.GetTimeStamp();
            }
            // Starts in map mode, which also sets the status bar and schedules BulletinBoardTip.
            CurUserInSet(CurUserIn.地图);
            HastenAnimSet();

            checkStopHastenPanel.gameObject.SetActive(false);
            hastenEndPanel.gameObject.SetActive(false);
            buyHastenTimePanel.gameObject.SetActive(false);
            caravanseraiPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Each lookup depends on the prefab hierarchy. If a path is missing, Find returns null and
        /// the GetComponent call after it throws, so Awake stops.
        /// </summary>
        private void FindComponent()
        {
            transform = GetParent<UI>().GameObject.transform;
            // Adds a new CanvasGroup each time this runs. Show and Hide rely on it existing.
            cg = transform.gameObject.AddComponent<CanvasGroup>();
            // The start-task widget keeps its expanded view (rootNode) and collapsed tab
            // (closeNode) separately. OnStartTaskShowState slides them by local X.
            startTaslUI = new StartTaskUI()
            {
                selfNode = transform.Find("RightTopSide/StartTask").gameObject,
                rootNode = transform.Find("RightTopSide/StartTask/mask/view").gameObject,
                closeNode = transform.Find("RightTopSide/StartTask/mask/closeView").gameObject,
                taskName = transform.Find("RightTopSide/StartTask/mask/view/taskName").GetComponent<Text>(),
                taskNum = transform.Find("RightTopSide/StartTask/mask/view/value").GetComponent<Text>(),
                hideBtn = transform.Find("RightTopSide/StartTask/Button").GetComponent<Button>(),
                hd = transform.Find("RightTopSide/StartTask/Button/hd").GetComponent<Image>()
            };
            SynthesisBtn = transform.Find("ButtonsList/bottomBtnList/SynthesisBtn").GetComponent<Button>();
            goodsAtlasBtn = transform.Find("ButtonsList/rightSideBtns/goodsAtlasBtn").GetComponent<Button>();
            goodsAtlasRedPoint = goodsAtlasBtn.transform.Find("redPoint");
            activeTaskBtn = transform.Find("ButtonsList/rightSideBtns/activeTaskBtn").GetComponent<Button>();
            activeTaskRedPoint = activeTaskBtn.transform.Find("redPoint");
            mainTaskBtn = transform.Find("ButtonsList/bottomBtnList/mainTaskBtn").GetComponent<Button>();
            mainTaskRedPoint = mainTaskBtn.transform.Find("redPoint");
            signInBtn = transform.Find("ButtonsList/rightSideBtns/signInBtn").GetComponent<Button>();
            signInRedPoint = signInBtn.transform.Find("redPoint");
            LeaderboardBtn = transform.Find("ButtonsList/rightSideBtns/leaderboardBtn").GetComponent<Button>();
            buildingBtn = transform.Find("ButtonsList/bottomBtnList/buidlingBtn").GetComponent<Button>();
            buildingRedPoint = buildingBtn.transform.Find("redPoint");
            thiefTip = transform.Find("ButtonsList/specialTip/thiefTip").GetComponent<Button>();
            mammonTip = transform.Find("ButtonsList/specialTip/mammonTip").GetComponent<Button>();
            caravanseraiTip = transform.Find("ButtonsList/specialTip/caravanseraiTip").GetComponent<Button>();
            curCaravanseraiTime = caravanseraiTip.transform.Find("allTime/curTime").GetComponent<Image>();
            viewSlider = transform.Find("viewControl/viewSlider").GetComponent<Slider>();
            receiveGoParent = transform.Find("ReceiveGoParent");
            EmailBtn = transform.Find("ButtonsList/rightSideBtns/emailBtn").GetComponent<Button>();
            emailRedPoint = EmailBtn.transform.Find("redPoint");
            rightSideBtns = transform.Find("ButtonsList/rightSideBtns").GetComponent<RectTransform>();
            rightBtnsClose = transform.Find("ButtonsList/rightSideBtns/rightBtnsClose").GetComponent<Button>();

            HastenBtn = transform.Find("ButtonsList/bottomBtnList/HastenBtn").GetComponent<Button>();
            HastenAnim = HastenBtn.transform.Find("Armature");
            outlineHastenAnim = transform.Find("outlineHastenAnim");
            SilverAnim = HastenBtn.transform.Find("SilverAnim");
            HastenTime = HastenBtn.transform.Find("Time/value").GetComponent<Image>();
            ratingBtn = transform.Find("ButtonsList/bottomBtnList/ratingBtn").GetComponent<Button>();
            outlineHastenAnimLeft = outlineHastenAnim.Find("left/Armature").GetComponent<UnityArmatureComponent>();

            //checkStopHastenPanel
            checkStopHastenPanel = transform.Find("checkStopHasten");
            stopBtn = checkStopHastenPanel.Find("bg/stopBtn").GetComponent<Button>();
            cancelBtn = checkStopHastenPanel.Find("bg/cancelBtn").GetComponent<Button>();
            //hastenEndPanel
            hastenEndPanel = transform.Find("hastenEnd");
            hastenAddSilverValueText = hastenEndPanel.Find("bg/hastenEndAdd/value").GetComponent<Text>();
            hastenReceiveBtn = hastenEndPanel.Find("bg/receiveBtn").GetComponent<Button>();
            doubleHastenReceiveBtn = hastenEndPanel.Find("bg/doubleReceiveBtn").GetComponent<Button>();
            //buyHastenTimePanel
            buyHastenTimePanel = transform.Find("buyHastenTime");
            buyHastenTimeBtn = buyHastenTimePanel.Find("bg/buyBtn").GetComponent<Button>();
            watchVideoAddHastenTimeBtn = buyHastenTimePanel.Find("bg/watchVideoBtn").GetComponent<Button>();
            //珊瑚商队
            caravanseraiPanel = transform.Find("caravanseraiPanel");
            receiveBtn= caravanseraiPanel.Find("bg/receiveBtn").GetComponent<Button>();
            closeBtn = caravanseraiPanel.Find("bg/closeBtn").GetComponent<Button>();
            textCloseBtn = caravanseraiPanel.Find("bg/textClose").GetComponent<Button>();
            tipValue = caravanseraiPanel.Find("bg/tip/value").GetComponent<Text>();


            // Created here rather than found, so each UIMainCompent has its own animation helper
            // for its popups.
            animCom = new UISCTransformAnimCompent();
        }

        /// <summary>
        /// Needs FindComponent to have run. The first call attaches a button sound callback to the
        /// children of the root through Game.GetChildAllToTouchFunc.
        /// </summary>
        private void RegComponentEvent()
        {
            Game.GetChildAllToTouchFunc(transform, () =>
            {
                AudioClip bundle = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(bundle, 1f, 1f);
            });
            EmailBtn.onClick.AddListener(OnEmailBtnClick);
            startTaslUI.rootNode.GetComponent<Button>().onClick.AddListener(OnStartTaskClick);
            startTaslUI.hideBtn.onClick.AddListener(OnStartTaskShowState);
            startTaslUI.rootNode.transform.Find("close").GetComponent<Button>().onClick.AddListener(OnStartTaskShowState);
            startTaslUI.closeNode.transform.Find("open").GetComponent<Button>().onClick.AddListener(OnStartTaskShowState);
            signInBtn.onClick.AddListener(OnSignInClick);
            SynthesisBtn.onClick.AddListener(() =>
            {
                // Shows a transition before opening the synthesis screen and switches the status
                // bar to synthesis mode through the static Instance.
                UIHandoff.Show(() =>
                {
                    UISynthesisFactory.Show();
                });
                Instance.CurUserInSet(CurUserIn.合成);
            });
            goodsAtlasBtn.onClick.AddListener(() =>
            {
                UICollectionFactory.Show();
            });
            activeTaskBtn.onClick.AddListener(() =>
            {
                UIActiveTaskFactory.Show();
            });
            mainTaskBtn.onClick.AddListener(() =>
            {
                UIMainTaskFactory.Show();
            });
            LeaderboardBtn.onClick.AddListener(() =>
            {
                UILeaderboardFactory.Show();
            });
            buildingBtn.onClick.AddListener(() =>
            {
                UIBuildingStatsFactory.Show();
            });
            ratingBtn.onClick.AddListener(() =>
            {
                UIRatingFactory.Show();
            });
            viewSlider.onValueChanged.AddListener((value) =>
            {
                UIWorldComponent.Instance.ChangeView(value);
            });
            HastenBtn.onClick.AddListener(OnHastenBtnClick);
            // Clicking the panel background, or cancel, closes the stop confirmation without
            // changing isHasten.
            checkStopHastenPanel.GetComponent<Button>().onClick.AddListener(CheckStopHastenPanelHide);
            stopBtn.onClick.AddListener(OnHastenStopBtnClick);
            cancelBtn.onClick.AddListener(CheckStopHastenPanelHide);
            //buyHastenTimePanel
            buyHastenTimePanel.GetComponent<Button>().onClick.AddListener(BuyHastenTimePanelHide);
            buyHastenTimeBtn.onClick.AddListener(() => { OnBuyHastenClick(false); });
            watchVideoAddHastenTimeBtn.onClick.AddListener(() => { OnBuyHastenClick(true); });
            //rightSideBtns
            rightSideBtns.anchoredPosition3D = new Vector3(0, -200, 0);
            rightBtnsClose.onClick.AddListener(() =>
            {
                RightSideBtnListSet(false);
            });
            //珊瑚商队
            caravanseraiTip.onClick.AddListener(CaravanseraiPanelShow);
            // Tapping the caravanserai backdrop or either close control plays the close animation.
            // CaravanseraiPanelHide ignores the tap when the panel is already hidden.
            caravanseraiPanel.GetComponent<Button>().onClick.AddListener(CaravanseraiPanelHide);
            receiveBtn.onClick.AddListener(CaravanseraiReceive);
            closeBtn.onClick.AddListener(CaravanseraiPanelHide);
            textCloseBtn.onClick.AddListener(CaravanseraiPanelHide);
        }

        /// <summary>
        /// isThief picks the thief or the mammon slot. isCreate shows or hides its tip button. The
        /// click listener is cleared first, so a re-created creature gets a single handler bound to
        /// the new SpecialId.
        /// </summary>
        public void SpecialTipSet(long SpecialId, bool isCreate = true, bool isThief = true)
        {
            if (isThief)
            {
                thiefTip.onClick.RemoveAllListeners();
                thiefTip.gameObject.SetActive(isCreate);
                isThiefIn = isCreate;
                thiefId = SpecialId;
                if (isCreate)
                {
                    thiefTip.onClick.AddListener(() =>
                    {
                        // SpecialId is captured by the lambda. The player is looked up at click
                        // time, and the camera pans to its local position.
                        UIWorldComponent.Instance.CameraViewMove(PlayerComponent.Instance.Get(SpecialId).GameObject.transform.localPosition);
                    });
                }
            }
            else
            {
                mammonTip.onClick.RemoveAllListeners();
                mammonTip.gameObject.SetActive(isCreate);
                isMammonIn = isCreate;
                mammonId = SpecialId;
                if (isCreate)
                {
                    mammonTip.onClick.AddListener(() =>
                    {
                        UIWorldComponent.Instance.CameraViewMove(PlayerComponent.Instance.Get(SpecialId).GameObject.transform.localPosition);
                    });
                }
            }
        }
        //珊瑚商队到达界面显示
        public void CaravanseraiTipSet(bool isArrive)
        {
            // Only toggles visibility. Update then drives the countdown while the tip is active
            // and hides it itself when residenceTime passes.
            caravanseraiTip.gameObject.SetActive(isArrive);
        }
        //珊瑚商队面板显示
        public void CaravanseraiPanelShow()
        {
            // A receiveTime later than createTime means this caravanserai's visitors were already
            // claimed, so only a message is shown.
            MysteriousCaravanserai curCaravanserai = SingleInstance<Cache>.Instance.userInfoCache.userInfo.mysteriousCaravanserai;
            if (curCaravanserai.createTime < curCaravanserai.receiveTime)
            {
                PromotBox.Show("已接取商队的游客");
                return;
            }
            // The visitor count in the tip text comes from the base config constant, not from the
            // user data.
            tipValue.text = "增加" + SingleInstance<Cache>.Instance.baseData.Constant.MysteriousCaravanseraiVisitorCount + "名顾客";
            caravanseraiPanel.gameObject.SetActive(true);
            animCom.ShowAnimation(caravanseraiPanel,null, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        private void CaravanseraiPanelHide()
        {
            // Guard so that calls from Update or CaravanseraiReceive do not replay the close
            // animation on a panel that is already hidden.
            if (!caravanseraiPanel.gameObject.activeSelf)
            {
                return;
            }
            animCom.CloseAnimation(caravanseraiPanel, () =>
            {
                caravanseraiPanel.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }
        //接收珊瑚商队
        private void CaravanseraiReceive()
        {
            // The server request is sent only after the rewarded ad calls back. On 200, the cached
            // caravanserai and visitor lists are replaced and the world refreshes visitors before
            // the panel and tip close.
            MelravanGameHelper.ShowRewardAd(() =>
            {
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_MysteriousCaravanserai, null, (message) =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                        return;
                    }
                    if (message.code == 200)
                    {
                        CaravanseraiResult result = message.Get<CaravanseraiResult>();
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.mysteriousCaravanserai = result.userCaravanserai;
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors = result.userCaravanseraiVisitors;
                        PromotBox.Show("商队游客即将到达");
                        UIWorldComponent.Instance.UpdateVisitor();
                        CaravanseraiPanelHide();
                        CaravanseraiTipSet(false);
                    }
                });
            });
        }

        //当前用户在岛屿上还是合成界面
        public void CurUserInSet(CurUserIn userIn)
        {
            // Shows silver and building rating on the map, or stars and stamina on the synthesis
            // screen. Each SetActive runs only when the state differs. Map mode also starts the
            // delayed bulletin board check.
            switch (userIn)
            {
                case CurUserIn.地图:
                    isInWorld = true;
                    if (!UIStatusbarCompent.Instance.SilverTransform.gameObject.activeSelf)
                    {
                        UIStatusbarCompent.Instance.SilverTransform.gameObject.SetActive(true);
                    }
                    if (UIStatusbarCompent.Instance.starsTransform.gameObject.activeSelf)
                    {
                        UIStatusbarCompent.Instance.starsTransform.gameObject.SetActive(false);
                    }
                    if (!UIStatusbarCompent.Instance.BuildingRatingTransform.gameObject.activeSelf)
                    {
                        UIStatusbarCompent.Instance.BuildingRatingTransform.gameObject.SetActive(true);
                    }
                    if (UIStatusbarCompent.Instance.StaminaTransform.gameObject.activeSelf)
                    {
                        UIStatusbarCompent.Instance.StaminaTransform.gameObject.SetActive(false);
                    }
                    BulletinBoardTip();
                    break;
                case CurUserIn.合成:
                    isInWorld = false;
                    if (!UIStatusbarCompent.Instance.starsTransform.gameObject.activeSelf)
                    {
                        UIStatusbarCompent.Instance.starsTransform.gameObject.SetActive(true);
                    }
                    if (UIStatusbarCompent.Instance.SilverTransform.gameObject.activeSelf)
                    {
                        UIStatusbarCompent.Instance.SilverTransform.gameObject.SetActive(false);
                    }
                    if (!UIStatusbarCompent.Instance.StaminaTransform.gameObject.activeSelf)
                    {
                        UIStatusbarCompent.Instance.StaminaTransform.gameObject.SetActive(true);
                    }
                    if (UIStatusbarCompent.Instance.BuildingRatingTransform.gameObject.activeSelf)
                    {
                        UIStatusbarCompent.Instance.BuildingRatingTransform.gameObject.SetActive(false);
                    }
                    break;
            }
        }
        //清理
        public void ClearnUI()
        {
            // The offline earnings popup is always closed. The other windows closed depend on
            // isInWorld, so this must be called before isInWorld is switched to the other mode.
            UIOfflineEarningFactory.Hide();
            if (Instance.isInWorld == true)
            {
                UIOperationBuildingFactory.Hide();
                UIMainTaskFactory.Hide();
                UIActiveTaskFactory.Hide();
                UIAddCurrencyFactory.Hide();
                UIShootingRangeFactory.Hide();
                UIBulletinBoardFactory.Hide();
                UILeaderboardFactory.Hide();
                UIRatingFactory.Hide();
                UISignInFactory.Hide();
                UIBuildingStatsFactory.Hide();
                UIEmail.Hide();
            }
            else
            {
                UISynthesisFactory.Hide();
                UISynthesisStoreFactory.Hide();
            }
        }

        /// <summary>
        /// Listeners are removed before the tween and re-added only in OnComplete. Taps during the
        /// 0.7 s slide do nothing, and the next tap calls the opposite state.
        /// </summary>
        private void RightSideBtnListSet(bool isShow)
        {
            rightBtnsClose.onClick.RemoveAllListeners();
            if (isShow)
            {
                // Shown state: the close button rotates back to 0 and the menu returns to x 0. The
                // elastic ease overshoots before it settles.
                DOTween.To(() => { return rightBtnsClose.transform.eulerAngles; }, x => rightBtnsClose.transform.eulerAngles = x, new Vector3(0, 0, 0), 0.7f);
                DOTween.To(() => { return rightSideBtns.anchoredPosition3D; }, y => rightSideBtns.anchoredPosition3D = y, new Vector3(0, -200, 0), 0.7f).SetEase(Ease.InOutElastic).OnComplete(() =>
                {
                    rightBtnsClose.onClick.AddListener(() =>
                    {
                        RightSideBtnListSet(!isShow);
                    });
                });
            }
            else
            {
                // Hidden state: the close button flips 180 on Y and the menu slides to x 420.
                DOTween.To(() => { return rightBtnsClose.transform.eulerAngles; }, x => rightBtnsClose.transform.eulerAngles = x, new Vector3(0, 180, 0), 0.7f);
                DOTween.To(() => { return rightSideBtns.anchoredPosition3D; }, y => rightSideBtns.anchoredPosition3D = y, new Vector3(420, -200, 0), 0.7f).SetEase(Ease.InOutElastic).OnComplete(() =>
                {
                    rightBtnsClose.onClick.AddListener(() =>
                    {
                        RightSideBtnListSet(!isShow);
                    });
                });
            }
        }
        //加速
        private void HastenAnimSet()
        {
            // Each visual is switched only when it differs from isHasten, because Update calls
            // this every frame.
            if (HastenAnim.gameObject.activeSelf == !isHasten)
            {
                HastenAnim.gameObject.SetActive(isHasten);
            }
            if (SilverAnim.gameObject.activeSelf == !isHasten)
            {
                SilverAnim.gameObject.SetActive(isHasten);
            }
            if (outlineHastenAnim.gameObject.activeSelf != isHasten)
            {
                outlineHastenAnim.gameObject.SetActive(isHasten);
            }
            if (isHasten)
            {
                // Playback starts only when the loop is not already playing, so repeated calls do
                // not restart it each frame.
                if (outlineHastenAnimLeft.anim.lastAnimationName != "newAnimation"
                    || outlineHastenAnimLeft.anim.isPlaying == false)
                {
                    outlineHastenAnimLeft.anim.Play("newAnimation", -1);
                }
            }
            else
            {
                if (outlineHastenAnimLeft.anim.isPlaying == true)
                {
                    outlineHastenAnimLeft.anim.Stop(null);
                }
            }
        }
        private void HastenEnd()
        {

        }
        /// <summary>
        /// Hasten can start only with more than 5000 ms of energy. Otherwise the buy panel opens.
        /// While hasten is running, the button asks for confirmation to stop.
        /// </summary>
        private void OnHastenBtnClick()
        {
            if (!isHasten)
            {
                if (hastenTime > 5000)
                {
                    isHasten = true;
                }
                else
                {
                    BuyHastenTimePanelShow();
                }
            }
            else
            {
                CheckStopHastenPanelShow();
            }
        }

        private void CheckStopHastenPanelShow()
        {
            checkStopHastenPanel.gameObject.SetActive(true);
            animCom.ShowAnimation(checkStopHastenPanel, null, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        private void CheckStopHastenPanelHide()
        {
            animCom.CloseAnimation(checkStopHastenPanel, () =>
            {
                checkStopHastenPanel.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        /// <summary>
        /// The confirmation closes first. The end panel opens only if hasten is still running,
        /// since it may have ended on its own while the dialog was open.
        /// </summary>
        private void OnHastenStopBtnClick()
        {
            CheckStopHastenPanelHide();
            if (isHasten)
            {
                HastenEndPanelShow();
            }
        }
        /// <summary>
        /// Ends a hasten run, whether triggered by Update at under 100 ms or by the stop button.
        /// isHasten is cleared first so that HastenAnimSet hides the effects and the next Update
        /// goes to the refill branch.
        /// </summary>
        private void HastenEndPanelShow()
        {
            if (isHasten)
            {
                isHasten = false;
            }
            HastenAnimSet();
            if (checkStopHastenPanel.gameObject.activeSelf)
            {
                checkStopHastenPanel.gameObject.SetActive(false);
            }
            // Silver earned is the per-minute silver string times lastHastenTime times
            // HastenAddSilverTimes, using LargeNumberHelper. lastHastenTime is reset right after,
            // so the next run starts from zero.
            hastenAddSilverCount=LargeNumberHelper.StringPositiveMultiplication(SingleInstance<Cache>.Instance.userInfoCache.userInfo.eachMinSilver, (lastHastenTime* SingleInstance<Cache>.Instance.baseData.Constant.HastenAddSilverTimes).ToString());
            lastHastenTime = 0;
            hastenAddSilverValueText.text = LargeNumberHelper.LargeNumberTransformed(hastenAddSilverCount);

            hastenEndPanel.gameObject.SetActive(true);
            animCom.ShowAnimation(hastenEndPanel, null, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
            // Old claim listeners are removed before new ones are added, so each button carries
            // exactly one handler for this result.
            hastenReceiveBtn.onClick.RemoveAllListeners();
            doubleHastenReceiveBtn.onClick.RemoveAllListeners();
            SetHastenReceiveListeners();
            // Stores the timestamp that Update kept in step with the drain, so the refill
            // continues from there after a restart.
            SaveWorldHastenTime();
        }

        private void BuyHastenTimePanelShow()
        {
            buyHastenTimePanel.gameObject.SetActive(true);
            animCom.ShowAnimation(buyHastenTimePanel, null, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        private void BuyHastenTimePanelHide()
        {
            animCom.CloseAnimation(buyHastenTimePanel, () =>
            {
                buyHastenTimePanel.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        /// <summary>
        /// Both paths make energy full by moving the full-again timestamp to now. The idle branch
        /// of Update then computes hastenTime as Max. The diamond path goes through UseCurrency, so
        /// it depends on a 200 reply.
        /// </summary>
        private void OnBuyHastenClick(bool isWatchVideo)
        {
            if (isWatchVideo)
            {
                MelravanGameHelper.ShowRewardAd(() =>
                {
                    worldHastenSaveTime = TimeFunc.GetTimeStamp();
                    SaveWorldHastenTime();
                    BuyHastenTimePanelHide();
                    PromotBox.Show("能量已补满");
                });
                return;
            }
            UseCurrency(new CurrencyTypeAndCount() { type = ConsumptionType.钻石, nCount = SingleInstance<Cache>.Instance.baseData.Constant.BuyHastenTimeNeed }, () =>
            {
                worldHastenSaveTime = TimeFunc.GetTimeStamp();
                SaveWorldHastenTime();
                BuyHastenTimePanelHide();
                PromotBox.Show("能量已补满");
            });
        }

        /// <summary>
        /// Sends the local timestamp and keeps the value echoed back by the server in the user
        /// cache that InitState reads.
        /// </summary>
        private void SaveWorldHastenTime()
        {
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SaveWorldHastenSaveTime, worldHastenSaveTime, async (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                    return;
                }
                if (message.code == 200)
                {
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.worldHastenSaveTime = message.Get<long>();
                }
            });
        }

        /// <summary>
        /// Balance check and local deduction happen before the request. useEndAction runs only on a
        /// 200 reply. An unknown currency type shows a message and sends nothing.
        /// </summary>
        private void UseCurrency(CurrencyTypeAndCount currency, Action useEndAction)
        {
            switch (currency.type)
            {
                case ConsumptionType.钻石:
                    if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency < currency.nCount)
                    {
                        PromotBox.Show("钻石不足");
                        return;
                    }
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency -= currency.nCount;
                    break;
                case ConsumptionType.体力:
                    if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina < currency.nCount)
                    {
                        PromotBox.Show("体力不足");
                        return;
                    }
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina -= currency.nCount;
                    break;
                case ConsumptionType.银币:
                    // Silver amounts are big-number strings. The player counts as short when
                    // CompareStringLarge returns the requested amount.
                    if ((LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, currency.silverCount)) == currency.silverCount)
                    {
                        PromotBox.Show("银币不足");
                        return;
                    }
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntSub(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, currency.silverCount);
                    break;
                default:
                    PromotBox.Show("未定义的消耗货币类型");
                    return;
            }
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_UseCurrency, currency, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                    return;
                }
                if (message.code == 200)
                {
                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    useEndAction?.Invoke();
                }
            });
        }
        /// <summary>
        /// The plain claim calls ReceiveHastenSilver directly. The double claim first needs a
        /// finished rewarded ad.
        /// </summary>
        private void SetHastenReceiveListeners()
        {
            hastenReceiveBtn.onClick.AddListener(() =>
            {
                ReceiveHastenSilver(false);
            });
            doubleHastenReceiveBtn.onClick.AddListener(() =>
            {
                MelravanGameHelper.ShowRewardAd(() =>
                {
                    ReceiveHastenSilver(true);
                });
            });
        }
        private void HastenEndPanelHide()
        {
            animCom.CloseAnimation(hastenEndPanel, () =>
            {
                hastenEndPanel.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }
        /// <summary>
        /// Both claim buttons are disabled at once so a second tap cannot send another request. A
        /// non-200 reply restores them.
        /// </summary>
        private void ReceiveHastenSilver(bool isWatchAd)
        {
            hastenReceiveBtn.onClick.RemoveAllListeners();
            doubleHastenReceiveBtn.onClick.RemoveAllListeners();
            CurrencyTypeAndCount currency = new CurrencyTypeAndCount();
            currency.type = ConsumptionType.银币;
            if (isWatchAd)
            {
                // The double claim asks for twice hastenAddSilverCount.
                currency.silverCount = LargeNumberHelper.StringPositiveMultiplication(hastenAddSilverCount, "2");
            }
            else
            {
                currency.silverCount = hastenAddSilverCount;
            }
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_AddCurrency, currency, async (message) =>
            {
                if (message.code != 200)
                {
                    SetHastenReceiveListeners();
                }
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                    return;
                }
                if (message.code == 200)
                {
                    hastenAddSilverCount = "0";
                    // 20 coins fly for a plain claim and 40 for a doubled one. Only the
                    // silverCount in the server reply is added to the cached balance, and only
                    // once the fly animation has finished.
                    int showCount = 20;
                    if (isWatchAd)
                    {
                        showCount = 40;
                    }
                    UIStatusbarCompent.Instance.ReceiveCcurrency(hastenAddSilverValueText.transform.position, ConsumptionType.银币, showCount, () =>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, message.Get<CurrencyTypeAndCount>().silverCount);
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                        HastenEndPanelHide();
                    }, true, 1f, ReceiveAnimType.右下散开);
                }
            });
        }
        /// <summary>
        /// 聊天按钮
        /// </summary>
        public void OnChatBtnClick()
        {

        }
        /// <summary>
        /// 朋友按钮
        /// </summary>
        public void OnFriendBtnClick()
        {

        }
        /// <summary>
        /// 邮件按钮
        /// </summary>
        public void OnEmailBtnClick()
        {
            UIEmail.Show();
            ShowEmailRedDot(false);
        }
        /// <summary>
        /// Also re-initializes everything through InitState, so showing the HUD again recomputes
        /// hasten energy and hides open popups. Badges are refreshed with upData true so each is
        /// cleared and then re-evaluated.
        /// </summary>
        public void Show()
        {
            cg.alpha = 1;
            cg.interactable = true;

            ShowEmailRedDot(SingleInstance<EmailCache>.Instance.listEmail.Count > 0);
            InitState();

            TickGuide();
            MainGuide();
            ActiveTaskRedPointSet(true);
            MainTaskRedPointSet(true);
            SignInRedPointSet(true);
            BuildingRedPointSet(true);
            EmailRedPointSet(true);
        }

        /// <summary>
        /// Leaves the object active, so Update and its timers keep running while the HUD is
        /// invisible.
        /// </summary>
        public void Hide()
        {
            cg.alpha = 0;
            cg.interactable = false;
        }
        //制作任务任务是否可以完成(默认为不是顺序的)
        public bool CheackSynthesisTaskWillFinish(List<SynthesisTaskNeed> taskNeed)
        {
            // Matches each required unit to a different unlocked, known synthesis slot holding
            // that item, so two units of one item need two slots. For example, a need of item 5,
            // count 2, with item 5 at slots 3 and 7 claims both and returns true. With only slot
            // 3, the second unit fails and the result is false. An empty list returns true.
            List<int> latticeLocks = new List<int>();
            bool result = true;
            for (int i = 0; i < taskNeed.Count; i++)
            {
                for (int j = 0; j < taskNeed[i].count; j++)
                {
                    bool isFind = false;
                    foreach (var team in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses)
                    {
                        if (team.lId == taskNeed[i].itemId && !team.isLock && !team.isUnkonw && !latticeLocks.Contains(team.lattice))
                        {
                            latticeLocks.Add(team.lattice);
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
        //制作任务任务是否可以完成
        public bool CheackSynthesisTaskWillFinish(List<SynthesisTaskNeed> taskNeed, out List<int> lattices)
        {
            // Same greedy matching, but the claimed slot numbers go out through lattices. When the
            // result is false, the list still holds the slots matched before the failure and after
            // it.
            lattices = new List<int>();
            bool result = true;
            for (int i = 0; i < taskNeed.Count; i++)
            {
                for (int j = 0; j < taskNeed[i].count; j++)
                {
                    bool isFind = false;
                    foreach (var team in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses)
                    {
                        if (team.lId == taskNeed[i].itemId && !team.isLock && !team.isUnkonw && !lattices.Contains(team.lattice))
                        {
                            lattices.Add(team.lattice);
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The PlayerPrefs key joins the user id, the task id and "1" as strings. For example, user
        /// 42 and task 7 give "4271". The first time a key has no stored value, the guide is shown
        /// and the key saved. Later calls show a reminder only when the task count has reached its
        /// condition.
        /// </summary>
        public void TaskGuide()
        {
            int taskId = -1;
            SingleInstance<Cache>.Instance.userInfoCache.IsOkTask(out taskId);
            //引导过后这个id存储起来，如果后面这个task被领取了，这个id就会换掉
            string key = SingleInstance<Cache>.Instance.userInfoCache.userInfo._id.ToString() + taskId.ToString() + "1";
            string oldTask = PlayerPrefs.GetString(key);
            if (taskId != -1)
            {
                //未引导过
                if (oldTask.Length == 0)
                {
                    PlayerPrefs.SetString(key, taskId.ToString());
                    // The task guide points at the expanded start-task view, and its callback is
                    // OnStartTaskClick.
                    UIGuide.Show(taskId, startTaslUI.rootNode.transform, false, "", OnStartTaskClick).Coroutine();
                }
                else
                {
                    var value = SingleInstance<Cache>.Instance.baseData.ListTaskRewardConfig.Find(t => t.lId == taskId);
                    if (value != null)
                    {
                        int curValue = 0;
                        TaskRecord taskConfig = SingleInstance<Cache>.Instance.userInfoCache.taskRecord.listTaskRecord.Find(t => t.eType == value.eType);
                        if (taskConfig != null)
                        {
                            curValue = taskConfig.nCount;
                        }
                        if (curValue >= value.nConditions)
                        {
                            UIGuide.Show(taskId, startTaslUI.rootNode.transform, false, "[" + value.eType.ToString() + "]的任务已经完成,赶快领取奖励吧!", OnStartTaskClick).Coroutine();
                        }
                    }
                }
            }
        }

        public void ShowEmailRedDot(bool value)
        {
        }

        /// <summary>
        /// Refreshes the start-task widget. With no task (id -1) the widget is hidden. Otherwise
        /// the progress counter comes from the task record whose type matches the config entry,
        /// defaulting to 0.
        /// </summary>
        private void Game_UpdateStartTaskProgress()
        {
            int taskId = -1;
            SingleInstance<Cache>.Instance.userInfoCache.IsOkTask(out taskId);
            if (taskId == -1)
            {
                startTaslUI.selfNode.SetActive(false);
                return;
            }
            var value = SingleInstance<Cache>.Instance.baseData.ListTaskRewardConfig.Find(t => t.lId == taskId);
            if (value != null)
            {
                int curValue = 0;
                TaskRecord taskConfig = SingleInstance<Cache>.Instance.userInfoCache.taskRecord.listTaskRecord.Find(t => t.eType == value.eType);
                if (taskConfig != null)
                {
                    curValue = taskConfig.nCount;
                }
                startTaslUI.taskName.text = value.eType.ToString();
                // Shows name plus progress. For example, szName "Harvest" with 3 of 5 done reads
                // "Harvest(3/5)".
                startTaslUI.taskNum.text = string.Format("{0}({1}/{2})", value.szName, curValue, value.nConditions);
                // When the count reaches the condition, the title gets the claimable suffix and
                // the hd highlight image turns on. The null checks allow a prefab without that
                // image.
                if (curValue >= value.nConditions)
                {
                    startTaslUI.taskName.text = startTaslUI.taskName.text + "(可领取)";
                    if (startTaslUI.hd != null)
                    {
                        startTaslUI.hd.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (startTaslUI.hd != null)
                    {
                        startTaslUI.hd.gameObject.SetActive(false);
                    }
                }
            }
        }

        private async void OnStartTaskClick()
        {

        }

        /// <summary>
        /// DOKill first stops any running slide, so quick repeat taps do not stack tweens. An X
        /// above 0 means the view is expanded.
        /// </summary>
        private void OnStartTaskShowState()
        {
            startTaslUI.rootNode.transform.DOKill();
            startTaslUI.closeNode.transform.DOKill();
            if (startTaslUI.rootNode.transform.localPosition.x > 0)
            {
                // Collapse: the view slides to -460, and only then does the tab slide in to -124,
                // one after the other, so the two never overlap.
                startTaslUI.rootNode.transform.DOLocalMoveX(-460, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    startTaslUI.closeNode.transform.DOLocalMoveX(-124, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        int taskId = -1;
                        startTaslUI.hd.gameObject.SetActive(SingleInstance<Cache>.Instance.userInfoCache.IsOkTask(out taskId));
                    });
                });
            }
            else
            {
                // Expand: the tab is pushed out fast (0.1 s) while the view slides back to 7.
                // Afterwards the highlight reflects whether a task is complete.
                startTaslUI.closeNode.transform.DOLocalMoveX(-460, 0.1f).SetEase(Ease.Linear);
                startTaslUI.rootNode.transform.DOLocalMoveX(7, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    int taskId = -1;
                    startTaslUI.hd.gameObject.SetActive(SingleInstance<Cache>.Instance.userInfoCache.IsOkTask(out taskId));
                });
            }
        }

        private void OnSignInClick()
        {
            UISignInFactory.Show();
        }
        /// <summary>
        /// 收获物
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="count">面额</param>
        /// <param name="moveEndAction">飘完之后的动作</param>
        public void ReceiveCcurrency(Vector3 viewPos, ConsumptionType Type, int count = 1, Action moveEndAction = null)
        {
            // Counts below 1 do nothing. Both branches load the same prefab and sound, and the
            // sound plays only on the map.
            if (count < 1)
                return;
            string receiveGoName = string.Empty;
            AudioClip bundle;
            if (Type == ConsumptionType.银币)
            {
                receiveGoName = "ReceiveSilver";
                bundle = EX.GetBundle<AudioClip>(Game.Scene, "GoldenMusic");
            }
            else
            {
                receiveGoName = "ReceiveSilver";
                bundle = EX.GetBundle<AudioClip>(Game.Scene, "GoldenMusic");
            }
            if (isInWorld)
            {
                SingleInstance<MusicManager>.Instance.PlayEffect(bundle, 1f, 0.5f);
            }
            // The floating "+count" label is placed 200 units above viewPos scaled by the world
            // zoom. It fades over 2 s while rising 100, then destroys itself.
            if (UIStatusbarCompent.Instance.isShowReceive)
            {
                GameObject getGo = GameObject.Instantiate(EX.GetBundle<GameObject>(Game.Scene, receiveGoName));
                Transform receiveGoTransform = getGo.transform;
                Text value = receiveGoTransform.Find("Image/Text").GetComponent<Text>();
                value.text = "+" + count.ToString();
                value.gameObject.SetActive(true);
                receiveGoTransform.SetParent(receiveGoParent, false);
                receiveGoTransform.position = viewPos + new Vector3(0, 200 * UIWorldComponent.Instance.content.localScale.x, 0);
                receiveGoTransform.localScale = UIWorldComponent.Instance.content.localScale;
                receiveGoTransform.Find("Image").GetComponent<Image>().DOFade(0, 2f).SetEase(Ease.InExpo);
                value.DOFade(0, 2f).SetEase(Ease.InExpo);
                receiveGoTransform.DOBlendableLocalMoveBy(new Vector3(0, 100, 0), 2f).OnComplete(async () =>
                {
                    UnityEngine.Object.Destroy(receiveGoTransform.gameObject);
                });
            }
            // moveEndAction runs right away, not when the float animation ends, and it runs even
            // when no floating label was created.
            if (moveEndAction != null)
            {
                moveEndAction();
            }
        }
        //告示栏的提示
        public async void BulletinBoardTip()
        {
            // After the wait, finds the first bulletin task whose current sort is unclaimed and
            // whose progress is strictly greater than the configured needTimes. That lights the
            // tip and stops the search. If none is found, the tip is turned off.
            await TimerComponent.Instance.WaitAsync(2000);
            foreach (var team in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBulletinBoardTasks)
            {
                if (team.receiveSort.Contains(team.taskSort) != true)
                {
                    BaseBulletinBoardTask baseBulletinBoardTask = SingleInstance<Cache>.Instance.baseData.ListBaseBulletinBoardTask.Find(t => t.szKind == team.synthesisKind);
                    if (baseBulletinBoardTask != null)
                    {
                        BaseBulletinBoardTaskItem baseBulletinBoardTaskItem = baseBulletinBoardTask.taskItems.Find(t => t.sort == team.taskSort);
                        if (baseBulletinBoardTaskItem != null && team.curUserTimes > baseBulletinBoardTaskItem.needTimes)
                        {
                            UIWorldComponent.Instance.BulletinBoardTipSet(true);
                            //做个第一提示
                            if (team.receiveSort.Count == 0 && team.synthesisKind == BaseSynthesis.SynthesisKind.载具)
                            {
                                ClearnUI();
                                UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.bulletinBoardBtn.transform.localPosition, () =>
                                {
                                    UIGuide.Show(0, UIWorldComponent.Instance.bulletinBoardBtn.transform, true, string.Format("{0}的公告任务完成了,可在告示栏领取奖励", team.synthesisKind), () =>
                                    {
                                        isBulletinBoardGuide = true;
                                        UIBulletinBoardFactory.Show();
                                    }).Coroutine();
                                });
                            }
                            return;
                        }
                    }
                }
            }
            UIWorldComponent.Instance.BulletinBoardTipSet(false);
        }
        //图鉴红点
        public void GoodsAtlasRedPointSet(bool upData = false)
        {
            // This badge lives on the synthesis screen, so nothing happens while that UI is not
            // open. It lights when any unlocked synthesis has no collected reward yet.
            UISynthesisComponent value = UIComponentSystem.Get(UIComponent.Instance, "UISynthesis")?.GetComponent<UISynthesisComponent>();
            if (value == null)
            {
                return;
            }
            //更新时更新本地数据
            if (upData)
            {
                value.colectionRedPoint.gameObject.SetActive(false);
            }
            if (value.colectionRedPoint.gameObject.activeSelf)
            {
                return;
            }
            foreach (var team in SingleInstance<Cache>.Instance.userInfoCache.userInfo.unlockSynthesisList)
            {
                if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.getenUnlockSynthesisRewardList.Contains(team) == false)
                {
                    value.colectionRedPoint.gameObject.SetActive(true);
                    break;
                }
            }
        }
        //活动任务红点
        public void ActiveTaskRedPointSet(bool upData = false)
        {
            // Common pattern for the badge methods: upData true clears the badge so it is
            // recomputed, while a badge that is already lit short-circuits the check.
            if (upData)
            {
                activeTaskRedPoint.gameObject.SetActive(false);
            }
            if (activeTaskRedPoint.gameObject.activeSelf)
            {
                return;
            }
            UserActiveTasksOnlineTime curUserTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTasksOnlineTime;
            BaseActiveTasks curBaseTask = SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks.Find(t => t.lId == curUserTask.curTaskId);
            // Online seconds are the stored total plus time since startTime divided by 1000. For
            // example, stored 300 and 120000 elapsed give 420, which lights the badge when
            // finishCriteria is 420 or less.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTasksOnlineTime.receiveTasks.Contains(curUserTask.curTaskId) == false)
            {
                long curOnlineTime = curUserTask.onlineTime + (TimeFunc.GetTimeStamp() - curUserTask.startTime) / 1000;
                activeTaskRedPoint.gameObject.SetActive(curOnlineTime >= curBaseTask.finishCriteria);
            }
            else
            {
                // If the current task was already claimed, the next task of the same type (sort +
                // 1) is checked. When there is none, the badge stays off.
                BaseActiveTasks nextTask = SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks.Find(t => t.taskType == curBaseTask.taskType && t.sort == curBaseTask.sort + 1);
                if (nextTask != null)
                {
                    long curOnlineTime = curUserTask.onlineTime + (TimeFunc.GetTimeStamp() - curUserTask.startTime) / 1000;
                    activeTaskRedPoint.gameObject.SetActive(curOnlineTime >= nextTask.finishCriteria);
                }
            }
        }
        //主任务红点
        public void MainTaskRedPointSet(bool upData = false)
        {
            // Checks each current main task and lights the badge at the first one whose progress
            // reaches its need, then returns.
            if (upData)
            {
                mainTaskRedPoint.gameObject.SetActive(false);
            }
            if (mainTaskRedPoint.gameObject.activeSelf)
            {
                return;
            }
            foreach (var team in SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask.curMainTasksId)
            {
                BaseMainTasks curTask = SingleInstance<Cache>.Instance.baseData.ListBaseMainTasks.Find(t => t.lId == team);
                float curTaskTimes = 0;
                float taskTimes = 1;
                // Progress is read from the user's unlock record for the task's building. Without
                // that record, progress stays 0 for every task type.
                UserBuilderUnlock userBuilderUnlock = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == curTask.buildingId);
                switch (curTask.taskType)
                {
                    case BaseMainTasks.TaskType.建筑解锁:
                        {
                            taskTimes = 1;
                            if (userBuilderUnlock != null)
                            {
                                curTaskTimes = 1;
                            }
                            break;
                        }
                    case BaseMainTasks.TaskType.建筑升级:
                        {
                            // For a level task, for example finishNeed 3 with curBuildingLevel 3,
                            // the check 3 >= 3 lights the badge.
                            taskTimes = curTask.finishNeed;
                            if (userBuilderUnlock != null)
                            {
                                curTaskTimes = userBuilderUnlock.curBuildingLevel;
                            }
                            break;
                        }
                    case BaseMainTasks.TaskType.收益升级:
                        {
                            taskTimes = curTask.finishNeed;
                            if (userBuilderUnlock != null)
                            {
                                curTaskTimes = userBuilderUnlock.profitLevel;
                            }
                            break;
                        }
                    case BaseMainTasks.TaskType.生产升级:
                        {
                            taskTimes = curTask.finishNeed;
                            if (userBuilderUnlock != null)
                            {
                                curTaskTimes = userBuilderUnlock.productivityLevel;
                            }
                            break;
                        }
                    case BaseMainTasks.TaskType.出售升级:
                        {
                            taskTimes = curTask.finishNeed;
                            if (userBuilderUnlock != null)
                            {
                                curTaskTimes = userBuilderUnlock.salespersonLevel;
                            }
                            break;
                        }
                    case BaseMainTasks.TaskType.物品研发:
                        {
                            taskTimes = curTask.finishNeed;
                            if (userBuilderUnlock != null)
                            {
                                curTaskTimes = userBuilderUnlock.lockLevel;
                            }
                            break;
                        }
                    case BaseMainTasks.TaskType.出售位升级:
                        taskTimes = curTask.finishNeed;
                        if (userBuilderUnlock != null)
                        {
                            curTaskTimes = userBuilderUnlock.curSaleCount;
                        }
                        break;
                    case BaseMainTasks.TaskType.完成许愿任务:
                        {
                            taskTimes = curTask.finishNeed;
                            if (userBuilderUnlock != null)
                            {
                                // Counts completed wish tasks across all synthesis tasks, but only
                                // when the task's building has an unlock record.
                                foreach (var taskTeam in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks)
                                {
                                    if (taskTeam.taskType == SynthesisTaskType.完成的许愿)
                                    {
                                        curTaskTimes++;
                                    }
                                }
                            }
                        }
                        break;
                }
                if (curTaskTimes >= taskTimes)
                {
                    mainTaskRedPoint.gameObject.SetActive(true);
                    return;
                }
            }
        }
        //签到红点
        public void SignInRedPointSet(bool upData = false)
        {
            if (upData)
            {
                signInRedPoint.gameObject.SetActive(false);
            }
            if (signInRedPoint.gameObject.activeSelf)
            {
                return;
            }
            UserActiveTasksSingnIn userActiveTasksSingnIn = SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTasksSingnIn;
            // Lit while the current sign-in task id is not in the claimed list.
            signInRedPoint.gameObject.SetActive(userActiveTasksSingnIn.receiveTasks.Contains(userActiveTasksSingnIn.curTaskId) == false);
        }
        //建造红点
        public void BuildingRedPointSet(bool upData = false)
        {
            // Walks the unlock chain from building 2 along nextBuildingId until it reaches 0. A
            // locked building whose player level, building rating and silver requirements are all
            // met lights the badge. Buildings 14, 15, 16 and 22 also start a guide and return
            // while on the map. Otherwise the walk continues after lighting.
            if (upData)
            {
                buildingRedPoint.gameObject.SetActive(false);
            }
            if (buildingRedPoint.gameObject.activeSelf)
            {
                return;
            }
            long nextBuildingId = 2;
            BaseBuilderUnlock baseBuilderUnlock = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == nextBuildingId);
            while (nextBuildingId != 0)
            {
                if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == nextBuildingId) == null)
                {
                    //未解锁建筑
                    if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel >= baseBuilderUnlock.unlockUserLevel)
                    {
                        //满足玩家等级
                        if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.buildingRating >= baseBuilderUnlock.unlockLastBuildingLevel)
                        {
                            //满足建造等级
                            if ((LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, baseBuilderUnlock.needSilver)) != baseBuilderUnlock.needSilver)
                            {
                                //满足银币数量
                                buildingRedPoint.gameObject.SetActive(true);
                                if (baseBuilderUnlock.lId == 15 && isInWorld)
                                {
                                    ClearnUI();
                                    UIStatusbarCompent.Instance.GuideMaskShow(buildingBtn.transform, false, false);
                                    UIGuide.Show(0, buildingBtn.transform, false, "可以解锁池塘了，点击查看", () =>
                                    {
                                        ChiTangUnlockGuide = true;
                                        buildingBtn.onClick.Invoke();
                                    }, GuideRoleTansform.top).Coroutine();
                                    return;
                                }
                                if (baseBuilderUnlock.lId == 16 && isInWorld)
                                {
                                    ClearnUI();
                                    UIStatusbarCompent.Instance.GuideMaskShow(buildingBtn.transform, false, false);
                                    UIGuide.Show(0, buildingBtn.transform, false, "有能够解锁的建筑了，点击查看", () =>
                                    {
                                        DiaoXiangUnlcokGuide = true;
                                        buildingBtn.onClick.Invoke();
                                    }, GuideRoleTansform.top).Coroutine();
                                    return;
                                }
                                if (baseBuilderUnlock.lId == 22 && isInWorld)
                                {
                                    ClearnUI();
                                    UIStatusbarCompent.Instance.GuideMaskShow(buildingBtn.transform, false, false);
                                    UIGuide.Show(0, buildingBtn.transform, false, "最近野猪肆虐，我们需要训练<color=\"#FF0000\">保卫者</color>以阻止野猪破坏村庄。", () =>
                                    {
                                        BaChangUnlockGuide = true;
                                        buildingBtn.onClick.Invoke();
                                    }, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
                                    return;
                                }
                                // Building 14 is guided on the map itself: the camera pans to its
                                // unlock spot, then a masked guide clicks that spot's button.
                                if (baseBuilderUnlock.lId == 14 && isInWorld)
                                {
                                    ClearnUI();
                                    UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 14).buildingTransform.localPosition, () =>
                                    {
                                        UIStatusbarCompent.Instance.GuideMaskShow(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 14).selfButton.transform, true, false);
                                        UIGuide.Show(0, UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 14).selfButton.transform, true, "看来岛上渐渐有人气了，可前往建造<color=\"#FF0000\">管理处</color>增加店铺<color=\"#FF0000\">出售工位</color>。", () =>
                                        {
                                            MuWuUnlockGuide = true;
                                            UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 14).selfButton.onClick.Invoke();
                                            UIStatusbarCompent.Instance.GuideMaskHide();
                                        }, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
                                    });
                                    return;
                                }
                            }
                        }
                    }
                }
                // Advances along the configured chain. It relies on each referenced next id
                // existing in ListBaseBuilderUnlock.
                nextBuildingId = baseBuilderUnlock.nextBuildingId;
                baseBuilderUnlock = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == nextBuildingId);
            }
        }
        //邮件
        public void EmailRedPointSet(bool upData = false)
        {
            // This only clears the mail badge when upData is set. It never lights it.
            if (upData)
            {
                emailRedPoint.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A transform at local zero is moved to its own main camera screen point and returned. The
        /// argument itself is changed, not a copy.
        /// </summary>
        private Transform GetBuildingTransform(Transform transform)
        {
            if (transform.localPosition != Vector3.zero)
            {
                return transform;
            }
            else
            {
                Transform result = transform;
                Vector3 viewPosition = Camera.main.WorldToScreenPoint(result.position);
                result.position = viewPosition;
                return result;
            }
        }
        /// <summary>
        /// Sends the cached guideStep to the server. A 200 reply only logs it.
        /// </summary>
        public void SaveGuideStep()
        {
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SaveGuideStepRequest, SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                    return;
                }
                if (message.code == 200)
                {
                    Debug.Log("任务进度保存完成,当前进度：" + SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep);
                }
            });
        }
        /// <summary>
        /// Scripted first steps keyed by the cached guideStep. Step 1000 hides the build and rating
        /// buttons, stops thief and mammon spawns and seeds a negative rating. It then chains the
        /// comic, the function-unlock reveal and a guide that ends by clicking the build button.
        /// Step 1001 saves the step and guides the player to synthesis.
        /// </summary>
        public void MainGuide()
        {
            switch (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep)
            {
                case 1000:
                    {
                        buildingBtn.gameObject.SetActive(false);
                        ratingBtn.gameObject.SetActive(false);
                        UIWorldComponent.Instance.isCreateThief = false;
                        UIWorldComponent.Instance.isCreateMammon = false;
                        userRatings.Add(new UserRating() { ratingId = Game.Worker.nextId(), buildingId = 2, ratingType = RatingType.差评, ratingValue = "水稻田太简陋,该升级了" });
                        UIStatusbarCompent.Instance.CaricatureShow(() =>
                        {
                            UIStatusbarCompent.Instance.UnlockFunctionShow(SingleInstance<AtlasCache>.Instance.Get(AtlasType.MainAdd_tex).GetSprite("ZJM_tb_056"), () =>
                            {
                                // After the unlock reveal calls back, the function icon shrinks
                                // and flies to the build button over 1 s. The build button then
                                // pops in with an elastic scale and gets the build guide.
                                UIStatusbarCompent.Instance.functionBtn.transform.DOBlendableScaleBy(-Vector3.one, 1f);
                                UIStatusbarCompent.Instance.functionBtn.transform.DOMove(buildingBtn.transform.position, 1f).SetEase(Ease.InBack).OnComplete(() =>
                                {
                                    buildingBtn.gameObject.SetActive(true);
                                    buildingBtn.transform.localScale = Vector3.zero;
                                    buildingBtn.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic);
                                    UIStatusbarCompent.Instance.UnlockFunctionHide();
                                    UIStatusbarCompent.Instance.GuideMaskShow(buildingBtn.transform, false, false);
                                    UIGuide.Show(0, buildingBtn.transform, false, "点击建造", () =>
                                    {
                                        UIStatusbarCompent.Instance.GuideMaskHide();
                                        isShuiDaoJieShuo = true;
                                        buildingBtn.onClick.Invoke();
                                    }, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
                                });
                            });
                            // Shown alongside the reveal. Its callback clicks the function button
                            // for the player.
                            UIGuide.Show(0, UIStatusbarCompent.Instance.functionBtn.transform, false, "为恢复海岛往日的繁荣，我会给你一份<color=\"#FF0000\">建造</color>指南", () =>
                            {
                                UIStatusbarCompent.Instance.functionBtn.onClick.Invoke();
                            }, GuideRoleTansform.bottom, GuideRoleType.chief).Coroutine();
                        });
                    }
                    break;
                case 1001:
                    {
                        SaveGuideStep();
                        UIWorldComponent.Instance.isCreateThief = false;
                        UIWorldComponent.Instance.isCreateMammon = false;
                        UIStatusbarCompent.Instance.GuideMaskShow(SynthesisBtn.transform, false, false);
                        UIGuide.Show(0, SynthesisBtn.transform, false, "店铺终于开起来了，得赶紧去<color=\"#FF0000\">研发</color>一些产品", () =>
                        {
                            SynthesisBtn.onClick.Invoke();
                            UIStatusbarCompent.Instance.GuideMaskHide();
                        }, GuideRoleTansform.top).Coroutine();
                        UIWorldComponent.Instance.SendVisitorUpdateRequest();
                    }
                    break;
            }
        }
        //主要界面的引导
        public void TickGuide(int step = 0)
        {
        }
        /// <summary>
        /// Runs only after the first guide has finished and the current task is an unfinished 新手指引
        /// task. Step 0 guides to building 2, and step 1 to building 3, each after a 1 s camera
        /// pan.
        /// </summary>
        public void SecondTickGuide(int step = 0)
        {
            int taskId = -1;
            if (!CheackFirstGuideFinish())
            {
                return;
            }
            bool isOkTask = SingleInstance<Cache>.Instance.userInfoCache.IsOkTask(out taskId);
            if (taskId != -1&& SingleInstance<Cache>.Instance.baseData.ListTaskRewardConfig.Find(t => t.lId == taskId).eType == TaskType.新手指引 && !isOkTask)
            {
                switch (step)
                {
                    case 0:
                        UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 2).buildingTransform.localPosition, () =>
                        {
                            UIGuide.Show(taskId, UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 2).selfButton.transform, true, "选择水稻田!", UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 2).selfButton.onClick.Invoke).Coroutine();
                        }, 1f);
                        break;
                    case 1:
                        UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 3).buildingTransform.localPosition, () =>
                        {
                            UIGuide.Show(taskId, UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 3).selfButton.transform, true, "选择水稻水稻货架!", UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 3).selfButton.onClick.Invoke).Coroutine();
                        }, 1f);
                        break;
                }
            }
        }

        /// <summary>
        /// The first guide counts as finished once the user owns a synthesis entry with id 166.
        /// </summary>
        public bool CheackFirstGuideFinish()
        {
            bool result = false;
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lId == 166) != null)
            {
                result = true;
            }
            return result;
        }
    }
}
