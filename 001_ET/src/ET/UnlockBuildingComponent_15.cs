/*
 * Runs the fishing building with id 15. Once the user has an unlock record for this id, each
 * Update call runs production through OperationBuildingFabricate and moves a character between a
 * fixed fishing spot and other buildings. Awake must run first, because FindComponent finds the
 * scene children, the base record and the labels that RegComponentEvent and Update use. The
 * character's behaviour is a small state machine held in isFishing, isMoving and curAnim. Update
 * starts a new trip only while both flags are false, FindPath callbacks clear isMoving, and
 * Fishing steps through the rod clips each time the current one stops.
 */
using ClientProtocol;
using DragonBones;
using ET;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace ET
{
    //钓鱼
    public class UnlockBuildingComponent_15 : BaseUnlockBuilding
    {
        /// <summary>
        /// Root of the walking character; Update finds it again by the name "fishing" if it is
        /// null.
        /// </summary>
        private Transform movePlayer;//移动的人物

        /// <summary>
        /// Local position the character walks to before it sits down to fish; it is read once in
        /// FindComponent.
        /// </summary>
        private Vector3 fishingTarget;//钓鱼的点

        /// <summary>
        /// Set only by the arrival callback at fishingTarget, and cleared when a catch roll sends
        /// the character away.
        /// </summary>
        private bool isFishing;//钓鱼
        /// <summary>
        /// True from the start of a FindPath trip until its arrival callback ends; it stops Update
        /// from starting a second path on later frames.
        /// </summary>
        private bool isMoving;//移动中

        /// <summary>
        /// Name of the last clip asked for through SelfPlayAnim; Fishing switches on it to pick the
        /// next clip.
        /// </summary>
        private string curAnim;//当前动画

        /// <summary>
        /// The callback is stored before the lookups, and FindComponent must finish before
        /// RegComponentEvent, which adds listeners to selfButton and OperationBtn.
        /// </summary>
        public void Awake(System.Action<BaseUnlockBuilding> callback)
        {
            onUnlockBuildingClick = callback;
            FindComponent();
            RegComponentEvent();
        }

        /// <summary>
        /// 找到相关组件
        /// </summary>
        private void FindComponent()
        {
            // Set first because the Find lambdas below match records against this id.
            lBaseUnlockBuildId = 15;

            transform = this.GetParent<World>().GameObject.transform;
            buildingTransform = transform.Find("UnlockBuilding");
            target = transform.Find("target");
            rawOrSellPlace = transform.Find("rawOrSellPlace");
            productsPlace = transform.Find("productsPlace");
            selfButton = transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
            buildingImg = transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");

            nullImg = selfButton.transform.Find("nullImg");

            curStage = nullImg.transform.Find("curStage");
            stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
            stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();

            //解锁建筑基础数据
            baseBuildingDate = Cache.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
            //找建筑解锁信息
            UserBuilderUnlock findBuildingUnlock = Cache.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t =>t.lId == lBaseUnlockBuildId);
            // The locked or unlocked look depends only on whether the user's unlock list has an
            // entry with this id.
            if (findBuildingUnlock != null)
            {
                //已解锁
                BuildingUnlockSet(true);

            }
            else
            {
                //未解锁
                BuildingUnlockSet(false);
            }
            // DragonBones armature of the character; SelfPlayAnim and Fishing read and drive its
            // anim.
            worker = transform.Find("fishing/Armature").GetComponent<UnityArmatureComponent>();

            movePlayer = transform.Find("fishing");
            // Taken as localPosition, so FindPath gets a point in the parent's space, like the
            // target.localPosition values in Update.
            fishingTarget = transform.Find("fishingTarget").localPosition;

            fabricateTime = buildingImg.transform.Find("fabricateTime");
            fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            OperationBtn = buildingImg.GetComponent<Button>();
            isOperation = false;

            unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();

            // Needs baseBuildingDate to be found above, or this access throws; for example,
            // unlockUserLevel 12 shows "12级".
            unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel.ToString() + "级";
            unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
        }

        //建筑组件专属的建筑解锁设置
        public override void SelfBuildingUnlockSet()
        {
            
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitSet()
        {
            // Hides every child of both places, and then the character, so nothing shows until
            // Update turns the character on again.
            if (rawOrSellPlace.childCount > 0)
            {
                for (int i = 0; i < rawOrSellPlace.childCount; i++)
                {
                    rawOrSellPlace.GetChild(i).gameObject.SetActive(false);
                }
            }
            if (productsPlace.childCount > 0)
            {
                for (int i = 0; i < productsPlace.childCount; i++)
                {
                    productsPlace.GetChild(i).gameObject.SetActive(false);
                }
            }
            movePlayer.gameObject.SetActive(false);
        }

        private void RegComponentEvent()
        {
            // Both the unlock button and the building icon send their clicks to the same handler.
            selfButton.onClick.AddListener(OnUnlockBuildingClick);
            OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Passes this component to the callback given to Awake; nothing happens if that
            // callback is null.
            onUnlockBuildingClick?.Invoke(this);
        }

        /// <summary>
        /// 钓鱼
        /// </summary>
        private void Fishing()
        {
            // Moves to the next clip only after the armature stops playing. The chain is "坐" once,
            // "甩钩" once, "钓鱼待机" a random number of times from Rand(5, 20), "收杆" once, and then
            // either leave or cast again.
            if (!worker.anim.isPlaying)
            {
                switch (curAnim)
                {
                    case "坐":
                        SelfPlayAnim("甩钩", 1);
                        break;
                    case "甩钩":
                        // The random play count sets how long the character waits before pulling
                        // in the rod.
                        SelfPlayAnim("钓鱼待机", RandomHelper.Rand(5, 20));
                        break;
                    case "钓鱼待机":
                        SelfPlayAnim("收杆", 1);
                        break;
                    case "收杆":
                        //概率
                        if (RandomHelper.Rand(0, 10) == 1)
                        {
                            // Leaving clears isFishing and sets isMoving, so Update neither calls
                            // Fishing nor starts a new trip while the walk is under way.
                            isFishing = false;
                            isMoving = true;
                            SelfPlayAnim("走", -1);
                            //随机点
                            long nextBuilidngId = RandomHelper.Rand(1, 21);

                            // Relies on listUnlockBuilding having an entry for each id the draw
                            // can give; Find returns null for a missing id, and reading .target
                            // then throws.
                            FindPath(movePlayer, worker, UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == nextBuilidngId).target.localPosition, async () =>
                            {
                                SelfPlayAnim("待机");
                                
                                // The character idles on "待机" for 5000 ms before isMoving is
                                // cleared and Update may choose its next trip.
                                await TimerComponent.Instance.WaitAsync(5000);

                                isMoving = false;
                            }, nextSetFlipX:false);

                        }
                        else
                        {
                            SelfPlayAnim("甩钩", 1);
                        }
                        break;
                }
            }
        }

        public void Update()
        {
            // This lookup runs on every call, so the character first appears on the first Update
            // after the unlock record is added.
            ClientProtocol.UserBuilderUnlock findBuildingUnlock = Cache.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
            if (findBuildingUnlock == null)
            {
                //未解锁
                return;
            }
            //已解锁
            OperationBuildingFabricate(findBuildingUnlock);

            // Finds the character again by name in case the reference was lost.
            if (movePlayer == null)
            {
                movePlayer = transform.Find("fishing");
            }
            
            if (!movePlayer.gameObject.activeSelf)
            {
                movePlayer.gameObject.SetActive(true);
            }
            
            // A new trip is chosen only when the character is neither fishing nor walking or
            // waiting after a walk.
            if (!isFishing && !isMoving)
            {
                // When this draw returns 1 the character wanders to a random building; any other
                // value sends it to fish.
                if (RandomHelper.Rand(0, 1) == 1)
                {
                    isMoving = true;
                    //进行移动
                    SelfPlayAnim("走", -1);

                    //随机点
                    long nextBuilidngId = RandomHelper.Rand(1, 21);

                    FindPath(movePlayer, worker, UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == nextBuilidngId).target.localPosition, async () =>
                    {
                        SelfPlayAnim("待机");

                        await TimerComponent.Instance.WaitAsync(5000);
                        
                        isMoving = false;
                    }, nextSetFlipX:false);
                }
                else
                {
                    // isMoving is set before FindPath starts, so frames during the walk skip this
                    // branch.
                    isMoving = true;
                    //进行钓鱼

                    SelfPlayAnim("走", -1);

                    // On arrival the character faces the other way, sits with one play of "坐" and
                    // becomes fishing, so the next Update hands control to Fishing.
                    FindPath(movePlayer, worker, fishingTarget, () =>
                    {
                        isFishing = true;
                        worker.SetFlipX(true);
                        SelfPlayAnim("坐", 1);
                        isMoving = false;
                    },nextSetFlipX:false);                   
                }
            }
            else
            {
                if (isFishing)
                {
                    Fishing();
                }
            }                 
        }

        //使用此方法进行播放动画，确保动作有完整播放完毕
        private void SelfPlayAnim(string name, int playTimes = -1)
        {
            // Play is called only when the name differs from the last clip, so a looping clip
            // asked for again is not restarted. curAnim is still updated either way.
            if (worker.anim.lastAnimationName != name)
            {
                worker.anim.Play(name, playTimes);
            }

            curAnim = name;
        }
    }
}
