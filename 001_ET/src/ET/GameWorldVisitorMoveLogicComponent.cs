/*
 * Runs one visitor in the game world as a per-frame state machine. Update shows or hides the
 * visitor depending on whether it is on camera, counts down the speech bubble, and then advances
 * buyState through the handler chosen by the visitor type. Movement uses DOTween paths built by
 * FindPath, whose completion callbacks move the state forward, while isStopChange and
 * isOperationBuy pause the per-frame logic. Task visitors walk through their target buildings in
 * order, queue at each one and are served through OperationBuySet and OperationBuy, which pay
 * silver through a server request and may add a rating. Other visitors wander to random buildings,
 * and both kinds end in MoveOut, which walks to an exit and removes the visitor.
 */
using System;
using System.Collections.Generic;
using Game;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace ET
{
    /// <summary>
    /// transform must be assigned before Awake runs, because Awake finds its child objects under
    /// it. The parent Player must also carry a GameWorldVisitorComponent, since every later step
    /// reads visitor data and the animation component through it.
    /// </summary>
    public class GameWorldVisitorMoveLogicComponent : Entity
    {
        public Transform transform;

        /// <summary>
        /// Selects the animation that PlayCurAnimation plays. Each state change sets this first and
        /// then calls PlayCurAnimation.
        /// </summary>
        private StateType curRunType;

        private GameWorldVisitorComponent roleComponent;

        private GameObject role;

        private GameObject nick;

        private TextMesh state;

        private TextMesh appraise;

        private Transform buyTime;

        private Image buyTimeValue;

        /// <summary>
        /// Multiplier on movement and animation speed. It is 1 normally and set to 2 when the
        /// visitor flees; MoveOut also reads the value 2 to pick the first exit.
        /// </summary>
        private int speed = 1;

        /// <summary>
        /// Seconds spent in the current waiting state, added from Time.deltaTime each frame and
        /// reset to 0 on arrival or on timeout.
        /// </summary>
        private float fTime;

        /// <summary>
        /// Maps each target building id of a task visitor to the transform it walks to. It stays
        /// empty for other visitor types, and OperationMoveToSell skips any id that is missing from
        /// it.
        /// </summary>
        public Dictionary<long, Transform> targetDic;

        public List<string> unHaveSell = new List<string>
        {
            "什么都没有还开什么店啊",
            "一点都不剩了，好伤心啊",
            "气死了，什么都没抢到。",
            "再也不来，要什么没什么"
        };

        /// <summary>
        /// Complaint lines; OperationWaitBuy shows one at random when a queued visitor gives up
        /// after waiting too long.
        /// </summary>
        public List<string> waitLongTime = new List<string>
        {
            "怎么还没轮到我，走了走了",
            "这么多人排队，等到猴年马月",
            "气死了，什么都没抢到。"
        };

        /// <summary>
        /// Warning lines shown when UIMainCompent reports isMammonIn; the visitor then switches to
        /// speed 2 and leaves.
        /// </summary>
        public List<string> warningAppraise = new List<string>
        {
            "怎么还有野猪，没人管管吗？？？",
            "有野猪呀，快溜快溜",
            "救命!!救命!!!"
        };

        public BuyState buyState;

        /// <summary>
        /// Returns to the buy-start state each time a building is finished or skipped.
        /// </summary>
        private List<Vector3> path = new List<Vector3>();

        /// <summary>
        /// Building ids a task visitor must visit, in the order they arrived in targetBuilding;
        /// curNeedInex walks this list.
        /// </summary>
        private List<long> needItem = new List<long>();

        private List<Transform> sellItem = new List<Transform>();

        private int buyCount;

        /// <summary>
        /// Index of the next entry in needItem. It is incremented right after a walk starts, so
        /// while the visitor waits, the current building is needItem[curNeedInex - 1].
        /// </summary>
        private int curNeedInex;

        /// <summary>
        /// Spawn point, offset once in Awake by AddPos. InitMove teleports the visitor here before
        /// its first walk.
        /// </summary>
        private Vector3 initPos = new Vector3(-3370, -1820, 0);

        /// <summary>
        /// First destination after spawning; arriving here moves the visitor into the buy-start
        /// state.
        /// </summary>
        private Vector3 VillageInitPos = new Vector3(-2130, -1360, 0);
        /// <summary>
        /// Exit points for MoveOut. A fleeing visitor always takes index 0; otherwise an entry is
        /// picked at random.
        /// </summary>
        private List<Vector3> outPosList = new List<Vector3>()
        {
            new Vector3(-3400, -2400, 0),
            new Vector3(400, 3100, 0),
            new Vector3(3400, 1300, 0),
        };

        private int curSit;

        /// <summary>
        /// 被人选中的节点
        /// </summary>
        private List<NodeItem> beCheckNode = new List<NodeItem>();

        /// <summary>
        /// While true, Update returns before any buy or move logic. FindPath's completion callback
        /// sets it back to false.
        /// </summary>
        private bool isStopChange;


        /// <summary>
        /// While true, Update calls OperationBuy each frame in place of the normal state handlers;
        /// OperationBuySet sets it and OperationBuy clears it when the sale ends.
        /// </summary>
        private bool isOperationBuy;

        private long curOperationBuyBuilding;

        /// <summary>
        /// Full sell duration read from the building's sellTime, not scaled by world speed; it is
        /// the divisor for the progress bar fill.
        /// </summary>
        private long OperationBuyTime;

        /// <summary>
        /// Timestamp at which the current sale ends, compared against TimeFunc.GetTimeStamp each
        /// frame.
        /// </summary>
        private long OperationBuyEndTime;

        /// <summary>
        /// Seconds left before the speech bubble hides. Negative means no countdown is running.
        /// </summary>
        private float appraiseShowTime;

        /// <summary>
        /// Last animation name chosen by PlayCurAnimation. OnNextPoint reads it to decide how to
        /// turn the visitor.
        /// </summary>
        private string animName;

        public void Awake()
        {
            // The visitor component must already exist on the Player, because the armature and
            // visitor data are read from it here and in every later step.
            roleComponent = this.GetParent<Player>().GetComponent<GameWorldVisitorComponent>();
            
            role = roleComponent.animComponent.armature.transform.gameObject;
            nick = transform.Find("role/nick").gameObject;
            state = transform.Find("role/state").GetComponent<TextMesh>();
            appraise = transform.Find("role/appraiseBg/appraise").GetComponent<TextMesh>();
            buyTime = transform.Find("buyTimeBg");
            buyTimeValue = buyTime.Find("time").GetComponent<Image>();
            // The sale progress bar starts hidden and is shown only by OperationBuySet.
            buyTime.gameObject.SetActive(false);
            buyState = BuyState.初始化;
            // Builds targetDic and needItem from the visitor data before the first Update, which
            // may read them.
            SetVisitorMoveDate();
            // Random jitter so visitors spawned together do not stack on the same spot. With an
            // offset of (5, 300), a start of (-3370, -1820) becomes (-3365, -1520).
            initPos += AddPos();
            // Hides the speech bubble and sets appraiseShowTime to -1, so no countdown runs at
            // start.
            AppraiseSet();
        }

        /// <summary>
        /// Replaces the spawn, village and exit points. If called after Awake, the new initPos is
        /// used as given, without the AddPos offset that Awake adds.
        /// </summary>
        public void SetMovePos(Vector3 initPos, Vector3 VillageInitPos, List<Vector3> outPosList)
        {
            this.initPos = initPos;
            this.VillageInitPos = VillageInitPos;
            this.outPosList = outPosList;
        }

        private void SetVisitorMoveDate()
        {
            targetDic = new Dictionary<long, Transform>();
            // Only the two task visitor types get targets. Any other type keeps both collections
            // empty and follows the random wandering flow.
            switch (roleComponent.dateComponent.Data.visitorType)
            {
                case ClientProtocol.VisitorType.完成桌面任务:
                case ClientProtocol.VisitorType.完成心愿单任务:
                    foreach (var itemId in roleComponent.dateComponent.Data.targetBuilding)
                    {
                        // Dictionary.Add throws if targetBuilding repeats an id. Each id must also
                        // match an unlocked building in listUnlockBuilding, because the result of
                        // Find is dereferenced directly.
                        targetDic.Add(itemId, UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == itemId).target);
                        needItem.Add(itemId);
                    }

                    break;
                default:
                    break;
            }
        }

        public void Update()
        {
            // A viewport coordinate outside 0..1 on either axis means the visitor is off screen.
            // In that case, or when the world view is not active, the body, nickname and state
            // label are hidden while the logic keeps running.
            Vector3 infoPos = Camera.main.WorldToViewportPoint(transform.position);
            if (infoPos.x < 0f || infoPos.x > 1f || infoPos.y < 0f || infoPos.y > 1f ||
                UIMainCompent.Instance.isInWorld == false)
            {
                // The activeSelf checks keep SetActive from being called on every frame when
                // nothing changes.
                if (role.activeSelf)
                {
                    role.SetActive(false);
                }

                if (nick.activeSelf)
                {
                    nick.SetActive(false);
                }

                if (state.gameObject.activeSelf)
                {
                    state.gameObject.SetActive(false);
                }
            }
            else
            {

                if (!role.activeSelf)
                {
                    role.SetActive(true);
                }

                if (!nick.activeSelf)
                {
                    nick.SetActive(true);
                }

                if (!state.gameObject.activeSelf)
                {
                    state.gameObject.SetActive(true);
                }
            }

            // The bubble countdown runs before the early returns below, so a bubble shown while
            // leaving or walking still hides on time.
            if (appraiseShowTime > 0)
            {
                appraiseShowTime -= Time.deltaTime;
                if (appraiseShowTime <= 0)
                {
                    AppraiseSet();
                }
            }

            // Once MoveOut has set the leaving-in-progress state, all further logic stops here,
            // which keeps MoveOut from starting a second exit path.
            if (buyState == BuyState.离开中)
            {
                return;
            }

            

            if (isStopChange)
            {
                return;
            }

            if (isOperationBuy)
            {
                OperationBuy();
                return;
            }
            // Only the two task types use the queued purchase flow; every other type, including an
            // unknown one, wanders to random buildings.
            switch (roleComponent.dateComponent.Data.visitorType)
            {
                case ClientProtocol.VisitorType.无任务:
                    UnNeedVisitorMove();
                    break;
                case ClientProtocol.VisitorType.完成桌面任务:
                case ClientProtocol.VisitorType.完成心愿单任务:
                    OperationVisitorMove();
                    break;
                default:
                    UnNeedVisitorMove();
                    break;
            }
        }

        private void TaskVisitorMove()
        {
            
        }


        private void WishVisitorMove()
        {
            
        }

        private void VisitorMove()
        {
            
        }

        /// <summary>
        /// State machine for visitors without a task. They spawn, walk to a random building, wait
        /// at it, and then either leave or pick another building. States with no case here, such as
        /// walking to a building, are moved on by path callbacks.
        /// </summary>
        private void UnNeedVisitorMove()
        {
            switch (buyState)
            {
                case BuyState.初始化:
                    InitMove();
                    break;
                case BuyState.开始采购:
                    // Checked on every purchase round, so a visitor already at a building flees as
                    // soon as the flag turns on.
                    if (UIMainCompent.Instance.isMammonIn)
                    {
                        AppraiseSet(true, warningAppraise[RandomHelper.Rand(0, warningAppraise.Count - 1)]);
                        speed = 2;
                        buyState = BuyState.离开;
                        return;
                    }
                    long needId;
                    // Picks a random building the player has unlocked. With none unlocked, a
                    // random id from RandomHelper.Rand(1, 21) is used, and that id must still
                    // match an entry in listUnlockBuilding because the Find result is
                    // dereferenced.
                    if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Count > 0)
                    {
                        needId = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks[
                            RandomHelper.Rand(0, SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Count - 1)].lId;
                    }
                    else
                    {
                        needId = RandomHelper.Rand(1, 21);
                    }
                    
                    var target = UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == needId).target;
                    curRunType = StateType.Walking;
                    PlayCurAnimation();
                    buyState = BuyState.前往售货处;
                    // The state is set before the walk starts, so Update falls through this switch
                    // while walking. MoveToSellPlaceEnd then moves the visitor on to waiting.
                    FindPath(target.localPosition, MoveToSellPlaceEnd, true);
                    break;
                case BuyState.等待购买:
                    // Every 5 seconds of waiting, a roll of 0 from RandomHelper.Rand(0, 3) sends
                    // the visitor away; any other roll starts a new purchase round, so a wandering
                    // visitor hops between buildings until a leave roll or a flee.
                    fTime += Time.deltaTime;
                    if (fTime > 5f)
                    {
                        fTime = 0;
                        if (RandomHelper.Rand(0, 3) == 0)
                        {
                            buyState = BuyState.离开;
                            return;
                        }
                        buyState = BuyState.开始采购;
                    }

                    break;
                case BuyState.离开:
                    MoveOut();
                    break;
            }
        }

        /// <summary>
        /// State machine for task visitors. Each round walks to the next needed building, waits in
        /// its queue until served or timed out, and then moves on. Both the buy-start and
        /// purchase-done states start the next round, so finishing one building leads straight into
        /// the next.
        /// </summary>
        private void OperationVisitorMove()
        {
            switch (buyState)
            {
                case BuyState.初始化:
                    InitMove();
                    break;
                case BuyState.开始采购:
                case BuyState.购买完成:
                    if (UIMainCompent.Instance.isMammonIn)
                    {
                        AppraiseSet(true, warningAppraise[RandomHelper.Rand(0, warningAppraise.Count - 1)]);
                        speed = 2;
                        buyState = BuyState.离开;
                        return;
                    }
                    // All needed buildings have been visited, so the visitor leaves. With an empty
                    // needItem this happens on the first round.
                    if (curNeedInex > needItem.Count - 1)
                    {
                        buyState = BuyState.离开;
                        return;
                    }
                    // Frees the node reserved at the previous building before reserving the next
                    // one.
                    ClearCheackNode();
                    OperationMoveToSell(needItem[curNeedInex]);
                    // The index advances even when OperationMoveToSell finds no target, so a
                    // missing building is skipped on the next frame.
                    curNeedInex ++;
                    break;
                case BuyState.等待购买:
                    // Reads the previous index because curNeedInex was already advanced when the
                    // walk began.
                    OperationWaitBuy(needItem[curNeedInex - 1]);
                    break;
                case BuyState.离开:
                    MoveOut();
                    break;
            }
        }

        /// <summary>
        /// Puts a spawned visitor on the map after a random delay. The delay is at most 60000 /
        /// wordSpeed milliseconds, so with wordSpeed 2 it is up to 30000 ms.
        /// </summary>
        private async void InitMove()
        {
            // Both flags are set before the await. The intermediate state and isStopChange keep
            // Update from calling InitMove again during the delay.
            isStopChange = true;
            buyState = BuyState.初始化中;
            float wordSpeed = 60000f / UIWorldComponent.Instance.wordSpeed;
            await TimerComponent.Instance.WaitAsync(RandomHelper.Rand(0, (int)wordSpeed));
            curRunType = StateType.Walking;
            PlayCurAnimation();
            // The visitor is teleported to the spawn point only after the delay, so it appears
            // there just as its walk begins.
            transform.localPosition = initPos;
            FindPath(VillageInitPos, () =>
            {
                
                isStopChange = false;
                curRunType = StateType.Idle;
                PlayCurAnimation();
                // isStopChange is cleared in FindPath's completion as well; the visitor idles
                // until the next Update starts shopping.
                buyState = BuyState.开始采购;
            });
        }

        private void MoveToSellPlace(long needId)
        {
        }

        /// <summary>
        /// Arrival at a building: the visitor idles, its wait timer restarts from 0, and any bubble
        /// is hidden.
        /// </summary>
        private void MoveToSellPlaceEnd()
        {
            curRunType = StateType.Buy;
            PlayCurAnimation();
            buyState = BuyState.等待购买;
            fTime = 0;
            AppraiseSet();
        }

        private void VisitorBuy(long needId)
        {
            if (fTime > 10f)
            {
                if (roleComponent.dateComponent.Data.needProducts.Find(t => t.lId == needId).count > 0)
                {
                    buyState = BuyState.购买完成;
                    AppraiseSet(true, unHaveSell[RandomHelper.Rand(0, unHaveSell.Count - 1)]);
                    return;
                }
            } 
            if (targetDic.TryGetValue(needId, out var target))
            {
                curRunType = StateType.Buy;
                PlayCurAnimation();
                OnNextPoint(target.localPosition);
                buyState = BuyState.等待购买;
                AppraiseSet();
                fTime += Time.deltaTime;
                
                sellItem.Clear();
                for (int i = 0; i < target.parent.childCount; i++)
                {
                    if (target.parent.GetChild(i).gameObject.activeInHierarchy)
                    {
                        sellItem.Add(target.parent.GetChild(i));
                    }
                }
                if (sellItem.Count < 1)
                {
                    return;
                }
                buyCount = roleComponent.dateComponent.Data.needProducts.Find(t => t.lId == needId).count;
                if (sellItem.Count < buyCount)
                {
                    buyCount = sellItem.Count;
                }
                for (int i = 0; i < buyCount; i++)
                {
                    sellItem[i].gameObject.SetActive(false);
                    roleComponent.dateComponent.Data.needProducts.Find(t => t.lId == needId).count -= 1;
                    UIWorldComponent.Instance.CreateGolden(sellItem[i],
                        SingleInstance<Cache>.Instance.baseData.ListBaseVillagerProducts.Find(t => t.lId == needId)
                            .price);
                }
                if (roleComponent.dateComponent.Data.needProducts.Find(t => t.lId == needId).count <= 0)
                {
                    buyState = BuyState.购买完成;
                    var temp = SingleInstance<Cache>.Instance.baseData.ListBaseVillagerProducts
                        .Find(t => t.lId == needId).appraise;
                    AppraiseSet(true, temp[RandomHelper.Rand(0, temp.Count - 1)]);
                    targetDic.Remove(needId);
                }
            }
        }

        private void VisitorFindSeating(long needId)
        {
            if (fTime > 10f)
            {
                if (roleComponent.dateComponent.Data.needProducts.Find(t => t.lId == needId).count > 0)
                {
                    buyState = BuyState.购买完成;
                    AppraiseSet(true, unHaveSell[RandomHelper.Rand(0, unHaveSell.Count - 1)]);
                    return;
                }
            }
                
            if (buyState == BuyState.入座)
            {
                return;
            }

            if (targetDic.TryGetValue(needId, out var target))
            {
                curRunType = StateType.Idle;
                PlayCurAnimation();
                OnNextPoint(target.localPosition);
                buyState = BuyState.等待入座;
                AppraiseSet();
                fTime += Time.deltaTime;
                
                sellItem.Clear();
                for (int i = 0; i < target.parent.childCount; i++)
                {
                    if (target.parent.GetChild(i).GetChild(0).gameObject.activeSelf)
                    {
                        sellItem.Add(target.parent.GetChild(i));
                    }
                }
                if (sellItem.Count < 1)
                {
                    return;
                }
                fTime = 0;
                buyState = BuyState.入座;
                curSit = RandomHelper.Rand(0, sellItem.Count - 1);
                sellItem[curSit].GetChild(0).gameObject.SetActive(false);
                curRunType = StateType.Walking;
                PlayCurAnimation();
                FindPath(sellItem[curSit].localPosition + sellItem[curSit].GetChild(0).localPosition,
                    () =>
                    {
                        VisitorEating(needId, sellItem[curSit].GetChild(0));
                });
            }
        }

        private async void VisitorEating(long needId, Transform curSeat)
        {
            if (fTime > 10f)
            {
                if (roleComponent.dateComponent.Data.needProducts.Find(t => t.lId == needId).count > 0)
                {
                    curSeat.parent.gameObject.SetActive(false);
                    curSeat.gameObject.SetActive(true);
                    buyState = BuyState.购买完成;
                    AppraiseSet(true, unHaveSell[RandomHelper.Rand(0, unHaveSell.Count - 1)]);
                    return;
                }
            }
            buyState = BuyState.等待上菜;
            transform.localPosition = curSeat.parent.localPosition + curSeat.localPosition;
            if (curSeat.parent.GetChild(1).position.x < transform.position.x)
            {
                roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
            }
            else
            {
                roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.LEFT);
            }
            curRunType = StateType.Sit;
            PlayCurAnimation();
            fTime += Time.deltaTime;
            
            if (curSeat.parent.gameObject.activeInHierarchy)
            {
                buyState = BuyState.吃饭中;
                curRunType = StateType.Eat;
                PlayCurAnimation();
                await TimerComponent.Instance.WaitAsync(3000);
                curSeat.parent.gameObject.SetActive(false);
                curSeat.gameObject.SetActive(true);
                roleComponent.dateComponent.Data.needProducts.Find(t => t.lId == needId).count = 0;
                UIWorldComponent.Instance.CreateGolden(curSeat.parent,
                    SingleInstance<Cache>.Instance.baseData.ListBaseVillagerProducts.Find(t => t.lId == needId).price);
                buyState = BuyState.购买完成;
                var temp = SingleInstance<Cache>.Instance.baseData.ListBaseVillagerProducts
                    .Find(t => t.lId == needId).appraise;
                AppraiseSet(true, temp[RandomHelper.Rand(0, temp.Count - 1)]);
                targetDic.Remove(needId);
            }
        }

        /// <summary>
        /// The leaving state set here is what makes Update return early from now on, so this runs
        /// once per visitor.
        /// </summary>
        private void MoveOut()
        {
            // Releases reserved nodes; DOKill then stops any running tween, so the completion
            // callback of an earlier path does not fire later and change state again.
            ClearCheackNode();
            transform.DOKill();
            buyState = BuyState.离开中;
            curRunType = StateType.Walking;
            PlayCurAnimation();
            Vector3 target;
            // A fleeing visitor (speed 2) always takes the first exit; others take a random one.
            if (speed == 2)
            {
                target = outPosList[0];
            }
            else
            {
                target = outPosList[RandomHelper.Rand(0, outPosList.Count - 1)];
            }
            FindPath(target, MoveOutEnd);
        }

        private void MoveOutEnd()
        {
            // Removal is delegated to UIWorldComponent using the visitor id and type; nothing in
            // this component touches the visitor after this call.
            UIWorldComponent.Instance.RemoveVisitor(roleComponent.dateComponent.Data.lId ,roleComponent.dateComponent.Data.visitorType);
        }

        /// <summary>
        /// 评价
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="value"></param>
        private void AppraiseSet(bool isShow = false, string value = "")
        {
            // The bubble is the parent of the text, so that parent is what gets shown or hidden.
            appraise.transform.parent.gameObject.SetActive(isShow);
            if (value.Length > 8)
            {
                // Inserts a line break after every full run of 8 characters. A 12-character line
                // becomes 8 characters, a break, then 4 characters; a 16-character line also gets
                // a break at its end.
                value = Regex.Replace(value, "(.{" + 8 + "})", "$1" + Environment.NewLine);
            }
            appraise.text = value;
            if (isShow)
            {
                // The bubble stays up one second per character of the wrapped text, line breaks
                // included. Update hides it when the countdown passes zero.
                appraiseShowTime = value.Length;
            }
            else
            {
                // Stops the countdown, so Update will not call this again to hide an already
                // hidden bubble.
                appraiseShowTime = -1;
            }
        }

        /// <summary>
        /// Walks a task visitor to one building and joins that building's queue on arrival. Nothing
        /// happens if the id is not in targetDic.
        /// </summary>
        private void OperationMoveToSell(long buildingId)
        {
            if (targetDic.TryGetValue(buildingId, out var target))
            {
                // isStopChange pauses Update's state logic during the walk; FindPath's completion
                // clears it.
                isStopChange = true;
                curRunType = StateType.Walking;
                PlayCurAnimation();
                buyState = BuyState.前往售货处;
                FindPath(target.localPosition, () => {
                    MoveToSellPlaceEnd();
                    // operationBuyQueue must already hold a list for this building, because the
                    // indexer is used without a check. The visitor joins only after
                    // MoveToSellPlaceEnd has set the waiting state and reset fTime.
                    UIWorldComponent.Instance.operationBuyQueue[buildingId].Add(roleComponent.dateComponent.Data.lId);
                }, true);
            }
        }

        /// <summary>
        /// Starts serving this visitor at a building. It does nothing unless the building has at
        /// least one unit of stock in curCount. Otherwise it takes one unit, marks the visitor as
        /// being served and sets the end timestamp.
        /// </summary>
        public void OperationBuySet(long building)
        {
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == building).curCount < 1)
            {
                return;
            }
            SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == building).curCount -= 1;
            fTime = 0;
            buyState = BuyState.购买中;
            UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == building).isOperationBuy.Add(roleComponent.dateComponent.Data.lId);
            curOperationBuyBuilding = building;
            buyTime.gameObject.SetActive(true);
            buyTimeValue.fillAmount = 0;
            OperationBuyTime = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == building).sellTime;
            // The sell time is divided by world speed. A sellTime of 10000 at wordSpeed 2 ends
            // 5000 timestamp units from now.
            OperationBuyEndTime = TimeFunc.GetTimeStamp() + (long)(OperationBuyTime / UIWorldComponent.Instance.wordSpeed);
            isOperationBuy = true;
            // Clearing isStopChange lets Update reach the isOperationBuy branch on the next frame.
            isStopChange = false;
        }

        /// <summary>
        /// Called each frame while a sale runs. It updates the progress bar until the end timestamp
        /// passes, then finishes the sale once and pays out.
        /// </summary>
        private void OperationBuy()
        {
            isStopChange = true;
            // On the first frame past the end, the visitor leaves the queue and the building's
            // serving list, may add a rating, and returns to purchase-done, which sends it on to
            // its next building.
            if (OperationBuyEndTime < TimeFunc.GetTimeStamp())
            {
                buyTime.gameObject.SetActive(false);
                buyState = BuyState.购买完成;
                // The rating runs before the price is computed, so a new rating can already change
                // sellGainOfGoodReviews for this sale.
                VisitorRating();
                isOperationBuy = false;
                var userBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == curOperationBuyBuilding);
                UIWorldComponent.Instance.operationBuyQueue[curOperationBuyBuilding].Remove(roleComponent.dateComponent.Data.lId);
                UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curOperationBuyBuilding).isOperationBuy.Remove(roleComponent.dateComponent.Data.lId);
                isStopChange = false;
                ClientProtocol.CurrencyTypeAndCount currencyTypeAndCount = new ClientProtocol.CurrencyTypeAndCount();
                currencyTypeAndCount.type = ClientProtocol.ConsumptionType.银币;
                // The base price comes from the building's sell table, picked by the player's
                // sellLevel and then by profitLevel.
                var temp = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellDate.Find(t => t.buildingId == curOperationBuyBuilding)
                    .buidlingSellDates.Find(t => t.goodsLevel == userBuilding.sellLevel).sellItemDateList;
                currencyTypeAndCount.silverCount = temp.Find(t => t.profitLevel == userBuilding.profitLevel).price;
                if (UIMainCompent.Instance.isThiefIn)
                {
                    // Amounts are decimal strings, so the multipliers go through
                    // LargeNumberHelper. A price of "100" becomes 70 while a thief is present, and
                    // then 1.15 times that with a review multiplier of 1.15.
                    currencyTypeAndCount.silverCount = LargeNumberHelper.StringPositiveMultiplication(currencyTypeAndCount.silverCount, "0.7");
                }
                if (UIMainCompent.Instance.sellGainOfGoodReviews != 1f)
                {
                    currencyTypeAndCount.silverCount = LargeNumberHelper.StringPositiveMultiplication(currencyTypeAndCount.silverCount, UIMainCompent.Instance.sellGainOfGoodReviews.ToString());
                }
                // The building's sales record is updated locally before the server replies and
                // whatever the reply says.
                UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curOperationBuyBuilding).SellDataAdd(currencyTypeAndCount.silverCount);
                // Local silver is added only in the callback that runs when the currency animation
                // ends, and only on code 200 and for a silver reply; code 400 shows the server
                // message instead.
                SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_AddCurrency,
                    currencyTypeAndCount, (message) =>
                    {
                        if (message.code == 400)
                        {
                            PromotBox.Show(message.Get<string>(), 1.5f);
                        }

                        if (message.code == 200)
                        {
                            UIWorldComponent.Instance.ReceiveCcurrency(transform.position,
                                ClientProtocol.ConsumptionType.银币, message.Get<ClientProtocol.CurrencyTypeAndCount>().silverCount,
                                () =>
                                {
                                    if (message.Get<ClientProtocol.CurrencyTypeAndCount>().type ==
                                        ClientProtocol.ConsumptionType.银币)
                                    {
                                        SingleInstance<Cache>.Instance.userInfoCache.userInfo
                                            .nSilverCurrency =
                                            LargeNumberHelper.StringIntAdd(
                                                SingleInstance<Cache>.Instance.userInfoCache.userInfo
                                                    .nSilverCurrency,
                                                message.Get<ClientProtocol.CurrencyTypeAndCount>().silverCount);
                                    }
                                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                                },2.5f);
                        }
                    });
            }
            else
            {
                // The fill is the remaining time over the full unscaled sell time, so the bar
                // shrinks toward 0 as the end approaches.
                buyTimeValue.fillAmount = (float)(OperationBuyEndTime - TimeFunc.GetTimeStamp()) / OperationBuyTime;
                isStopChange = false;
            }
        }

        /// <summary>
        /// After 60 seconds in a building's queue without being served, the visitor leaves the
        /// queue, complains, and moves on to its next building.
        /// </summary>
        private void OperationWaitBuy(long buildingId)
        {
            fTime += Time.deltaTime;
            if (fTime > 60f)
            {
                fTime = 0;
                UIWorldComponent.Instance.operationBuyQueue[buildingId].Remove(roleComponent.dateComponent.Data.lId);
                AppraiseSet(true, waitLongTime[RandomHelper.Rand(0, waitLongTime.Count - 1)]);
                buyState = BuyState.购买完成;
            }
        }

        /// <summary>
        /// 评价
        /// </summary>
        private void VisitorRating()
        {
            // Only rolls below 30 from RandomHelper.Rand(0, 99) produce a rating; all other rolls
            // return without changing anything.
            if (RandomHelper.Rand(0, 99) >= 30)
            {
                return;
            }
            var buildingData = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == curOperationBuyBuilding);
            UserRating userRating = new UserRating();
            userRating.ratingId = Worker.nextId();
            userRating.buildingId = curOperationBuyBuilding;
            userRating.ratingValue = "";
            var temp = RandomHelper.Rand(0, 100);
            var tempBuilding = UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curOperationBuyBuilding);
            tempBuilding.SetUpgrandeBuildingTipValue();
            var userBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == curOperationBuyBuilding);
            // A second roll below 80 gives a bad review if the building has an unlock or upgrade
            // tip; a roll of 80 or more always gives a good review.
            if (temp < 80)
            {
                if (tempBuilding.unlockSellItemTip || tempBuilding.upgrandeTipValue.Count > 0)
                {
                    // The unlock tip takes priority and names the goods for the level after the
                    // player's lockLevel. Without a user record, a generic complaint with the
                    // building name is used.
                    if (tempBuilding.unlockSellItemTip)
                    {
                        userRating.ratingType = RatingType.差评;
                        if (userBuilding != null)
                        {
                            userRating.ratingValue =
                                $"怎么没有{SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellGoods.Find(t => t.buildinId == curOperationBuyBuilding).sellGoods.Find(t => t.nLevel == userBuilding.lockLevel + 1).szName},太伤心了";
                        }
                        else
                        {
                            userRating.ratingValue = $"{buildingData.szName}要啥没啥";
                        }
                    }
                    else if (tempBuilding.upgrandeTipValue.Count > 0)
                    {
                        userRating.ratingType = RatingType.差评;
                        userRating.ratingValue = tempBuilding.upgrandeTipValue[RandomHelper.Rand(0, tempBuilding.upgrandeTipValue.Count - 1)];
                    }
                }
                else
                {
                    userRating.ratingType = RatingType.好评;
                    // Takes a random good review from the building's base data, or a fallback
                    // built from the building name when that list is empty.
                    if (buildingData.goodReviews.Count > 0)
                    {
                        userRating.ratingValue = buildingData.goodReviews[RandomHelper.Rand(0, buildingData.goodReviews.Count - 1)];
                    }
                    else
                    {
                        userRating.ratingValue = $"{buildingData.szName}针不戳";
                    }
                }
            }
            else
            {
                userRating.ratingType = RatingType.好评;
                if (buildingData.goodReviews.Count > 0)
                {
                    userRating.ratingValue = buildingData.goodReviews[RandomHelper.Rand(0, buildingData.goodReviews.Count - 1)];
                }
                else
                {
                    userRating.ratingValue = $"{buildingData.szName}针不戳";
                }
            }
            // Ratings form a rolling window in UIMainCompent. The sell multiplier is recomputed
            // only once there are at least 15 ratings, and below that it is left as it was.
            UIMainCompent.Instance.userRatings.Add(userRating);
            var count = UIMainCompent.Instance.userRatings.Count;
            if (count >= 15 && count <= 30)
            {
                var goodCount = 0;
                foreach (var item in UIMainCompent.Instance.userRatings)
                {
                    // Only ratings whose ratingType is 0 count as good here.
                    if (item.ratingType == 0)
                    {
                        goodCount += 1;
                    }
                }
                // The formula reduces to 1 + (good share - 0.5) / 2, so it ranges from 0.75 to
                // 1.25. With 12 good out of 15, the share is 0.8 and the multiplier is 1.15.
                UIMainCompent.Instance.sellGainOfGoodReviews = 1f + ((float)goodCount / count - 0.5f) * 100 / 200;
            }
            // Past 30 entries the oldest rating is dropped before recounting.
            if (count >= 31)
            {
                UIMainCompent.Instance.userRatings.Remove(UIMainCompent.Instance.userRatings[0]);
                var goodCount = 0;
                foreach (var item in UIMainCompent.Instance.userRatings)
                {
                    if (item.ratingType == 0)
                    {
                        goodCount += 1;
                    }
                }
                // After dropping one rating, the divisor is the new count, which is 30 when the
                // list held 31.
                UIMainCompent.Instance.sellGainOfGoodReviews = 1f + ((float)goodCount / UIMainCompent.Instance.userRatings.Count - 0.5f) * 100 / 200;
            }
            // The rating text is also shown in the visitor's own speech bubble.
            AppraiseSet(true, userRating.ratingValue);
        }

        private void PlayCurAnimation()
        {
            string animName = string.Empty;
            // The buying state and any unlisted state both use the idle animation.
            switch (curRunType)
            {
                case StateType.Walking:
                    animName = "走路";
                    break;
                case StateType.Buy:
                    animName = "待机";
                    break;
                case StateType.Sit:
                    animName = "坐待机";
                    break;
                case StateType.Eat:
                    animName = "吃";
                    break;
                default:
                    animName = "待机";
                    break;
            }
            this.animName = animName;
            // Animation speed follows world speed and rises with speed, matching the path time
            // scaling. Example: wordSpeed 2, speed 1 gives 1.0.
            roleComponent.animComponent.SetAnimSpeed(0.5f * UIWorldComponent.Instance.wordSpeed * speed);
            roleComponent.animComponent.PlayAnim(animName);
        }

        /// <summary>
        /// Resets isPeopleIn on every node this visitor marked, then empties the list, so later
        /// calls do nothing until a new node is reserved.
        /// </summary>
        private void ClearCheackNode()
        {
            if (beCheckNode.Count > 0)
            {
                foreach (var item in beCheckNode)
                {
                    item.isPeopleIn = false;
                }
                beCheckNode.Clear();
            }
        }

        /// <summary>
        /// Walks the visitor to targetPos along a grid path. The target node is marked isPeopleIn
        /// and recorded, so the next path or MoveOut releases it. When the walk ends, isStopChange
        /// is cleared and moveEndAction runs.
        /// </summary>
        private void FindPath(Vector3 targetPos, Action moveEndAction = null, bool isCheckPeopleIn = false)
        {
            ClearCheackNode();
            var prev = SingleInstance<MapHelper>.Instance.LocalObjectToNode(transform.localPosition);
            var target = SingleInstance<MapHelper>.Instance.LocalObjectToNode(targetPos, isCheckPeopleIn);
            target.isPeopleIn = true;
            beCheckNode.Add(target);
            // Positions are turned into grid nodes first; the path comes back as grid points,
            // which are used as local positions with z set to 0.
            var pathDat = SingleInstance<MapHelper>.Instance.FindPath(new Vector2Int(prev.x, prev.y), new Vector2Int(target.x, target.y));
            List<Vector3> posPath = new List<Vector3>();
            foreach (var item in pathDat.path)
            {
                posPath.Add(new Vector3(item.x, item.y, 0));
            }
            if (posPath.Count > 0)
            {
                OnNextPoint(posPath[0]);
                // The duration scales with path length and drops with speed and world speed. A
                // distance of 1000 at speed 1 and wordSpeed 2 takes 2.5 seconds; at speed 2 it
                // takes 1.25 seconds.
                transform.DOLocalPath(posPath.ToArray(), pathDat.distance *  0.005f / speed / UIWorldComponent.Instance.wordSpeed, PathType.CatmullRom, PathMode.TopDown2D)
                    .OnWaypointChange((index) =>
                    {
                        // Turns the visitor toward each waypoint as it is reached; the index check
                        // guards against an index past the end of the path.
                        if (index < pathDat.path.Length)
                            OnNextPoint(pathDat.path[index]);
                    })
                    .OnComplete(() =>
                    {
                        isStopChange = false;
                        if (moveEndAction != null)
                        {
                            moveEndAction?.Invoke();
                        }
                    });
            }
            else
            {
                Debug.Log("游客寻路错误");
                // With no path found, the visitor moves in a straight line at 80 units per second,
                // not scaled by speed or world speed; 400 units takes 5 seconds.
                var distance = ToNextPointDistance(targetPos);
                var time = distance / 80f;
                OnNextPoint(targetPos);
                transform.DOLocalMove(targetPos, time, false)
                    .OnComplete(() =>
                    {
                        isStopChange = false;
                        if (moveEndAction != null)
                        {
                            moveEndAction?.Invoke();
                        }
                    });
            }
        }

        /// <summary>
        /// 移动下个路线的方向
        /// </summary>
        /// <param name="nextPos"></param>
        public void OnNextPoint(Vector3 nextPos)
        {
            // Faces the visitor by comparing the next x with the Player object's current local x.
            // With the animation names PlayCurAnimation assigns, a point further left turns the
            // visitor RIGHT and any other point turns it LEFT.
            if (nextPos.x < this.GetParent<Player>().GameObject.transform.localPosition.x)
            {
                switch (this.animName)
                {
                    case "走路任务右":
                    case "走路任务":
                        this.roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
                        if (roleComponent.animComponent.armature.anim.lastAnimationName != "走路任务左")
                        {
                            roleComponent.animComponent.armature.anim.Play("走路任务左");
                        }
                        break;
                    case "走路任务左":
                        this.roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
                        break;
                    default:
                        this.roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
                        break;
                }
            }
            else
            {
                switch (this.animName)
                {
                    case "走路任务左":
                    case "走路任务":
                        this.roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
                        if (roleComponent.animComponent.armature.anim.lastAnimationName != "走路任务右")
                        {
                            roleComponent.animComponent.armature.anim.Play("走路任务右");
                        }
                        break;
                    case "走路任务右":
                        this.roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
                        break;
                    default:
                        this.roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.LEFT);
                        break;
                }
            }
        }

        /// <summary>
        /// 到下个路线的距离
        /// </summary>
        /// <param name="nextPos"></param>
        private float ToNextPointDistance(Vector3 nextPos)
        {
            // Measured from the Player object's local position, so nextPos must be in the same
            // local space.
            return Vector3.Distance(this.GetParent<Player>().GameObject.transform.localPosition, nextPos);
        }

        private Vector3 AddPos()
        {
            // The x jitter stays small while y spans a wider band, which spreads visitors mostly
            // vertically around the spawn point.
            return new Vector3(RandomHelper.Rand(-10, 10), RandomHelper.Rand(-220, 700), 0f);
        }

        /// <summary>
        /// Visitor states. The handlers in Update move through initialising, buying, waiting and
        /// leaving, while OperationBuySet sets the being-served state directly.
        /// </summary>
        public enum BuyState
        {
            初始化,
            初始化中,
            开始采购,
            前往售货处,
            等待购买,
            购买中,
            购买完成,
            等待入座,
            入座,
            等待上菜,
            吃饭中,
            离开,
            离开中,
        }
    }
}
