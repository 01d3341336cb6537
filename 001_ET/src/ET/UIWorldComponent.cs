/*
 * Drives the scrollable world map. Awake finds the map's children, wraps each of the 22 placed
 * building objects in its own numbered unlock component, registers events and sets the starting
 * zoom. Each frame, Update refreshes unlock-building sell data every 30 seconds and spawns twig
 * pickups, thieves and mammons on random timers. It also turns two-finger pinches into content
 * scaling and checks whether the caravan should leave. Villagers, visitors and special roles
 * become Player entities registered with PlayerComponent, and removed visitors are parked under a
 * reclaim node for reuse. Silver pickups go from a server request to a floating effect to the
 * cached user info, and the camera helpers convert map coordinates into ScrollRect normalized
 * positions and tween there while UIShieldInput blocks input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DragonBones;
using ClientProtocol;
using Protocol;
using Transform = UnityEngine.Transform;

namespace ET
{
    public class UIWorldComponent : Entity
    {
        /// <summary>
        /// Read inside the AddSilver response callback, so it must point at this component by the
        /// time any currency reply arrives.
        /// </summary>
        public static UIWorldComponent Instance;
        /// <summary>
        /// Root of the map view. FindComponent reads the CanvasGroup, ScrollRect and RectTransform
        /// from it and searches Viewport/Content beneath it, so it must be assigned before Awake
        /// runs.
        /// </summary>
        public Transform transform;
        /// <summary>
        /// Added at runtime if the root has none, so Hide and Show can always toggle alpha and
        /// interactable.
        /// </summary>
        private CanvasGroup cg;
        // 自己地图显示初始化
        private ScrollRect selfView;
        // 它的孩子是地图总父物体,地图缩放的操作是用这个操作的
        public Transform content;
        // 世界物体
        private Transform world;
        /// <summary>
        /// 这里是用来放置主角对象的父物体
        /// </summary>
        public Transform playerParent;
        /// <summary>
        /// Holds a fixed pool of twig objects. Update only activates an inactive child and never
        /// instantiates, so the number of twigs visible at once cannot exceed its child count.
        /// </summary>
        public Transform twigsParent;
        /// <summary>
        /// Parent of the floating receive effects that ReceiveCcurrency creates. FindAroundGolden
        /// scans its children and clicks the Button on each child's first child.
        /// </summary>
        public Transform glodenParent;
        /// <summary>
        /// Size of the visible viewport. CameraViewMove and GetMinView compare it with mapRect to
        /// work out how far the content can scroll.
        /// </summary>
        public RectTransform viewRect;
        public RectTransform mapRect;
        public float wordSpeed = 1f;
        /// <summary>
        /// Created empty in FindComponent. FindCurBuilding reads element 0 before its loop, so it
        /// requires at least one entry.
        /// </summary>
        public  List<BaseBuilding> listBuilding;
        /// <summary>
        /// Filled in FindComponent in the fixed order Place_01 to Place_22. Timers, stage updates
        /// and the effect lookups all iterate or search this list.
        /// </summary>
        public List<BaseUnlockBuilding> listUnlockBuilding;

        /// <summary>
        /// 公告栏按钮
        /// </summary>
        public Button bulletinBoardBtn;
        public Transform bulletinBoardTip;
        /// <summary>
        /// The caravan object under Place_25. CruiseMoveIn and CruiseMoveOut tween it and rebind or
        /// clear its icon button.
        /// </summary>
        public Transform CruiseTransform;
        /// <summary>
        /// 抢购队列   key为建筑ID List<long>队列生产操作ID    每个建筑都有一个队列
        /// </summary>
        public Dictionary<long, List<long>> operationBuyQueue;
        /// <summary>
        /// Pool of removed visitor objects. RemoveVisitor parents visitors here, and CreatorVisitor
        /// takes child 0 before creating a new one.
        /// </summary>
        public Transform VisitorReclaiming;

        /// <summary>
        /// Filled from the local positions of the PigMovePos marker children. CreateSpecialRole
        /// spawns a mammon at element 0, so the marker parent needs at least one child.
        /// </summary>
        public List<Vector3> pigPosList = new List<Vector3>();
        /// <summary>
        /// Filled from the ThiefMovePos markers. A thief spawns at element 0.
        /// </summary>
        public List<Vector3> thiefPosList = new List<Vector3>();
        /// <summary>
        /// Filled from the guardMovePos marker children in scene order.
        /// </summary>
        public List<Vector3> guardPosList = new List<Vector3>();
        public System.Action guardAttackPig;


        /// <summary>
        /// 是否正在打架
        /// </summary>
        bool isFightEvent;

        /// <summary>
        /// 建筑解锁
        /// </summary>
        private Transform builidngUnlockStage;
        private Image stageValueImg;
        private Text stageValueText;

        /// <summary>
        /// 这里是击中建筑的一个目标点,目前建筑可以有动画效果(动画有大小的改变,这里记录一个目标物体,击中通知后续顾客进来)
        /// </summary>
        private Vector2 targetPosition;

        /// <summary>
        /// 当前选中的建筑物
        /// </summary>
        private BaseBuilding curBuilding;

        /// <summary>
        /// Villager ids already spawned, used by UpdateVillaget to skip existing villagers. An id
        /// is added only inside the CreatePlayer callback, not when creation is requested.
        /// </summary>
        private List<long> listCurVillager = new List<long>();

        /// <summary>
        /// Multicast delegate. AddBuildingListener combines handlers into it,
        /// RemoveBuildingListener removes them, and OnBuildingClick invokes them one frame after
        /// storing curBuilding.
        /// </summary>
        private Action<BaseBuilding> onClick { get; set; }

        private Action<BaseUnlockBuilding> onUnlockBuildingClick { get; set; }

        /// <summary>
        /// Twig timer. Because createTime starts at 10, the first twig appears about 10 seconds
        /// after start, and later intervals are drawn between 180 and 420 seconds.
        /// </summary>
        float fTime = 0;
        float createTime = 10;
        /// <summary>
        /// The order matters. FindComponent must run first because RegEvent binds bulletinBoardBtn,
        /// and InitState uses content and listUnlockBuilding, all of which FindComponent assigns.
        /// </summary>
        public void Awake()
        {

            FindComponent();
            RegEvent();
            InitState();
        }
        /// <summary>
        /// Thief timer. The first thief can appear after 120 seconds, later ones after 300 to 900
        /// seconds. It advances only while isCreateThief is true.
        /// </summary>
        float fThiefTime;
        float createThiefTime = 120;

        /// <summary>
        /// Mammon timer. The first mammon can appear after 360 seconds, later ones after 300 to 600
        /// seconds. It advances only while isCreateMammon is true.
        /// </summary>
        float fMammonTime;
        float createMammonTime = 360;


        /// <summary>
        /// Clears every player registered in PlayerComponent, not only the ones this component
        /// created.
        /// </summary>
        public void Destroy()
        {
            // 人物对象的销毁,主目的是消息监听的处理
            PlayerComponent.Instance.RemoveAll();
        }

        /// <summary>
        /// 放大和缩小的判断是否初始化信息
        /// </summary>
        private bool isInit;
        /// <summary>
        /// 当前是否结束上次移动
        /// </summary>
        private bool isChangeScaleEnd;

        /// <summary>
        /// Finger positions recorded when the pinch starts. Every later frame's zoom ratio is
        /// measured against these, not against the previous frame.
        /// </summary>
        private Vector3 touch1;
        private Vector3 touch2;

        Vector3 oldPos;
        /// <summary>
        /// scale holds the pinch delta and oldScale the content scale when the pinch began. The new
        /// scale is oldScale plus (distance ratio − 1) × scaleSpeed, so a held pinch does not
        /// compound from frame to frame.
        /// </summary>
        float scale;
        // 上一次放大或都是缩小的值

        float oldScale;
        // 缩放速度
        public float scaleSpeed = 1.0f;
        /// <summary>
        /// Bounds for pinch zoom only. InitState and ResetCameraView set 0.73, which equals max,
        /// while ChangeView writes its value without checking these bounds.
        /// </summary>
        public float min = 0.4f;
        public float max = 0.73f;

        float fAddGoldenTime = 0;

        /// <summary>
        /// Cleared by CreateSpecialRole when a thief spawns and set again by RemoveSpecialRole, so
        /// these timers keep at most one thief alive. isCreateMammon gates mammons the same way.
        /// </summary>
        public bool isCreateThief = true;
        public bool isCreateMammon = true;
        public bool isThiefIn;
        public bool isCreateBeast = true;

        /// <summary>
        /// While true, CheckCruiseMove tests every frame whether the caravan should leave.
        /// CruiseMoveOut clears it, so the departure runs once.
        /// </summary>
        private bool isCruiseMoveIn;

        /// <summary>
        /// Starts at −30, so the first sell-data refresh happens after 60 seconds instead of 30.
        /// After that it resets to 0 and fires every 30 seconds.
        /// </summary>
        private float fUpSellData = -30;

        /// <summary>
        /// Guard that keeps ChangeView's rescale steps from overlapping.
        /// </summary>
        private bool isChangeEnd = true;

        private Vector3 initPos = new Vector3(-3370f, -1820f, 0f);
        /// <summary>
        /// Spawn position for every villager created by CreatorVillager. Visitors use
        /// GetWorldRoleTransform instead.
        /// </summary>
        private Vector3 VillageInitPos = new Vector3(-2130f, -1360f, 0f);
        private List<Vector3> outPosList = new List<Vector3>()
        {
            new Vector3(-3400f, -2400f, 0f),
            new Vector3(400f, 3100f, 0f),
            new Vector3(1200f, 3091f, 0f),
            new Vector3(3400f, 1700f, 0f)
        };

        /// <summary>
        /// Per-frame steps in order: sell-data refresh, twig spawn, thief and mammon spawns, pinch
        /// zoom, then CheckCruiseMove. The zoom branch returns early at a zoom limit, so
        /// CheckCruiseMove is skipped on those frames.
        /// </summary>
        public void Update()
        {
            fUpSellData += Time.deltaTime;
            if (fUpSellData > 30f)
            {
                fUpSellData = 0f;
                // Each unlock building refreshes its own sell data. The list is built once in
                // FindComponent.
                foreach (BaseUnlockBuilding building in listUnlockBuilding)
                {
                    building.UpSellData();
                }
            }

            #region 小树枝创建
            
            fTime += Time.deltaTime;
            if (fTime > createTime)
            {
                fTime = 0;
                // The next interval is drawn before the search. If every pooled twig is already
                // active, none spawns and the timer still restarts.
                createTime = RandomHelper.Rand(180, 420);
                // Takes the first inactive pooled twig. The break means at most one twig is
                // activated per interval.
                for (int i = 0; i < twigsParent.childCount; i++)
                {
                    if (!twigsParent.GetChild(i).gameObject.activeInHierarchy)
                    {
                        Transform curTwig = twigsParent.GetChild(i);
                        curTwig.gameObject.SetActive(true);


                        //休闲位置随机生成
                        Vector3 creatPos = CreateTwigsAround();

                        curTwig.localPosition = creatPos;
                        // Moves the twig to the end of its siblings so that in UI order it draws
                        // over the other twigs.
                        curTwig.SetAsLastSibling();
                        Button twig = curTwig.Find("Canvas/Image").GetComponent<Button>();
                        // The pooled twig may still carry a listener from a previous activation.
                        // Clearing here stops one tap from paying out more than once.
                        twig.onClick.RemoveAllListeners();
                        twig.onClick.AddListener(() => {
                            // Unbinds itself on the first tap, so tapping again during the
                            // cleaning animation grants nothing.
                            twig.onClick.RemoveAllListeners();
                            
                           
                            // The silver is the cached eachMinSilver string multiplied by
                            // TwigAddSilver / 60. For example, TwigAddSilver 120 gives the factor
                            // "2", so the twig pays twice eachMinSilver.
                            AddSilver(curTwig.position,LargeNumberHelper.StringPositiveMultiplication(SingleInstance<Cache>.Instance.userInfoCache.userInfo.eachMinSilver, (SingleInstance<Cache>.Instance.baseData.Constant.TwigAddSilver / 60f).ToString()));
                            // The twig is hidden only when the sweep phase of the cleaning effect
                            // calls back, not immediately.
                            CleaningLitterEffect(curTwig.position,()=> {curTwig.gameObject.SetActive(false); });
                        });
                        break;
                    }
                }
            }
            #endregion
            #region 猛兽创建
            if (isCreateThief)
            {
                fThiefTime += Time.deltaTime;
                if (fThiefTime > createThiefTime )
                {
                    fThiefTime = 0;

                    // CreateSpecialRole clears isCreateThief, so this timer stays frozen until
                    // RemoveSpecialRole re-enables it.
                    createThiefTime =RandomHelper.Rand(300,900);
                    CreateSpecialRole();
                }
            }

            if(isCreateMammon)
            {
                fMammonTime += Time.deltaTime;
                if (fMammonTime > createMammonTime)
                {
                    fMammonTime = 0;

                    // The mammon path mirrors the thief path, but CreateSpecialRole(false) also
                    // turns on the status bar attack warning.
                    createMammonTime = RandomHelper.Rand(300, 600);
                    CreateSpecialRole(false);
                }
            }
            #endregion


            #region 





            // 当滑动物体上有2个操作的时候我才允许放大或缩小的操作,而且我需要屏蔽掉上下左右滑动的事件
            // 正常滑动地图
            if (Input.touchCount != 2)
            {
                // Any touch count other than exactly two ends the pinch, so the next two-finger
                // touch records a fresh baseline.
                isInit = false;
            }

            // 2个操作时第一次信息记录
            if (Input.touchCount == 2 && !isInit && UIMainCompent.Instance.isInWorld) 
            {
                // The baseline is recorded only while UIMainCompent.Instance.isInWorld is true.
                // Otherwise isInit stays false and the pinch branch below never runs.
                touch1 = Input.GetTouch(0).position;
                touch2 = Input.GetTouch(1).position;
                oldScale = content.transform.localScale.x;
                isInit = true;
                isChangeScaleEnd = true;
            }

            // 2个操作后结束了第一次信息记录后开始上下左右滑动（放大缩小）
            if (Input.touchCount == 2 && isInit && isChangeScaleEnd)
            {
                // Stops and disables the ScrollRect while scaling so the two fingers do not also
                // drag the map. Every path out of this block enables it again.
                selfView.StopMovement();
                selfView.enabled = false;

                isChangeScaleEnd = false;

                // 计算手指放大比例
                scale = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position)
               / Vector2.Distance(touch1, touch2);
                // Example: fingers start 200 px apart and are now 300 px apart, giving a ratio of
                // 1.5 and a scale of 0.5 × scaleSpeed. With oldScale 0.6 the result is 1.1, which
                // is clamped to max 0.73.
                scale = (scale - 1) * scaleSpeed;


                //当地图缩小到极限是不允许地图再次缩小
                if (content.localScale.x <= min && scale < 0)
                {
                    // Already at the minimum and still pinching in, so the frame ends with no
                    // change and the ScrollRect is enabled again.
                    isChangeScaleEnd = true;
                    selfView.enabled = true;
                    return;
                }

                //当地图放大到极限是不允许地图再次放大
                if (content.localScale.x >= max && scale > 0)
                {
                    isChangeScaleEnd = true;
                    selfView.enabled = true;
                    return;
                }


                // 记录下当前的位置
                oldPos = new Vector3(content.position.x / content.localScale.x, content.position.y / content.localScale.y, content.position.z);
                // The target scale is clamped into [min, max] before it is applied.
                float width = oldScale + scale;
                if (width < min)
                {
                    width = min;
                }
                else
                {
                    if (width > max)
                        width = max;
                }
                // The position was divided by the old scale and is multiplied by the new one, so
                // it scales proportionally. For example, x 100 at scale 0.5 becomes 200, then 140
                // at scale 0.7.
                content.localScale = new Vector3(width, width, width);
                //还原放大前的位置
                content.position = new Vector3(oldPos.x * content.localScale.x, oldPos.y * content.localScale.y, oldPos.z);
                isChangeScaleEnd = true;
                selfView.enabled = true;

            }
            #endregion
            CheckCruiseMove();
        }


        /// <summary>
        /// 创建飘落物位置
        /// </summary>
        /// <returns></returns>
        private Vector3 CreateTwigsAround()
        {
            // Picks a random map-local point and snaps it to the position of the grid node
            // MapHelper returns for it, so twigs land on node positions.
            int x = RandomHelper.Rand(-3240, 3240);
            int y = RandomHelper.Rand(-3000, 3000);
            NodeItem node = SingleInstance<MapHelper>.Instance.LocalObjectToNode(new Vector3(x, y, 0), false);
            Vector3 vec = new Vector3(node.pos.x, node.pos.y, 0);
            return vec;
        }

        private void FindComponent()
        {
            // Adds a CanvasGroup if the root has none, so cg is never null afterwards.
            cg = transform.GetComponent<CanvasGroup>();
            if (cg == null)
            {
                cg = transform.gameObject.AddComponent<CanvasGroup>();
            }
            // The hierarchy paths are fixed. If a node is missing, Find returns null and the next
            // member access on it throws.
            this.content = transform.Find("Viewport/Content");
            this.selfView = transform.GetComponent<ScrollRect>();
            world = transform.Find("Viewport/Content/World");
            playerParent = world.Find("PlayerParent");

            VisitorReclaiming = world.Find("VisitorReclaiming");
            VisitorReclaiming.RemoveChildren();


            // Pooled twigs are the existing children of this node. Update only activates and moves
            // them.
            twigsParent = world.Find("twigsParent");

            glodenParent = world.Find("GlodenParent");

            builidngUnlockStage = world.Find("buildingUnlockStage/curStage");
            stageValueImg = builidngUnlockStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
            stageValueText = builidngUnlockStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();

            viewRect = transform.GetComponent<RectTransform>();
            mapRect = content.GetComponent<RectTransform>();


            listUnlockBuilding = new List<BaseUnlockBuilding>();
            //place 1
            GameObject unBuilding_01 = world.Find("building/Place_01").gameObject;
            // Each placed building becomes a World entity under Game.Scene that wraps the
            // GameObject. Its numbered component receives OnUnlockBuildingClick as its click
            // callback. The same pattern repeats for each Place_NN.
            UnlockBuildingComponent_01 back1 = Game.Scene.AddChild<World, GameObject>(unBuilding_01).AddComponent<UnlockBuildingComponent_01, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back1);

            //place 2
            GameObject unBuilding_02 = world.Find("building/Place_02").gameObject;
            UnlockBuildingComponent_02 back2 = Game.Scene.AddChild<World, GameObject>(unBuilding_02).AddComponent<UnlockBuildingComponent_02, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back2);

            //place 3
            GameObject unBuilding_03 = world.Find("building/Place_03").gameObject;
            UnlockBuildingComponent_03 back3 = Game.Scene.AddChild<World, GameObject>(unBuilding_03).AddComponent<UnlockBuildingComponent_03, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back3);
            //place 4
            GameObject unBuilding_04 = world.Find("building/Place_04").gameObject;
            UnlockBuildingComponent_04 back4 = Game.Scene.AddChild<World, GameObject>(unBuilding_04).AddComponent<UnlockBuildingComponent_04, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back4);
            //place 5
            GameObject unBuilding_05 = world.Find("building/Place_05").gameObject;
            UnlockBuildingComponent_05 back5 = Game.Scene.AddChild<World, GameObject>(unBuilding_05).AddComponent<UnlockBuildingComponent_05, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back5);
            //place 6
            GameObject unBuilding_06 = world.Find("building/Place_06").gameObject;
            UnlockBuildingComponent_06 back6 = Game.Scene.AddChild<World, GameObject>(unBuilding_06).AddComponent<UnlockBuildingComponent_06, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back6);
            //place 7
            GameObject unBuilding_07 = world.Find("building/Place_07").gameObject;
            UnlockBuildingComponent_07 back7 = Game.Scene.AddChild<World, GameObject>(unBuilding_07).AddComponent<UnlockBuildingComponent_07, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back7);
            //place 8
            GameObject unBuilding_08 = world.Find("building/Place_08").gameObject;
            UnlockBuildingComponent_08 back8 = Game.Scene.AddChild<World, GameObject>(unBuilding_08).AddComponent<UnlockBuildingComponent_08, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back8);
            //place 9
            GameObject unBuilding_09 = world.Find("building/Place_09").gameObject;
            UnlockBuildingComponent_09 back9 = Game.Scene.AddChild<World, GameObject>(unBuilding_09).AddComponent<UnlockBuildingComponent_09, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back9);

            //place 10
            GameObject unBuilding_10 = world.Find("building/Place_10").gameObject;
            UnlockBuildingComponent_10 back10 = Game.Scene.AddChild<World, GameObject>(unBuilding_10).AddComponent<UnlockBuildingComponent_10, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back10);

            //place 11
            GameObject unBuilding_11 = world.Find("building/Place_11").gameObject;
            UnlockBuildingComponent_11 back11 = Game.Scene.AddChild<World, GameObject>(unBuilding_11).AddComponent<UnlockBuildingComponent_11, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back11);

            //place 12
            GameObject unBuilding_12 = world.Find("building/Place_12").gameObject;
            UnlockBuildingComponent_12 back12 = Game.Scene.AddChild<World, GameObject>(unBuilding_12).AddComponent<UnlockBuildingComponent_12, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back12);

            //place 13
            GameObject unBuilding_13 = world.Find("building/Place_13").gameObject;
            UnlockBuildingComponent_13 back13 = Game.Scene.AddChild<World, GameObject>(unBuilding_13).AddComponent<UnlockBuildingComponent_13, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back13);

            //place 14
            GameObject unBuilding_14 = world.Find("building/Place_14").gameObject;
            UnlockBuildingComponent_14 back14 = Game.Scene.AddChild<World, GameObject>(unBuilding_14).AddComponent<UnlockBuildingComponent_14, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back14);

            //place 15
            GameObject unBuilding_15 = world.Find("building/Place_15").gameObject;
            UnlockBuildingComponent_15 back15 = Game.Scene.AddChild<World, GameObject>(unBuilding_15).AddComponent<UnlockBuildingComponent_15, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back15);

            //place 16
            GameObject unBuilding_16 = world.Find("building/Place_16").gameObject;
            UnlockBuildingComponent_16 back16 = Game.Scene.AddChild<World, GameObject>(unBuilding_16).AddComponent<UnlockBuildingComponent_16, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back16);

            //place 17
            GameObject unBuilding_17 = world.Find("building/Place_17").gameObject;
            UnlockBuildingComponent_17 back17 = Game.Scene.AddChild<World, GameObject>(unBuilding_17).AddComponent<UnlockBuildingComponent_17, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back17);
            //place 18
            GameObject unBuilding_18 = world.Find("building/Place_18").gameObject;
            UnlockBuildingComponent_18 back18 = Game.Scene.AddChild<World, GameObject>(unBuilding_18).AddComponent<UnlockBuildingComponent_18, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back18);

            //place 19
            GameObject unBuilding_19 = world.Find("building/Place_19").gameObject;
            UnlockBuildingComponent_19 back19 = Game.Scene.AddChild<World, GameObject>(unBuilding_19).AddComponent<UnlockBuildingComponent_19, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back19);

            //place 20
            GameObject unBuilding_20 = world.Find("building/Place_20").gameObject;
            UnlockBuildingComponent_20 back20 = Game.Scene.AddChild<World, GameObject>(unBuilding_20).AddComponent<UnlockBuildingComponent_20, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back20);

            //place 21
            GameObject unBuilding_21 = world.Find("building/Place_21").gameObject;
            UnlockBuildingComponent_21 back21 = Game.Scene.AddChild<World, GameObject>(unBuilding_21).AddComponent<UnlockBuildingComponent_21, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back21);
            //place 22
            GameObject unBuilding_22 = world.Find("building/Place_22").gameObject;
            UnlockBuildingComponent_22 back22 = Game.Scene.AddChild<World, GameObject>(unBuilding_22).AddComponent<UnlockBuildingComponent_22, Action<BaseUnlockBuilding>>(OnUnlockBuildingClick);
            listUnlockBuilding.Add(back22);



            // Runs only after all 22 components exist, giving each one its initial sell-item data
            // and upgrade tip.
            foreach (BaseUnlockBuilding item in listUnlockBuilding)
            {
                item.UpBuildingUnlockSellItenDate();
                item.SetUpgrandeTipValue();
            }


            // Runs after the list is complete. It also resets each building's isOperationBuy list
            // to empty.
            operationBuyQueue = new Dictionary<long, List<long>>();
            for (int i = 0; i < listUnlockBuilding.Count; i++)
            {
                listUnlockBuilding[i].isOperationBuy = new List<long>();
                List<long> list = new List<long>();
                operationBuyQueue.Add(listUnlockBuilding[i].lBaseUnlockBuildId, list);

            }


            // Marker children are read once. Their local positions become movement points, so
            // later changes to the markers do not affect the lists.
            var pigPos = world.Find("PigMovePos");
            for (int i = 0; i < pigPos.childCount; i++)
            {
                pigPosList.Add(pigPos.GetChild(i).localPosition);
            }

            var thiefPos = world.Find("ThiefMovePos");
            for (int i = 0; i < thiefPos.childCount; i++)
            {
                thiefPosList.Add(thiefPos.GetChild(i).localPosition);
            }


            bulletinBoardBtn = world.Find("BulletinBoard/Icon").GetComponent<Button>();
            bulletinBoardTip = world.Find("BulletinBoard/redPoint");
            // Place_25 is not in listUnlockBuilding. Its UnlockBuilding child is handled only as
            // the caravan.
            CruiseTransform = world.Find("building/Place_25/UnlockBuilding");

            // 警卫巡逻位置初始化
            var guardPos = world.Find("guardMovePos");
            for (int i = 0;i  < guardPos.childCount; i++)
            {
                guardPosList.Add(guardPos.GetChild(i).localPosition);

            }


            // Starts empty. This component does not add buildings to it, but
            // EnterBuildingSelected, ExitBuildingSelected and FindCurBuilding read it.
            listBuilding = new List<BaseBuilding>();
        }

        private void RegEvent()
        {
            // A "FightHeroDeath" event carrying a long id removes that player through RemoveRole.
            SingleInstance<EventCenter>.Instance.AddListener<long>("FightHeroDeath", RemoveRole);

            // Gives Game.GetChildAllToTouchFunc a callback for this map root that plays the
            // "button" clip.
            Game.GetChildAllToTouchFunc(transform,() =>
            {
                AudioClip audio1 = Game.Scene.GetBundle<AudioClip>("button");
                SingleInstance<MusicManager>.Instance.PlayEffect(audio1);
            });
            bulletinBoardBtn.onClick.AddListener(UIBulletinBoardFactory.Show);
        }

        /// <summary>
        /// Sets scale 0.73, spawns missing villagers and optionally syncs visitors. ChangeView at
        /// the end then sets the scale to 1, so 0.73 applies only while the calls in between run.
        /// </summary>
        private void InitState()
        {
            content.localScale = new Vector3(0.73f, 0.73f, 1f);
            UpdateVillaget();
            // Visitors are synced with the server only once at least one building is unlocked and
            // guideStep is past 1002.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Count > 0 && SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep > 1002)
            {
                SendVisitorUpdateRequest();
            }

            BuildingUnlockStageUpdate();
            ChangeView();
        }

        /// <summary>
        /// Ratio of viewport height to map width, raised to at least 1. For example, a height of
        /// 1920 over a width of 6480 gives 0.296, which becomes 1.
        /// </summary>
        private float GetMinView()
        {
            float min = (viewRect.rect.height / mapRect.rect.width);
            if (min < 1)
                min = 1;
            return min;
        }

        /// <summary>
        /// Sets a uniform scale (default 1) and scales content.position by the same factor. For
        /// example, x 100 at scale 0.5 becomes 200 at scale 1.
        /// </summary>
        public void ChangeView(float value = 1f)
        {
            if (isChangeEnd)
            {
                isChangeEnd = false;
                Vector3 oldPos = new Vector3(content.position.x / content.localScale.x, content.position.y / content.localScale.y, content.position.z);
                // 这里是缩放比，我更改缩放比，为了看世界全局
                content.localScale = new Vector3(value, value, value);
                // 还原放大前的位置
                content.position = new Vector3(oldPos.x * value, oldPos.y * value, oldPos.z);
                isChangeEnd = true;
            }
        }

        /// <summary>
        /// A building the user has not unlocked opens the operation panel. Unlocked id 1 grants 100
        /// silver at its position, id 14 opens the manage panel, id 22 opens the shooting range,
        /// and any other id opens the operation panel as well.
        /// </summary>
        private void OnUnlockBuildingClick(BaseUnlockBuilding unlockBuilding)
        {
           
            if(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId== unlockBuilding.lBaseUnlockBuildId)==null)
            {
                UIOperationBuildingFactory.Show(unlockBuilding.lBaseUnlockBuildId);
                return;
            }


            if (unlockBuilding.lBaseUnlockBuildId == 1)
            {
                AddSilver(unlockBuilding.buildingTransform.position, "100");
                return;
            }

            if (unlockBuilding.lBaseUnlockBuildId == 14)
            {
                UIOperationBuildingManageFactory.Show();
                return;
            }

            if (unlockBuilding.lBaseUnlockBuildId == 22)
            {
                UIShootingRangeFactory.Show();
                return;
            }
            UIOperationBuildingFactory.Show(unlockBuilding.lBaseUnlockBuildId);
        }

        /// <summary>
        /// Moves the caravan from (1780, 3300) to (2200, 2700). The duration is distance / 100,
        /// about 732 / 100 = 7.3 seconds.
        /// </summary>
        public void CruiseMoveIn()
        {
            isCruiseMoveIn = true;
            var btn = CruiseTransform.Find("buildingCanvas/buildingIcon").GetComponent<Button>();
            // Listeners are cleared before rebinding so repeated calls do not stack panel
            // openings. The button is live during the tween.
            btn.onClick.RemoveAllListeners();
            Vector3 moveOut = new Vector3(1780f, 3300f, 0f);
            Vector3 moveIn = new Vector3(2200f, 2700f, 0f);
            CruiseTransform.localPosition = moveOut;
            CruiseTransform.DOLocalMove(moveIn, Vector3.Distance(moveOut, moveIn) / 100f);
            btn.onClick.AddListener(()=> { UIMainCompent.Instance.CaravanseraiPanelShow(); });
        }
        /// <summary>
        /// Snaps the caravan to the inside point, then tweens it to (3600, 2130), about 1512 units
        /// or 15.1 seconds, with its button unbound.
        /// </summary>
        public void CruiseMoveOut()
        {
            isCruiseMoveIn = false;
            CruiseTransform.Find("buildingCanvas/buildingIcon").GetComponent<Button>().onClick.RemoveAllListeners();
            Vector3 moveIn = new Vector3(2200f, 2700f, 0f);
            Vector3 moveOut = new Vector3(3600f, 2130f, 0f);
            CruiseTransform.localPosition = new Vector3(2200f, 2700f, 0f);
            CruiseTransform.DOLocalMove(moveOut, Vector3.Distance(moveIn, moveOut) / 100f);
        }
        /// <summary>
        /// The caravan stays while any caravan visitors remain. It also stays while createTime is
        /// not older than receiveTime and createTime plus MysteriousCaravanseraiMinIntervalTime has
        /// not passed. Otherwise it leaves.
        /// </summary>
        private void CheckCruiseMove()
        {
            if (isCruiseMoveIn)
            {
                UserInfo userInfo = SingleInstance<Cache>.Instance.userInfoCache.userInfo;
                if (userInfo.userCaravanseraiVisitors.Count > 0)
                    return;

                if (userInfo.mysteriousCaravanserai.createTime >= userInfo.mysteriousCaravanserai.receiveTime &&
                    userInfo.mysteriousCaravanserai.createTime +
                    SingleInstance<Cache>.Instance.baseData.Constant.MysteriousCaravanseraiMinIntervalTime >=
                    TimeFunc.GetTimeStamp())
                    return;

                CruiseMoveOut();
            }
        }



        /// <summary>
        /// 公告栏的小红点亮灭设置
        /// </summary>
        /// <param name="isTip"></param>
        public void BulletinBoardTipSet(bool isTip)
        {
            bulletinBoardTip.gameObject.SetActive(isTip);
        }

        /// <summary>
        /// 添加银币
        /// </summary>
        /// <param name="createPos">表现位置</param>
        /// <param name="silverCount">银币</param>
        public void AddSilver(Vector3 createPos, string silverCount = "100")
        {
            // Requests Cmd_AddCurrency with the 银币 type and a string amount. Code 400 shows the
            // server text for 1.5 seconds, other codes besides 200 do nothing, and 200 runs the
            // effect and then the cache update.
            CurrencyTypeAndCount request = new CurrencyTypeAndCount();
            request.type = ConsumptionType.银币;
            request.silverCount = silverCount;

            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_AddCurrency, request, async (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                else if (message.code == 200)
                {
                    
                    Instance.ReceiveCcurrency(createPos, ConsumptionType.银币, message.Get<CurrencyTypeAndCount>().silverCount,()=> {
                        if (message.Get<CurrencyTypeAndCount>().type == ConsumptionType.银币)
                        {
                            // Adds the silverCount the server returned, not the requested amount,
                            // using string addition. It runs only if the reply's type is 银币.
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, message.Get<CurrencyTypeAndCount>().silverCount);

                        }
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    });
                   

                }
            });
        }

        /// <summary>
        /// 领取物资的UI表现方法
        /// </summary>
        public void ReceiveCcurrency(Vector3 viewPos,ConsumptionType Type, string count = "0", Action moveEndAction = null, float moveTime = 2.5f)
        {
            // An amount of exactly "0" returns before moveEndAction. A zero reply therefore skips
            // AddSilver's cache update and status bar refresh.
            if (count == "0")
                return;


            string cleanPre= string.Empty;
            AudioClip audio4;
            // Both branches pick the same prefab name and clip.
            if (Type == ConsumptionType.银币)
            {
                cleanPre = "ReceiveSilver";
                audio4 = Game.Scene.GetBundle<AudioClip>("GoldenMusic");

            }
            else
            {
                cleanPre = "ReceiveSilver";
                audio4 = Game.Scene.GetBundle<AudioClip>("GoldenMusic");
            }

            if (UIMainCompent.Instance.isInWorld)
            {
                // The sound plays only while the world view is active. The floating text depends
                // separately on isShowReceive.
                SingleInstance<MusicManager>.Instance.PlayEffect(audio4, volume: 0.5f);
            }


            if (UIStatusbarCompent.Instance.isShowReceive)
            {
                GameObject publicChatPre = UnityEngine.Object.Instantiate(Game.Scene.GetBundle<GameObject>(cleanPre));
                Transform receiveGoTransform = publicChatPre.transform;
                receiveGoTransform.SetParent(glodenParent, false);
                receiveGoTransform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
               Text text= receiveGoTransform.Find("Image/Text").GetComponent<Text>();
                text.text = "+" + LargeNumberHelper.LargeNumberTransformed(count) ;
                text.gameObject.SetActive(true);
                // Offsets scale with content.localScale.x. At 0.73 the text starts 7.3 units above
                // viewPos and drifts up 146 local units.
                receiveGoTransform.position = viewPos+new Vector3(0f, 10f*content.localScale.x, 0f);
                // The InExpo ease keeps the image and text almost opaque until near the end of
                // moveTime. The object is destroyed when the drift completes.
                receiveGoTransform.Find("Image").GetComponent<Image>().DOFade(0, moveTime).SetEase(Ease.InExpo);
                text.DOFade(0, moveTime).SetEase(Ease.InExpo);
                receiveGoTransform.DOBlendableLocalMoveBy(new Vector3(0f, 200f*content.localScale.x, 0f), moveTime).OnComplete(async () => 
                {
                    UnityEngine.Object.Destroy(receiveGoTransform.gameObject);
                });
            }
            // Called right after the tweens start, not when they finish. It runs even when
            // isShowReceive hides the effect.
            if (moveEndAction != null)
            {
                moveEndAction();
            }
        }


        /// <summary>
        /// 更新建筑解锁的UI
        /// </summary>
        public void BuildingUnlockStageUpdate()
        {
            foreach (var item in listUnlockBuilding)
            {
                item.BuildingUnlockStageUpdtae();
            }
        }

        /// <summary>
        /// 解锁物品的数据变化
        /// </summary>
        public void UpAllBuilidngNeedRatingData()
        {
            // Calls the same per-building method as BuildingUnlockStageUpdate.
            foreach (var item in listUnlockBuilding)
            {
                item.BuildingUnlockStageUpdtae();
            }
        }

        #region 小人系统
        /// <summary>
        /// 更新小人信息
        /// </summary>
        public void UpdateVillaget()
        {
            // Spawns only cached villagers whose id is not yet in listCurVillager.
            foreach (UserVillager item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVillagers)
            {
                if (!listCurVillager.Contains(item.villagetId))
                {
                    CreatorVillager(item.villagetId, item.villagerBaseId);
                }
            }
        }


        /// <summary>
        /// Spawns asynchronously. The callback places the villager at VillageInitPos, gives the
        /// Player the user villager id, and attaches the BaseVillager row matching villagerBaseId
        /// (null when none matches). It then registers the villager and records the id.
        /// </summary>
        private void CreatorVillager(long userVillagetId, long villagerBaseId)
        {
            // No villager prefab is named anywhere; the visitor role has the parts the villager components find.
            GameWorld.CreatePlayer(BundleType.gameWorldRole_Visitor, (gameObject) => {
                gameObject.transform.SetParent(playerParent, false);
                gameObject.name = "Villager";
                gameObject.transform.localPosition = VillageInitPos;
                Player villager = AddChild<Player, GameObject>(gameObject);
                villager.Id = userVillagetId;
                villager.AddComponent<GameWorldVillagerComponent, BaseVillager>(SingleInstance<Cache>.Instance.baseData.ListBaseVillager.Find(t => t.lId == villagerBaseId));
                PlayerComponent.Instance.Add(villager);
                listCurVillager.Add(userVillagetId);
            });
        }

        /// <summary>
        /// Sends the whole cached userVisitors list. On 200 the cache is replaced by the server's
        /// list and UpdateVisitor spawns any that are missing.
        /// </summary>
        public void SendVisitorUpdateRequest()
        {
            VisitorUpdateResult request = new VisitorUpdateResult();
            request.userVisitors = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors;
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_VisitorUpdate, request, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                else if (message.code == 200)
                {
                    VisitorUpdateResult result = message.Get<VisitorUpdateResult>();
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors = result.userVisitors;
                    UpdateVisitor();


                }
            });
        }

        /// <summary>
        /// 更新访客
        /// </summary>
        public void UpdateVisitor()
        {
            // Player ids already in PlayerComponent are skipped. Caravan visitors spawn only when
            // their count equals MysteriousCaravanseraiVisitorCount, so with a constant of 3 and
            // only 2 cached, none appear.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors.Count > 0 || SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors.Count > 0)
            {
                // 找到当前在进行场景的人
                List<long> curLongs = new List<long>();
                if (PlayerComponent.Instance.players.Count > 0)
                {
                    foreach (var item in PlayerComponent.Instance.players)
                    {
                        curLongs.Add(item.Value.Id);
                    }
                }


                for (int i = 0; i < SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors.Count; i++)
                {
                    if (!curLongs.Contains(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors[i].lId))
                    {
                        CreatorVisitor(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors[i].lId,VisitorType.经营购买);
                    }
                }
                if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors.Count ==
                    SingleInstance<Cache>.Instance.baseData.Constant.MysteriousCaravanseraiVisitorCount)
                {
                    for (int i = 0; i < SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors.Count; i++)
                    {
                        if (!curLongs.Contains(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors[i].lId))
                        {
                            CreatorVisitor(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors[i].lId, VisitorType.神秘商队);
                        }
                    }
                }
            }
            
        }
        /// <summary>
        /// 创建访客,优先复用回收的访客对象
        /// </summary>
        private void CreatorVisitor(long lId, VisitorType visitorType)
        {
            // Reuses child 0 of the pool without attaching a new armature here. CreateVisitorCom
            // reparents it to playerParent, which removes it from the pool.
            if (VisitorReclaiming.childCount > 0)
            {
                CreateVisitorCom(VisitorReclaiming.GetChild(0).gameObject, lId, visitorType);
                return;
            }

            GameWorld.CreatePlayer("gameWorldRole_Visitor", (gameObject) => {
                // A new visitor gets an armature whose asset name is built from a random number
                // between 1 and 13.
                Component spine =DragonBonesManager.CreateDragonBones(Game.Scene.GetBundle<UnityDragonBonesData>($"XINrenwu00{ RandomHelper.Rand(1,13)}_Data"),true);
                spine.transform.SetParent(gameObject.transform.Find("role/Anim"),false);
                spine.transform.localScale = new Vector3(17, 17, 17);
                spine.transform.localPosition = new Vector3(0, 12.3f, 0);
                CreateVisitorCom(gameObject,lId,visitorType);
            }); 
        }


        /// <summary>
        /// Places the visitor at GetWorldRoleTransform and looks up its UserVisitor in the list
        /// matching visitorType. If none matches, null is passed to the component.
        /// </summary>
        private void CreateVisitorCom(GameObject gameObject, long lId, VisitorType visitorType)
        {
            gameObject.transform.SetParent(playerParent, false);
            gameObject.name = "Visitor";
            gameObject.transform.localPosition = GetWorldRoleTransform();
            
            Player visitor = AddChild<Player, GameObject>(gameObject);
            visitor.Id = lId;
            UserVisitor curV;
            if (visitorType == VisitorType.神秘商队)
            {
                curV = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors.Find(t => t.lId == lId);

            }
            else
            {
                curV = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors.Find(t => t.lId == lId);

            }



            GameWorldVisitorComponent player =  visitor.AddComponent<GameWorldVisitorComponent, UserVisitor>(curV);
            if (visitorType == VisitorType.神秘商队)
            {
                // 路径控制
                GameWorldVisitorMoveLogicComponent visitorComponent = player.moveComponent;
                // A caravan visitor gets a fixed route: start (1925, 2500), a single waypoint at
                // the same point, and exit (200, 1400).
                Vector3 init = new Vector3(1925f, 2500f, 0);
                Vector3 outPos = new Vector3(200f, 1400f, 0);

                List<Vector3> posList = new List<Vector3>();
                posList.Add(new Vector3(1925f, 2500f, 0));
                visitorComponent.SetMovePos(init, outPos, posList);
            }
           
            
           
            player.animComponent.PlayAnim("待机");
            PlayerComponent.Instance.Add(visitor);
        }


        /// <summary>
        /// Loads the visitor armature data by asset path for dateId, logs that path, and returns
        /// null if the asset is not UnityDragonBonesData.
        /// </summary>
        private UnityDragonBonesData GetUnityDragonBonesData(int dateId)
        {
            UnityEngine.Object obj = Define.LoadAssetAtPath($"Assets/Bundles/Dragon/mapEffects/Visitor/XINrenwu00{dateId}_Data.asset");
            Debug.Log($"Assets/Bundles/Dragon/mapEffects/Visitor/XINrenwu00{dateId}_Data.asset");
            return obj as UnityDragonBonesData;
        }


        /// <summary>
        /// Detaches the visitor from PlayerComponent and parks its object at the pool origin. It
        /// then drops the visitor from the matching cache list and asks the server to resync. That
        /// reply runs UpdateVisitor, which can spawn replacements.
        /// </summary>
        public void RemoveVisitor(long lId, VisitorType visitorType)
        {
           GameObject go= PlayerComponent.Instance.OnlyRemoveId(lId);
            if (go != null)
            {
                go.transform.SetParent(VisitorReclaiming, false);
                go.transform.localPosition = Vector3.zero;
            }

            if (visitorType == VisitorType.神秘商队)
            {
                SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors.Remove(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCaravanseraiVisitors.Find(t => t.lId == lId));
            }
            else
            {
                SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors.Remove(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userVisitors.Find(t => t.lId == lId));
            }
            SendVisitorUpdateRequest();
        }


        // 盗贼和大型猛兽出现
        private void CreateSpecialRole(bool isThief = true)
        {
            // The flags change before the asynchronous creation, so the spawn timers stop
            // immediately. The role id comes from Game.Worker.nextId, not from cached user data.
            string url = "gameWorldRole_Thief";

            if (isThief)
            {
                isCreateThief = false;
                isThiefIn = true;
            }
            else
            {
                url = "gameWorldRole_Mammon";

                isCreateMammon = false;
                UIStatusbarCompent.Instance.AttackWarningSet(true);
            }

            GameWorld.CreatePlayer(url, (gameObject) => {
                gameObject.transform.SetParent(playerParent, false);
                gameObject.name = "SpecialRole";
                // Thieves spawn at the first ThiefMovePos marker and mammons at the first
                // PigMovePos marker.
                if (isThief)
                    gameObject.transform.localPosition = thiefPosList[0];
                else
                    gameObject.transform.localPosition = pigPosList[0];

                Player role = AddChild<Player, GameObject>(gameObject);

                role.Id = Game.Worker.nextId();
                if (isThief)
                    role.AddComponent<GameWorldThiefComponent, long>(role.Id).animComponent.PlayAnim("待机");
                else
                    role.AddComponent<GameWorldMammonComponent, long>(role.Id).animComponent.PlayAnim("待机");

                PlayerComponent.Instance.Add(role);
                UIMainCompent.Instance.SpecialTipSet(role.Id, true, isThief);
            });
        }

        /// <summary>
        /// Removes the role, waits 100 ms, hides its tip, then re-arms the matching timer, which
        /// restarts from zero because it was reset at spawn.
        /// </summary>
        public async void RemoveSpecialRole(long roleId, bool isThief = true)
        {
            PlayerComponent.Instance.Remove(roleId);

            await TimerComponent.Instance.WaitAsync(100);
            // 警告消失
            UIMainCompent.Instance.SpecialTipSet(roleId, false, isThief);

            if (isThief)
            {
                isCreateThief = true;
                isThiefIn = false;
            }
            else
            {
                isCreateMammon = true;
                UIStatusbarCompent.Instance.AttackWarningSet(false);
            }


        }

        /// <summary>
        /// Plays "newAnimation" once at a world position under world. It waits the animation's
        /// totalTime converted from seconds to milliseconds, then destroys the effect.
        /// </summary>
        public void SpecialRoleClickEffect(Vector3 Clickposition)
        {

            GameWorld.CreateEffect("specialRoleClick_effect", async (gameObject) =>
            {
                gameObject.transform.SetParent(world, false);
                gameObject.name = "click_effect";
                gameObject.transform.position = Clickposition;
                UnityArmatureComponent Floating_part_1 = gameObject.transform.Find("effect/Armature").gameObject.GetComponent<UnityArmatureComponent>();
                if (Floating_part_1.anim.lastAnimationName != "newAnimation")
                {
                    Floating_part_1.anim.Play("newAnimation", 1);
                }
                await TimerComponent.Instance.WaitAsync((long)(Floating_part_1.anim.Play("newAnimation", 1).totalTime * 1000));
                UnityEngine.Object.Destroy(gameObject);


            });
        }




        public void CreateGolden(Transform transform,int value = 1)
        {
        }
        /// <summary>
        /// 创建金币的随机点
        /// </summary>
        /// <returns></returns>
        private Vector3 CreateGoldenAround()
        {
           // Random offset of up to ±100 on each axis, with z 0.
           float x= RandomHelper.Rand(-100, 100);
            float y = RandomHelper.Rand(-100, 100);
            return new Vector3(x, y, 0f);
        }

        /// <summary>
        /// 获取当前坐标200距离内的金币,直接触发金币的点击事件(收集金币)
        /// </summary>
        /// <param name="curPos"></param>
        /// <param name="distance"></param>
        public void FindAroundGolden(Vector3 curPos,float distance = 200f)
        {
            // curPos must be in glodenParent's local space. Each child closer than distance
            // (strictly less) gets its first child's Button clicked.
            if (glodenParent.childCount < 1)
                return;
            for (int i  =0;i < glodenParent.childCount; i++)
            {
                if (Vector3.Distance(glodenParent.GetChild(i).localPosition, curPos) < distance)
                {
                    glodenParent.GetChild(i).GetChild(0).GetComponent<Button>().onClick.Invoke();
                }
            }

        }

        /// <summary>
        /// 让镜头移动到某个坐标系里
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="moveEndAction"></param>
        /// <param name="speed"></param>
        public async void CameraViewMove(Vector3 vector, Action moveEndAction = null, float speed = 1)
        {
            // Waits a frame, then freezes scrolling and blocks input. The target maps to a
            // normalized position: with map width 4000, scale 1 and viewport 1000, the scrollable
            // span is 3000, so x 0 gives 0.5 and x 1500 gives 1.
            await TimerComponent.Instance.WaitFrameAsync();
            selfView.StopMovement();
            selfView.enabled = false;
             UIShieldInput.Show();
            float outW = (vector.x*content.localScale.x+ (mapRect.rect.width * content.localScale.x - viewRect.rect.width) / 2) / (mapRect.rect.width*content.localScale.x- viewRect.rect.width);
            // The height term also uses localScale.x, which relies on the uniform scale that the
            // zoom code sets.
            float outH = (vector.y* content.localScale.x + (mapRect.rect.height* content.localScale.x - viewRect.rect.height) / 2) / (mapRect.rect.height* content.localScale.x - viewRect.rect.height);
            UnityEngine.Debug.Log(outW.ToString()+"==="+ outH.ToString());

            // Clamped to [0, 1] so targets near the edges stop at the scroll limits.
            if (outW < 0)
                outW = 0;
            if (outW > 1)
                outW = 1;
            if (outH < 0)
                outH = 0;
            if (outH > 1)
                outH = 1;

            Vector2 movePos = new Vector2(outW, outH);
            UnityEngine.Debug.Log(movePos);
            Vector2 startpos = selfView.normalizedPosition;
            selfView.DOKill();
            // Duration is the normalized distance × scale ÷ speed. For example, 0.5 to 1 at scale
            // 0.73 and speed 1 takes 0.365 seconds.
            float time = Vector2.Distance(startpos, movePos) * content.localScale.x;
            // The tween drives a local copy and writes it to normalizedPosition on each update. On
            // completion it lifts the shield, re-enables scrolling and calls the callback.
            DOTween.To(() => startpos, x => startpos = x, movePos, time/speed).SetEase(Ease.Linear).OnUpdate(() => { selfView.normalizedPosition = startpos; }).OnComplete(()=> { UIShieldInput.HIde(); selfView.enabled = true;
                if (moveEndAction != null)
                    moveEndAction?.Invoke();
            });

           
        }
        /// <summary>
        /// 清理飘落物特效
        /// </summary>
        /// <param name="litterPos">垃圾坐标</param>
        /// <param name="cleaningEndAction">清理完成回调</param>
        public void CleaningLitterEffect(Vector3 litterPos,Action cleaningEndAction)
        {
            // Plays "扫除" with play count 5, waits its totalTime, calls the callback, then plays
            // "完成" with play count 3, waits again and destroys the effect.
            GameWorld.CreateEffect("cleaningLitter_effect", async (gameObject) =>
            {
                gameObject.transform.SetParent(world, false);
                gameObject.name = "cleaning_effect";
                gameObject.transform.position = litterPos;

                UnityArmatureComponent cleaningSpine = gameObject.transform.Find("effect/Armature").gameObject.GetComponent<UnityArmatureComponent>();
                if (cleaningSpine.anim.lastAnimationName != "扫除")
                {
                    cleaningSpine.anim.Play("扫除",5);
                }
                await TimerComponent.Instance.WaitAsync((long)(cleaningSpine.anim.Play("扫除",5).totalTime * 1000));
                cleaningEndAction?.Invoke();
                if (cleaningSpine.anim.lastAnimationName != "完成")
                {
                    cleaningSpine.anim.Play("完成", 3);
                }
                await TimerComponent.Instance.WaitAsync((long)(cleaningSpine.anim.Play("完成", 3).totalTime * 1000));
                UnityEngine.Object.Destroy(gameObject);
            });
        }

        /// <summary>
        /// Handler for "FightHeroDeath". It removes the player with the given id.
        /// </summary>
        public void RemoveRole(long lid)
        {
            PlayerComponent.Instance.Remove(lid);
        }

        /// <summary>
        /// 获取角色初始坐标系位置
        /// </summary>
        /// <returns></returns>
        private Vector3 GetWorldRoleTransform()
        {
            // Fixed spawn point for every visitor, whether new or reused.
            return new Vector3(-3370f, -2258f, 0f); 
        }


        /// <summary>
        /// 解除建筑升级特效
        /// </summary>
        /// <param name="builderID"></param>
        /// <param name="isSkipToNext"></param>
        /// <param name="effectEndAction"></param>
        public void CreateUnLockBuilderEffect(long builderID,bool isSkipToNext=true, Action effectEndAction= null)
        {
            // Blocks input, shrinks the building's three parts to zero and plays a sound. After 2
            // seconds it plays a second sound, destroys the effect and calls effectEndAction. The
            // parts then bounce back over 1.5 seconds, and the shield lifts only when that
            // finishes.
            UIShieldInput.Show();
            GameWorld.CreateEffect("builderUpGrade_effect", async (gameObject) =>
            {
                gameObject.transform.SetParent(world, false);
                gameObject.name = "builderUpGradeEffect";
                // The building must be in listUnlockBuilding, because its transforms are used
                // without a null check.
                BaseUnlockBuilding building = listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == builderID);
                gameObject.transform.localPosition = building.buildingTransform.localPosition;
                UnityArmatureComponent buiderUpGradeSpine = gameObject.transform.Find("effect/Armature").gameObject.GetComponent<UnityArmatureComponent>();
                if (buiderUpGradeSpine.anim.lastAnimationName != "newAnimation")
                {
                    buiderUpGradeSpine.anim.Play("newAnimation");
                }
                building.buildingTransform.localScale = Vector3.zero;
                building.rawOrSellPlace.localScale = Vector3.zero;
                building.productsPlace.localScale = Vector3.zero;
                AudioClip builidng_Repaire= Game.Scene.GetBundle<AudioClip>("builidng_(Repair)_aigei_com");
                SingleInstance<MusicManager>.Instance.PlayEffect(builidng_Repaire);
                await TimerComponent.Instance.WaitAsync(2000);
                AudioClip buildingEnd = Game.Scene.GetBundle<AudioClip>("buildingEnd");
                SingleInstance<MusicManager>.Instance.PlayEffect(buildingEnd);
                UnityEngine.Object.Destroy(gameObject);
                effectEndAction?.Invoke();


                building.buildingTransform.DOKill();
                building.rawOrSellPlace.DOScale(Vector3.one, 1.5f).SetEase(Ease.OutBounce);
                building.productsPlace.DOScale(Vector3.one, 1.5f).SetEase(Ease.OutBounce);
                building.buildingTransform.DOScale(Vector3.one, 1.5f).SetEase(Ease.OutBounce).OnComplete(()=> {
                    UIShieldInput.HIde();
                    // With isSkipToNext, the last entry of userCurUnlockBuilder picks the next
                    // building. The camera pans there and then clicks that building's button.
                    if (isSkipToNext && SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCurUnlockBuilder.Count > 0)
                    {
                        BaseUnlockBuilding nextBuilding = listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCurUnlockBuilder[SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCurUnlockBuilder.Count - 1].lId);
                        if (nextBuilding != null)
                        {
                            CameraViewMove(nextBuilding.buildingTransform.localPosition, () => {
                                nextBuilding.selfButton.onClick.Invoke();

                            });
                        }
                       
                    }
                });





            });
        }


        /// <summary>
        /// 让镜头移动到某个坐标系里
        /// </summary>
        /// <param name="vector"></param>
        public async void CameraView(Vector3 vector)
        {
            // Uses fixed bounds: x in [−2019, 2019] maps to [0, 1], so x 0 gives 0.5. The values
            // are not clamped and content scale is ignored. On completion the ScrollRect stays
            // disabled until something such as ResetCameraView enables it.
            await TimerComponent.Instance.WaitFrameAsync();
            selfView.StopMovement();
            selfView.enabled = false;

           
            UIShieldInput.Show();
            float outW = (vector.x + 2019.0f) / (4038.0f);
            float outH = (vector.y + 1883.0f) / (3766.0f);

            UnityEngine.Debug.Log(outW.ToString()+"==="+ outH.ToString());
            Vector2 movePos = new Vector2(outW, outH);
            UnityEngine.Debug.Log(movePos);
            Vector2 startpos = selfView.normalizedPosition;
            float time = Vector2.Distance(startpos, movePos);
            DOTween.To(() => startpos, x => startpos = x, movePos, time * 0.5f).SetEase(Ease.Linear).OnUpdate(() => { selfView.normalizedPosition = startpos; }).OnComplete(()=> {
                UIShieldInput.HIde();
            });
        }

        /// <summary>
        /// Restores scale 0.73, enables the ScrollRect and lifts the input shield.
        /// </summary>
        public void ResetCameraView()
        {
            content.localScale = new Vector3(0.73f, 0.73f, 1f);
            selfView.enabled = true;
            UIShieldInput.HIde();
        }

        /// <summary>
        /// Returns the transform as is unless it sits at its local origin. In that case it
        /// overwrites the transform's position with its Camera.main screen point and returns the
        /// same object.
        /// </summary>
        private Transform GetBuildingTransform(Transform transform)
        {
            if (transform.localPosition != Vector3.zero)
                return transform;

            Transform building = transform;
            Vector3 canvasPos = Camera.main.WorldToScreenPoint(building.position);
            building.position = canvasPos;
            return building;
        }

        public void AddBuildingListener(Action<BaseBuilding> action)
        {
            onClick += action;
        }

        public void RemoveBuildingListener(Action<BaseBuilding> action)
        {
            onClick -= action;
        }

        /// <summary>
        /// Resets the root's scale, not content's. It reads curBuilding, which only OnBuildingClick
        /// sets, so a building must have been clicked first.
        /// </summary>
        public void ResetScale()
        {
            selfView.enabled = true;
            transform.localScale = Vector3.one;
            if (curBuilding.cg != null)
            {
                curBuilding.cg.alpha = 0f;
            }
        }
        #endregion

        #region 玩家脚本区域
        /// <summary>
        /// 此方法给玩家  或者  小人做出位置的计算处理
        /// </summary>
        public void FindPath(Transform movePlayer, UnityArmatureComponent armature, Vector3 targetPos,Action moveEndAction, float speed = 1f, bool nextSetFlipX = false)
        {

            // Converts both points to grid nodes and asks MapHelper for a route. A non-empty route
            // is followed as a Catmull-Rom curve lasting distance × 0.01 ÷ speed, so 800 takes 8
            // seconds at speed 1.
            NodeItem startPos = SingleInstance<MapHelper>.Instance.LocalObjectToNode(movePlayer.localPosition, false);
            NodeItem endPos = SingleInstance<MapHelper>.Instance.LocalObjectToNode(targetPos, false);
            RolePath pathDat = SingleInstance<MapHelper>.Instance.FindPath(new Vector2Int(startPos.x, startPos.y), new Vector2Int(endPos.x, endPos.y));
            
            List<Vector3> path = new List<Vector3>();
            foreach (var item in pathDat.path)
            {
                path.Add(new Vector3(item.x, item.y, 0));
            }
            if (path.Count > 0)
            {
                SelfOnNextPoint(movePlayer, armature, path[0], nextSetFlipX);
                movePlayer.DOLocalPath(path.ToArray(), pathDat.distance * 0.01f / speed, PathType.CatmullRom, PathMode.TopDown2D).OnWaypointChange(index =>
                {
                    // Guards the index so a waypoint index past the end of the path array is never
                    // read.
                    if (index < pathDat.path.Length)
                        SelfOnNextPoint(movePlayer, armature, pathDat.path[index], nextSetFlipX);
                }).OnComplete(() =>
                {
                    
                    if (moveEndAction != null)
                    {
                        moveEndAction();
                    }
                });
            }
            else
            {
                //只是单纯的一个玩家目标点移动
                float distance = Vector3.Distance(movePlayer.localPosition, targetPos);
                // With no route, the player moves straight at 80 units per second, so 400 units
                // takes 5 seconds at speed 1.
                float time = distance /80;
                SelfOnNextPoint(movePlayer, armature, targetPos, nextSetFlipX);
                movePlayer.DOLocalMove(targetPos, time / speed).OnComplete(() =>
                {
                    
                    if (moveEndAction != null)
                    {
                        moveEndAction();
                    }
                });
            }
        }

        /// <summary>
        /// 动画判断灵活
        /// </summary>
        /// <param name="movePlayer"></param>
        /// <param name="armature"></param>
        /// <param name="nextPos"></param>
        /// <param name="nextSetFlipX">为优先按照某个方向改变正确动画</param>
        public void SelfOnNextPoint(Transform movePlayer, UnityArmatureComponent armature, Vector3 nextPos, bool nextSetFlipX = false)
        {

            // Moving left sets the flip to nextSetFlipX, and moving right or staying at the same x
            // sets it to the opposite. With the default false, only rightward moves are flipped.
            if (nextPos.x < movePlayer.localPosition.x)
            {
                //动画左
                armature.SetFlipX(nextSetFlipX);
            }
            else
            {
                //动画右
                armature.SetFlipX(!nextSetFlipX);
            }
        }
        /// <summary>
        /// Faces by mirroring the parent: moving left sets scale (1, 1, 1) and otherwise (−1, 1,
        /// 1). This overwrites any other parent scale.
        /// </summary>
        public void ParentOnNextPoint(Transform movePlayer, Vector3 nextPos)
        {
            if (nextPos.x < movePlayer.localPosition.x)
            {
                //动画左
                movePlayer.parent.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                //动画右
                movePlayer.parent.localScale = new Vector3(-1, 1, 1);
            }
        }

        #endregion

        #region 建筑脚本区域
        /// <summary>
        /// Stores the building first and notifies listeners one frame later, so they see
        /// curBuilding already set.
        /// </summary>
        private async  void OnBuildingClick(BaseBuilding building)
        {
            curBuilding = building;
            await TimerComponent.Instance.WaitFrameAsync();
            onClick?.Invoke(building);
        }

        #region 移动算法

        /// <summary>
        /// 这个方法最终计算以目标点移动的目标坐标
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        private Vector2 CenterPoint(RectTransform target)
        {
            // 这里拿到了2个组件,第一个是content ,第二个是按第一个物体的爸爸Viewpoint
            RectTransform parent1 = content.GetComponent<RectTransform>();
            // Works out the normalized scroll position that puts the target's rect center at the
            // viewport's center.
            RectTransform parent2 = parent1.parent.GetComponent<RectTransform>();
            RectTransform rt = parent1.GetComponent<RectTransform>();


            //目标物体在content世界第一次偏移位置  Clear_Pivot_Offset(target)目标在含(brith + anger+pivot)当前坐标系坐标 InverseTransformPoint 目标在content下的零坐标系坐标
            // 个人理解Clear_Pivot_Offset(target)是目标在编辑器中显示的坐标位置
            //  InverseTransformPoint 是目标物理世界坐标系下的坐标
            //用上述理解得到的变相是目标物理世界坐标系下的坐标更新为编辑器坐标后 得到移动偏移
            Vector3 p1 = rt.InverseTransformPoint(Clear_Pivot_Offset(target));
            // p2 is the vector from the target's center to the viewport's center, expressed in
            // content space.
            Vector3 p2 = rt.InverseTransformPoint(Clear_Pivot_Offset(parent2)) - p1;
            //content - viewpoint 的高宽差
            float moveH = parent1.rect.height - parent2.rect.height;
            float moveW = parent1.rect.width - parent2.rect.width;

            //偏移量与高宽差的比例
            var x = p2.x / moveW;
            // Dividing by the scrollable span gives normalized units. For example, content 4000
            // wide with a viewport of 1000 gives 3000, and a target 600 right of center gives
            // −0.2.
            var y = p2.y / moveH;
            //这个值是 滑动条系统的归一化处理,这样我计算X,Y的真是坐标系的比例
            Vector2 f = new Vector2(x, y);
            // Subtracting the offset moves the normalized position toward the target, then each
            // axis is clamped to [0, 1]. In the example above, x rises by 0.2.
            Vector2 curPos = transform.GetComponent<ScrollRect>().normalizedPosition - f;

            return new Vector2(Mathf.Clamp01(curPos.x), Mathf.Clamp01(curPos.y));

        }




        /// <summary>
        /// 小方法矫正目标位置
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        private Vector3 Clear_Pivot_Offset(RectTransform rec)
        {
            // Shifts from the pivot to the rect center. For example, pivot (0, 0) with size 100×50
            // gives an offset of (50, 25). The parent then converts this to world space, so the
            // rect needs a parent.
            Vector3 offset = new Vector3(
                (0.5f - rec.pivot.x) * rec.rect.width,
                (0.5f - rec.pivot.y) * rec.rect.height, 0);
            Vector3 targetPos = rec.localPosition + offset;
            return rec.parent.TransformPoint(targetPos);
        }
        #endregion 移动算法

        #region 界面切换
        public void EnterBuildingSelected(long lBuildingId)
        {
            foreach (BaseBuilding item in listBuilding)
            {
                if (item.lBaseBuildId == lBuildingId)
                {
                    // Only the matching building shows its menu and accepts events. Every other
                    // building hides its menu and blocks both kinds of events.
                    item.ShowMenu();
                    item.SetSelfEventAvailable(true);
                    item.SetItemEventAvailable(true);
                }
                else
                {
                    item.HideMenu();
                    item.SetSelfEventAvailable(false);
                    item.SetItemEventAvailable(false);
                }
            }
            // Scrolling stays off until ExitBuildingSelected enables it.
            selfView.StopMovement();
            selfView.enabled = false;



        }

        public void ExitBuildingSelected()
        {
            // Enables scrolling and restores events on every building, hiding all menus.
            selfView.enabled = true;
            foreach (BaseBuilding item in listBuilding)
            {
                item.SetSelfEventAvailable(true);
                item.SetItemEventAvailable(true);
                item.HideMenu();
            }
        }
        public void Hide()
        {
            // Disables interaction before deactivating, and Show reverses the steps in the
            // opposite order.
            cg.interactable = false;
            cg.alpha = 0f;
            transform.gameObject.SetActive(false);
        }

        public void Show()
        {
            transform.gameObject.SetActive(true);
            cg.interactable = true;
            cg.alpha = 1f;
        }

        #endregion 界面切换

        #region 角色的移动
        /// <summary>
        /// 战斗结束可触发交互事件
        /// </summary>
        public void FightEnd()
        {
            // Clears the fight flag.
            isFightEvent = false;

        }
        /// <summary>
        /// 把世界坐标转换为world物体下的本地坐标
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Vector2 WorldToLocalVector(Vector3 point)
        {
            // Converts into world's local space and returns a Vector2, dropping z.
            return world.InverseTransformPoint(point);
        }


        /// <summary>
        /// 这个方法主要是计算离自己最近的物体
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public BaseBuilding FindCurBuilding( Vector3 point)
        {
            // point must be in world's local space. The list must not be empty. The scan keeps the
            // strictly nearest target, so on ties the earlier building wins.
            BaseBuilding curMinb = listBuilding[0];
            float minDis = Vector2.Distance(point, WorldToLocalVector(curMinb.target.position));
            foreach (BaseBuilding item in listBuilding)
            {
                float dis = Vector2.Distance(WorldToLocalVector(item.target.position), point);
                if (dis < minDis)
                {
                    minDis = dis;
                    curMinb = item;
                }
            }

            return curMinb;
        } 
        #endregion
    }
    #endregion

}
