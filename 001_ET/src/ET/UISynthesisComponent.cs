/*
 * Drives the merge-board screen: a board of 63 lattices in 9 rows by 7 columns, plus its order
 * cards, shelf, backpack, detail panel, props, bubbles, hint bubble and tutorial steps. The board
 * UI in selfItem mirrors the cached listUserSyntheses. Most actions follow one path: a handler
 * edits the cache or sends a GameRequest, a 200 reply replaces the cached list, and UpdateInfo
 * rebuilds selfItem and the lattice children to match. Drag handlers read targetLattice, which a
 * lattice click must have set before DrageOn or a drag-end handler runs. IsSendRequest gates
 * produce and prop requests and has to be set back to true on every exit path, while UpDate adds
 * up Time.deltaTime and so expects a call every frame.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ClientProtocol;
using Protocol;
using UnityEngine.Events;
using AorUserAccountAPPInfoSDK;

namespace ET
{
    /// <summary>
    /// Entity holding the screen's widgets and the client-side state of drags, deferred sales, hint
    /// text and tutorial steps; RegComponentEvent reads lattices and the buttons, so they have to
    /// be assigned before it runs.
    /// </summary>
    public class UISynthesisComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;

        public Transform latticesParent;
        /// <summary>
        /// Lattice index (0 to 62) to its board button. An item's UI is parented under the button
        /// of its lattice, and clicking a button stores its key in targetLattice.
        /// </summary>
        public Dictionary<int, Button> lattices;
        /// <summary>
        /// Index of the lattice that last received a click. The drag handlers treat it as the drop
        /// target, and when it equals the drag source the drop counts as no move.
        /// </summary>
        public int targetLattice;

        /// <summary>
        /// Lattice index to the item UI shown there. UpdateInfo keeps it in line with
        /// listUserSyntheses, and every insertion first removes and destroys any component already
        /// stored under that key, so a lattice holds at most one component.
        /// </summary>
        public Dictionary<int, UISynthesisItemComponent> selfItem;

        public Button exitBtn;

        #region 详细面板
        /// <summary>
        /// Root of the detail panel; CheackSell and DetailShow(…, false) hide it.
        /// </summary>
        public Image detailBg;
        public Text nameAndLevel;
        public Text detailValue;
        public Text hastenValue;
        public Text hastenTime;
        public Text clickTimes;
        public Text maxClickTimes;
        public Text reClickTime;
        public Button detailBtn;
        public Button hastenBtn;
        public Button unlockPropsBtn;
        #endregion
        #region 详细界面
        public Transform detailPlane;
        public Transform boxDetail;
        public Transform otherDetail;
        public Transform synthesisListParent;
        public Transform producesListParent;
        public Transform boxDetailListParent;
        public Image boxIcon;
        public Text detailPlanTitle;
        public Button detailPlanCloseBtn;
        #endregion

        #region 大头针
        public Button sellBtn;
        public Image sellBtnImg;
        public Text sellValue;
        #endregion

        #region 货架界面
        public Transform shelves;
        public Image shelvesBg;
        public Text selvesCountText;
        public Button StoreBtn;
        #endregion



        #region 订单界面
        public Transform taskPanel;
        /// <summary>
        /// Order cards currently on screen, rebuilt by UpdateTaskInfo. CheakWillFinishTask walks
        /// this list rather than the cached task list, so only displayed tasks get highlights.
        /// </summary>
        public List<UISynthesisTaskItemComponent> thisSynthesisTaskItem = new List<UISynthesisTaskItemComponent>();
        public Transform tasksParent;
        public Transform taskRoleStart;
        public Transform taskRoleEnd;
        #endregion

        #region 物品背包界面
        public Transform backpackPlane;
        public Transform backpackItemParent;
        public Button backpackCloseBtn;
        public Button glodenBuyBtn;
        public Button seashellBuyBtn;
        public Text glodenBuyValue;
        public Text seashellBuyValue;
        #endregion
        #region 新手点击限制界面
        public Image unTaskClick;
        public Transform tickClcikSet;
        public Transform bubblesParent;
        #endregion

        #region 提示按钮

        public Transform TipTaskList;
        public Button TipTaskCloseBtn;
        public Button unLockProducts;
        public Button upgrade;
        public Button thief;
        public Button mammon;
        public DragonBones.UnityArmatureComponent usePropsEndAnim;
        #endregion

        #region 图鉴按钮
        public Button collectionBtn;
        public Transform colectionRedPoint;
        #endregion

        #region 提示
        public CanvasGroup tipTextCanvas;
        public RectTransform tipTextBg;
        public Text tipTextValue;
        public Transform tipAnimAndText;
        public Button tipTaskBtn;
        public Transform tipAnim;
        public DragonBones.UnityArmatureComponent tip_bellAnim;
        public DragonBones.UnityArmatureComponent tip_roleAnim;
        #endregion

        public UISCTransformAnimCompent animCom;

        /// <summary>
        /// True while no produce or prop request is in flight. SendSynthesisProducesRequest and
        /// UsePropsRequest set it false before sending; their 400 replies, successful replies and
        /// early returns set it back, as do FindEmptyLattice on a full board and every UpdateInfo
        /// call.
        /// </summary>
        private bool IsSendRequest = true;//通过请求敲定合成是否完成
        /// <summary>
        /// Filled by CheakWillFinishTask with the cards whose needs are all met; GuideGetTask
        /// points at the last entry.
        /// </summary>
        private List<UISynthesisTaskItemComponent> willFinishTasks = new List<UISynthesisTaskItemComponent>();
        /// <summary>
        /// Task ids currently rendered, cleared and refilled by UpdateTaskInfo.
        /// </summary>
        private List<long> curTask = new List<long>();//获取完成任务返回之后再刷新
        /// <summary>
        /// Backpack slot components, reused across BackpackUpdateInfo calls; the last slot is given
        /// -1.
        /// </summary>
        private List<UISynthesisBackpackItemComponent> backpackItems = new List<UISynthesisBackpackItemComponent>();
        /// <summary>
        /// Sales queued by SynthesisReadySell. Only CheackSell sends them, and it runs on Show,
        /// Close, DetailShow and shelf clicks; until then UnReadySell can take a sale back out.
        /// </summary>
        private List<SynthesisSellRequest> readySells = new List<SynthesisSellRequest>();
        /// <summary>
        /// Hint texts already queued since the last ClearTipText. A text already in the list is not
        /// queued again until the list is cleared.
        /// </summary>
        private List<string> tipTextValueList = new List<string>();
        /// <summary>
        /// Set false when the order list opens, which makes any waiting TipTextSet loop give up;
        /// ClearTipText sets it back to true.
        /// </summary>
        private bool isShowTipTextValue = true;

        /// <summary>
        /// 当前拖动物品的来源格子
        /// </summary>
        private int curDrageItemLattice;
        /// <summary>
        /// 每五秒盘点一次合成桌是否可以完成操作的
        /// </summary>
        private float fTime;
        private float tipPointTime = 5f;

        /// <summary>
        /// 禁止执行盘点是否能完成合成
        /// </summary>
        private bool isManipulate;

        /// <summary>
        /// 允许操作时机
        /// </summary>
        private bool isOneDrage;
        /// <summary>
        /// Tutorial step checked by the drag, produce and backpack-close handlers: 5 to 7 refuse
        /// drops on empty lattices, 3 and 4 advance after a production, and 24 hides the guide when
        /// the backpack closes.
        /// </summary>
        private int curTickGuideStep = 0;
        /// <summary>
        /// Current step of the BeiBaoGuide sequence, which handles 17 to 20 and ignores every other
        /// value.
        /// </summary>
        private int beiBaoStep = 17;//教学用来判断引导步骤
        /// <summary>
        /// Set just before a merge calls UpdateInfo. The first item UpdateInfo creates after that
        /// plays the merge animation and clears the flag.
        /// </summary>
        private bool isCurSynthesis = false;//执行动画之后每次更新都可能执行重新设置最新的动画，该值主要用于是否执行合成动画创建新物体
        /// <summary>
        /// One-shot callback that OnLaodDragEnd runs and clears after a successful merge;
        /// NewMainGuide stores its next-step logic here.
        /// </summary>
        private System.Action TickGuideDrageEndAction;//拖动合成物品之后触发
        /// <summary>
        /// 放入背包时
        /// </summary>
        private System.Action IntoBackpackAction;
        /// <summary>
        /// 初始货架放置物品时
        /// </summary>
        private System.Action AddShelvesItemAction;

        /// <summary>
        /// When true, the detail panel and UpDate show the hasten cost as free instead of computing
        /// it.
        /// </summary>
        public bool isCurHastenFree;//当次加速是否时免费的
        /// <summary>
        /// Time of the last ClearTipText. TipTextSet clears the queue once this is more than 180000
        /// ms old.
        /// </summary>
        private long TipTextShowTime = 0;
        private float tip_bellAnimTime = 0;//铃铛动作播放间隔时间
        private long tip_roleAnimTime = 0;//村民动作播放间隔时间为30秒

        /// <summary>
        /// Blocks further shelf taps while an add-from-shelf request and its fly animation are
        /// running.
        /// </summary>
        private bool isOnShelvesClick;
        /// <summary>
        /// Lattice shown in the detail panel; UpDate refreshes that lattice's timers each frame.
        /// </summary>
        private int curDetailLattice;
        /// <summary>
        /// True while the panel shows a bubble; UpDate skips the lattice timers then.
        /// </summary>
        private bool isBobbles;
        /// <summary>
        /// True while the panel shows a cobweb item; UpDate also skips the lattice timers then.
        /// </summary>
        private bool isCobwebs;
        /// <summary>
        /// Milliseconds to recover one click for the container shown in the panel, set by
        /// DetailShow. A value of 0 turns off the recovery readout in UpDate.
        /// </summary>
        private long reOneClick;
        /// <summary>
        /// Maximum click count of the last container shown; UpDate caps the recovered count at this
        /// value.
        /// </summary>
        private int baseMaxClickTimes;

        /// <summary>
        /// Wires the screen's buttons. Call it once: AddListener stacks and nothing here removes
        /// earlier listeners. Each lattice lambda captures its own pair from the foreach, so a
        /// click sets targetLattice to that lattice's key.
        /// </summary>
        public void RegComponentEvent()
        {
            animCom = new UISCTransformAnimCompent();
            //点击棋盘
            foreach (var item in lattices)
            {
                item.Value.onClick.AddListener(() =>
                {
                    targetLattice = item.Key;
                });
            }
            StoreBtn.onClick.AddListener(() =>
            {
                AudioClip audioClip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(audioClip, 1, 1);
                // The store opens before this screen hides.
                UISynthesisStoreFactory.Show();
                UISynthesisFactory.Hide();
            });
            exitBtn.onClick.AddListener(() =>
            {
                AudioClip audioClip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(audioClip, 1, 1);
                UISynthesisFactory.Hide();
                // Leaving also switches the main UI state back to the map.
                UIMainCompent.Instance.CurUserInSet(CurUserIn.地图);
            });

            #region 背包
            //背包关闭按钮
            backpackCloseBtn.onClick.AddListener(() =>
            {
                backpackPlane.gameObject.SetActive(false);
                // Closing the backpack at tutorial step 24 also hides the guide overlay.
                if (curTickGuideStep == 24)
                {
                    UIGuide.Hide();
                }
            });

            #region 提示按钮
            tipTaskBtn.onClick.AddListener(() =>
            {
                TipTaskList.gameObject.SetActive(true);
                // Opening the task list stops any hint text still waiting to appear.
                isShowTipTextValue = false;
            });
            TipTaskCloseBtn.onClick.AddListener(() =>
            {
                TipTaskList.gameObject.SetActive(false);
            });
            #endregion

            #region 物品图鉴按钮
            collectionBtn.onClick.AddListener(() =>
            {
                UICollectionFactory.Show();
            });
            #endregion
            #endregion

        }

        /// <summary>
        /// Plays the handoff transition. When its show phase ends, queued sales are sent, item
        /// buttons are reset, input is disabled and the root is hidden, and only then does the
        /// caller's first callback run. The second callback goes to the handoff for its hide phase.
        /// </summary>
        public void Close(System.Action HandoffShowEndAction = null, System.Action HandoffHidEndAction = null)
        {
            UIHandoff.Show(() =>
            {
                CheackSell();
                ReSetChildItemSelect();
                cg.interactable = false;
                transform.gameObject.SetActive(false);
                HandoffShowEndAction?.Invoke();
            }, HandoffHidEndAction);
        }

        /// <summary>
        /// Opens the screen. It stays transparent and non-interactive while the board, orders,
        /// shelf and selection are refreshed, then becomes visible and interactive, and the
        /// tutorial and unlock list follow. Several refresh calls start async work, so their
        /// results can arrive after the screen is already shown.
        /// </summary>
        public void Show()
        {
            transform.gameObject.SetActive(true);
            cg.alpha = 0;
            cg.interactable = false;
            // Moves the screen last among its siblings so it draws above them.
            transform.SetAsLastSibling();
            ClearTipText();
            // Sends any sales left queued from the last visit before the board is redrawn.
            CheackSell();
            UpdateInfo();
            InitTaskRequest();
            GetShelvesItem();
            ReSetChildItemSelect();
            cg.alpha = 1;
            cg.interactable = true;
            NewMainGuide();
            UpdateAndSaveUnlock();
        }

        /// <summary>
        /// Rebuilds the board UI from listUserSyntheses. An existing component is kept when its lId
        /// matches and the item is either a prop or has unchanged lock and unknown flags; otherwise
        /// it is destroyed and a new one is created. Lattices missing from the list are then
        /// emptied, followed by task highlights, tutorial checks, the callback and the hint
        /// buttons. The method is async void, so callers carry on before it finishes.
        /// </summary>
        public async void UpdateInfo(Action UpdateEndAction = null)
        {
            // Reopens the request gate on every refresh.
            IsSendRequest = true;
            // Records the occupied lattices so the second pass can clear all the others.
            List<int> curUserLattices = new List<int>();
            foreach (var userItem in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses)
            {
                curUserLattices.Add(userItem.lattice);
                // Static config row for the item. Its synthesisDistrict is read without a null
                // check, so the row must exist.
                BaseSynthesis userItemDate = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == userItem.lId);
                bool isCreate = true;
                if (selfItem.TryGetValue(userItem.lattice, out UISynthesisItemComponent com))
                {
                    //判断是否应该移除该物品模型创建新模型
                    if (com.lId == userItem.lId)
                    {
                        //道具不设置物品状态，防止道具解锁之后创建的时候状态没有改变
                        if (userItemDate.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具)
                        {
                            // A prop keeps its component even when its lock state changes.
                            isCreate = false;
                        }
                        //如果是姓名物品则不需要移除模型，更新状态信息即可（锁定与未知状态变化时需要更新模型状态）
                        else if (com.isLock == userItem.isLock && com.isUnknown == userItem.isUnkonw)
                        {
                            isCreate = false;
                        }
                        else
                        {
                            selfItem.Remove(userItem.lattice);
                            com.RemoveSelf();
                        }
                    }
                    else
                    {
                        selfItem.Remove(userItem.lattice);
                        com.RemoveSelf();
                    }
                }

                if (isCreate)
                {
                    // Creation is awaited, so another path may fill the same lattice in the
                    // meantime; the check below replaces whatever is there.
                    UISynthesisItemComponent itemCom = await CreateSynthesisItemUI.Create();
                    Debug.Log("添加" + userItemDate.lId + userItemDate.szName + ":" + userItem.lattice);
                    itemCom.transform.SetParent(lattices[userItem.lattice].transform, false);
                    // Props are set without the lock and unknown flags.
                    if (userItemDate.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具)
                    {
                        itemCom.SetDate(userItem.lId, userItem.lattice);
                    }
                    else
                    {
                        itemCom.SetDate(userItem.lId, userItem.lattice, userItem.isLock, userItem.isUnkonw);
                    }
                    if (selfItem.TryGetValue(itemCom.latticeInt, out UISynthesisItemComponent com2))
                    {
                        selfItem.Remove(itemCom.latticeInt);
                        com2.RemoveSelf();
                    }
                    selfItem.Add(itemCom.latticeInt, itemCom);
                    // Only the first item created after a merge gets the merge animation, because
                    // the flag is cleared here.
                    if (isCurSynthesis)
                    {
                        isCurSynthesis = false;
                        itemCom.SelfSynthesisEndAnim();
                    }
                }
            }

            // Second pass: every lattice not in the cache loses its component and any leftover
            // children.
            foreach (var item in lattices)
            {
                if (!curUserLattices.Contains(item.Key))
                {
                    if (selfItem.TryGetValue(item.Key, out UISynthesisItemComponent com))
                    {
                        selfItem.Remove(item.Key);
                        com.RemoveSelf();
                    }
                    EX.RemoveChildren(item.Value.transform);
                }
            }
            CheakWillFinishTask();
            CheackTickGuide();
            UpdateEndAction?.Invoke();
            NewGuide();
            TipTaskSet();
        }
        /// <summary>
        /// 延迟一秒后刷新研发、升级、小偷与野猪的提示按钮和提示文字
        /// </summary>
        /// <returns></returns>
        private async void TipTaskSet()
        {
            // Each of the four conditions shows or hides its own button. A shown button has its
            // listeners cleared before rebinding, so repeated refreshes do not stack handlers.
            // Each handler closes the task list, hides this screen with a callback that moves the
            // camera, and switches the main UI to the map. tipAnimAndText stays hidden unless at
            // least one condition holds.
            await TimerComponent.Instance.WaitAsync(1000);
            tipAnimAndText.gameObject.SetActive(false);
            tip_bellAnimTime = 0;
            tip_bellAnimTime = 0;
            //止步任务提醒
            if (UIStatusbarCompent.Instance.IsStarEnought(out long starBuildingId))
            {
                // IsStarEnought returns the building that can start research through
                // starBuildingId.
                unLockProducts.gameObject.SetActive(true);
                tipAnimAndText.gameObject.SetActive(true);
                unLockProducts.onClick.RemoveAllListeners();
                unLockProducts.onClick.AddListener(() =>
                {
                    TipTaskList.gameObject.SetActive(false);
                    UISynthesisFactory.Hide(null, () =>
                    {
                        UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == starBuildingId).buildingTransform.localPosition, () =>
                        {
                            // Past guide step 1008 the operation panel opens on research; before
                            // that, the building's own button is clicked instead.
                            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep > 1008)
                            {
                                UIOperationBuildingFactory.Show(starBuildingId, OperationBuildingShowActionType.研发);
                            }
                            else
                            {
                                UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == starBuildingId).selfButton.onClick.Invoke();
                            }
                        });
                    });
                    UIMainCompent.Instance.CurUserInSet(CurUserIn.地图);
                });
                TipTextSet("商店可以研究新的产品了!");
            }
            else
            {
                unLockProducts.gameObject.SetActive(false);
            }
            //建筑等级提升
            if (UIStatusbarCompent.Instance.IsWillUpgradeBuilding(out long upgradeBuildingId,out OperationBuildingShowActionType type))
            {
                upgrade.gameObject.SetActive(true);
                tipAnimAndText.gameObject.SetActive(true);
                upgrade.onClick.RemoveAllListeners();
                upgrade.onClick.AddListener(() =>
                {
                    TipTaskList.gameObject.SetActive(false);
                    UISynthesisFactory.Hide(null, () =>
                    {
                        UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == upgradeBuildingId).buildingTransform.localPosition, () =>
                        {
                            UIOperationBuildingFactory.Show(upgradeBuildingId, type);
                        });
                    });
                    UIMainCompent.Instance.CurUserInSet(CurUserIn.地图);
                });
                // The upgrade button shows whenever an upgrade is possible, but the hint text
                // shows only when this second check also passes.
                if(UIStatusbarCompent.Instance.IsWillUpgrandeBuildingAnimTip())
                {
                    TipTextSet("商店落伍了,可以升级了!");
                }
            }
            else
            {
                upgrade.gameObject.SetActive(false);
            }
            if(UIMainCompent.Instance.isThiefIn)
            {
                tipAnimAndText.gameObject.SetActive(true);
                thief.gameObject.SetActive(true);
                thief.onClick.RemoveAllListeners();
                thief.onClick.AddListener(() =>
                {
                    TipTaskList.gameObject.SetActive(false);
                    UISynthesisFactory.Hide(null, () =>
                    {
                        UIWorldComponent.Instance.CameraViewMove(PlayerComponent.Instance.Get(UIMainCompent.Instance.thiefId).GameObject.transform.localPosition);
                    });
                    UIMainCompent.Instance.CurUserInSet(CurUserIn.地图);
                });
                TipTextSet("村庄出现小偷,将减少30%收益,快去逮捕他!");
            }
            else
            {
                thief.gameObject.SetActive(false);
            }
            if (UIMainCompent.Instance.isMammonIn)
            {
                tipAnimAndText.gameObject.SetActive(true);
                mammon.gameObject.SetActive(true);
                mammon.onClick.RemoveAllListeners();
                mammon.onClick.AddListener(() =>
                {
                    TipTaskList.gameObject.SetActive(false);
                    UISynthesisFactory.Hide(null, () =>
                    {
                        UIWorldComponent.Instance.CameraViewMove(PlayerComponent.Instance.Get(UIMainCompent.Instance.mammonId).GameObject.transform.localPosition);
                    });
                    UIMainCompent.Instance.CurUserInSet(CurUserIn.地图);
                });
                TipTextSet("野猪袭击吓跑了游客,快去赶跑它!!!");
            }
            else
            {
                mammon.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Restarts the hint window: it stamps the current time, forgets the queued texts and
        /// allows display again.
        /// </summary>
        private void ClearTipText()
        {
            TipTextShowTime = TimeFunc.GetTimeStamp();
            tipTextValueList.Clear();
            isShowTipTextValue = true;
        }
        /// <summary>
        /// Queues a hint bubble. A text not yet seen since the last clear polls every 2000 ms until
        /// the main UI leaves the world view and the bubble is free. It then grows the background
        /// to 360 by 225 over 0.3 s, shows the text for the role animation's length minus 600 ms,
        /// shrinks it back and swaps to the bell animation. Several calls can poll at once, and
        /// whichever finds the bubble inactive first is shown.
        /// </summary>
        private async void TipTextSet(string showValue)
        {
            // 180000 ms is three minutes; an older queue is dropped so the same texts can appear
            // again.
            if (TimeFunc.GetTimeStamp() - TipTextShowTime > 180000)
            {
                ClearTipText();
            }
            if (!tipTextValueList.Contains(showValue))
            {
                tipTextValueList.Add(showValue);
                // The loop body runs only while isInWorld is false; if it is already true, this
                // call records the text and shows nothing.
                while (!UIMainCompent.Instance.isInWorld)
                {
                    await TimerComponent.Instance.WaitAsync(2000);
                    if(!isShowTipTextValue)
                    {
                        return;
                    }
                    if (!tipTextCanvas.gameObject.activeSelf)
                    {
                        tip_bellAnim.gameObject.SetActive(false);
                        tip_roleAnim.gameObject.SetActive(true);
                        tip_roleAnim.anim.Play("newAnimation", 1);
                        tipTextCanvas.gameObject.SetActive(true);
                        // Kills running tweens so a half-finished shrink cannot overwrite the new
                        // size.
                        tipTextCanvas.DOKill();
                        tipTextBg.DOKill();
                        tipTextValue.text = "";
                        tipTextCanvas.alpha = 1;
                        tipTextBg.sizeDelta = Vector2.zero;
                        DOTween.To(() => tipTextBg.sizeDelta, x => tipTextBg.sizeDelta = x, new Vector2(360, 225), 0.3f).OnComplete(async () =>
                        {
                            tipTextValue.text = showValue;
                            // Starting the role animation again gives its totalTime, which sets
                            // how long the text stays: a 3.6 s clip keeps it for 3600 − 600 = 3000
                            // ms.
                            await TimerComponent.Instance.WaitAsync((long)(tip_roleAnim.anim.Play("newAnimation", 1).totalTime*1000-600));
                            tipTextValue.text = "";
                            DOTween.To(() => tipTextBg.sizeDelta, x => tipTextBg.sizeDelta = x, Vector2.zero, 0.3f).OnComplete(() =>
                            {
                                tip_roleAnim.gameObject.SetActive(false);
                                tip_bellAnim.gameObject.SetActive(true);
                                tipTextCanvas.gameObject.SetActive(false);
                            });
                        });
                        // Each call displays at most one text.
                        break;
                    }
                }
            }
        }
        public bool GetIsOnDrage()
        {
            return isOneDrage;
        }
        /// <summary>
        /// Passing true turns off raycast blocking on every board item, so taps and drags pass
        /// through them; OtherRangeClickSet pairs this with the tutorial blocker.
        /// </summary>
        public void SetChildItemUnClick(bool isUnClick)
        {
            foreach (var item in selfItem)
            {
                item.Value.canvasGroup.blocksRaycasts = !isUnClick;
            }
        }
        /// <summary>
        /// Clears every item's merge highlight; DrageOn calls this first so only the current hover
        /// target stays lit.
        /// </summary>
        public void SetChildItemOnAnimFalse()
        {
            foreach (var item in selfItem)
            {
                item.Value.WillSynthesisAnimSet(false);
            }
        }
        /// <summary>
        /// 拖动检测点亮检测还是选中检测
        /// </summary>
        /// <param name="lastLattice"></param>
        public void DrageOn(int lastLattice,long drageId)
        {
            // Called while dragging from lastLattice. A dragged tool lights the hovered item
            // according to its kind's rule. Any item lights when drageId equals the target's lId
            // and the target is neither unknown nor blocked. Blocked means the same lId at max
            // level, or a different lId that is locked. Tool highlights are set before that check,
            // so they can stay lit on a blocked target.
            SetChildItemOnAnimFalse();
            if (lastLattice == targetLattice)
            {
                return;
            }
            if (selfItem.TryGetValue(targetLattice, out UISynthesisItemComponent com))
            {
                BaseSynthesis targetItem = com.curBaseData;
                // selfItem must hold the source lattice, since the drag started from an item
                // there.
                BaseSynthesis dragItem = selfItem[lastLattice].curBaseData;
                //判断合成物品的种类是否为工具类，工具类的话点击相同的物品进行相应的操作，不相同则没有反应
                switch (dragItem.synthesisKind)
                {
                    // 拆分器 needs a target level from 2 up to the tool's maxValue; for example,
                    // maxValue 4 lights levels 2, 3 and 4. Here the 道具 test is made on the dragged
                    // item.
                    case BaseSynthesis.SynthesisKind.拆分器:
                        if (targetItem.nLevel <= dragItem.maxValue && targetItem.nLevel>1 && dragItem.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具 )
                        {
                            com.WillSynthesisAnimSet(true);
                        }
                        break;
                    // 复制器 also accepts level 1, up to maxValue.
                    case BaseSynthesis.SynthesisKind.复制器:
                        if (targetItem.nLevel <= dragItem.maxValue && dragItem.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具 )
                        {
                            com.WillSynthesisAnimSet(true);
                        }
                        break;
                    // 充能器 lights only containers that are not 道具.
                    case BaseSynthesis.SynthesisKind.充能器:
                        if (targetItem.synthesisType==BaseSynthesis.SynthesisType.容器 && targetItem.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具)
                        {
                            com.WillSynthesisAnimSet(true);
                        }
                        break;
                }
                //锁定状态物品与达到合成最大值的物品不需要合成动画
                bool isWei = (this.IsMaxLevelItem(com.lId) && com.lId == selfItem[lastLattice].lId) || (com.lId != selfItem[lastLattice].lId && com.isLock);
                //待拖动状态物体需要合成动画
                if (com.isUnknown || isWei)
                {
                    return;
                }
                if (drageId == com.lId)
                {
                    com.WillSynthesisAnimSet(true);
                }
            }
        }
        /// <summary>
        /// 拖拽结束检测检测是否需要建造物体
        /// </summary>
        /// <param name="lastLattice">起始托拽格子</param>
        public async void OnLaodDragEnd(int lastLattice)
        {
            //保证普通合成物品拖进背包，背包改变状态之后可以在次执行普通合成物品的拖拽操作
            if(IntoBackpack(lastLattice))
            {
                // A drop on a 背包 item is handled entirely by IntoBackpack, including its own
                // request.
                return;
            }
            //如果在同一个格子父节点进行拖拽则直接恢复原位
            if (lastLattice == targetLattice)
            {
                // A drop back on the source snaps the item home and reapplies its task-need
                // marker.
                selfItem[lastLattice].transform.localPosition = Vector3.zero;
                selfItem[lastLattice].TaskNeedSet(selfItem[lastLattice].isTaskNeed);
                return;
            }
            // Past the two exits above, the drop is resolved against the cache. An empty target
            // moves the item, a blocked target sends it back, a matching item below max level
            // merges, and anything else swaps the two. Every path that reaches the end sends the
            // full list with SynthesisRequest; the early returns send nothing.
            UserSynthesis dragUserItem = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == lastLattice);
            UserSynthesis targetUserItem = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == targetLattice);
            //点击到同级物品则不进行拖拽操作，该条件只用于教学
            if(curTickGuideStep>=5 && curTickGuideStep<8 && targetUserItem==null)
            {
                // During tutorial steps 5 to 7, a drop onto an empty lattice is refused and the
                // item flies back.
                selfItem[lastLattice].ReturnSelfTransform();
                return;
            }
            //目标格子是否存在物品
            if (targetUserItem == null)
            {
                // A move only rewrites the cached lattice; UpdateInfo then destroys the old
                // component and builds a new one at the new lattice.
                dragUserItem.lattice = targetLattice;
                UpdateInfo();
            }
            else
            {
                if (selfItem.TryGetValue(targetLattice, out UISynthesisItemComponent com))
                {
                    //锁定状态物品与达到合成最大值的物品不允许拖拽
                    bool isWei = (this.IsMaxLevelItem(com.lId) && com.lId == selfItem[lastLattice].lId) || (com.lId != selfItem[lastLattice].lId && com.isLock);
                    if (com.isUnknown||isWei)
                    {
                        // The prompt appears only when the dragged item itself is at max level;
                        // other refusals just send it back.
                        if (IsMaxLevelItem(selfItem[lastLattice].lId))
                        {
                            PromotBox.Show("已达最高等级，无法继续合成");
                        }
                        selfItem[lastLattice].ReturnSelfTransform();
                        UpdateInfo();
                        return;
                    }
                }
                BaseSynthesis dragItemDate = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == dragUserItem.lId);
                //目标格子物品与拖拽格子物品是否相同
                if (selfItem[lastLattice].lId == com.lId && dragItemDate.nLevel < dragItemDate.nMaxLevel)
                {
                    // Reached when both lIds match and dragItemDate is below nMaxLevel; com is the
                    // target's component from the lookup above.
                    isCurSynthesis = true;
                    // The result is the config row named by synthesizedToId.
                    BaseSynthesis newItem = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == dragItemDate.synthesizedToId);
                    // Both inputs leave the cache and one new entry takes the target lattice, so
                    // the source lattice becomes empty.
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Remove(dragUserItem);
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Remove(targetUserItem);
                    var item = new UserSynthesis();
                    item.lId = newItem.lId;
                    item.lattice = targetLattice;
                    item.curClickTimes = 0;
                    item.countdownEndTime = 0;
                    item.isLock = false;
                    // A new container starts full, with its click count set to maxValue.
                    if(newItem.synthesisType==BaseSynthesis.SynthesisType.容器)
                    {
                        item.curClickTimes = newItem.maxValue;
                    }
                    // New 百宝袋 and 百宝箱 items start locked.
                    if (newItem.synthesisKind == BaseSynthesis.SynthesisKind.百宝袋||newItem.synthesisKind==BaseSynthesis.SynthesisKind.百宝箱)
                    {
                        item.isLock = true;
                    }
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Add(item);
                    // A merge reveals the eight neighbours of the target, in the cache as well as
                    // on screen.
                    SetAroundItemKnown(targetLattice);
                    UpdateInfo();
                    // Selecting the merged item opens its details. UpdateInfo is async, so this
                    // finds whatever component the lattice holds at this moment.
                    if (selfItem.TryGetValue(targetLattice, out UISynthesisItemComponent com2))
                    {
                        com2.OnSelfBtnClick();
                    }
                    //合成物品等级达到5级且不是金币，才允许生产副产品金币
                    if (newItem.nLevel >= 5 && newItem.synthesisKind != BaseSynthesis.SynthesisKind.金币)
                    {
                        // From level 5 up, except for 金币 itself, a 金币 item is added to the
                        // now-empty source lattice and flies in from the target.
                        UserSynthesis us = new UserSynthesis()
                        {
                            lId = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.synthesisKind == BaseSynthesis.SynthesisKind.金币).lId,
                            curClickTimes = 0,
                            countdownEndTime=0,
                            lattice = lastLattice,
                            isLock=false,
                            isUnkonw= false,
                        };
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Add(us);
                        // The coin is built directly rather than through UpdateInfo, then
                        // registered in selfItem after any component already there is removed.
                        var produceItem = await CreateSynthesisItemUI.Create();
                        produceItem.transform.SetParent(lattices[us.lattice].transform, false);
                        produceItem.SetDate(us.lId, us.lattice, us.isLock, us.isUnkonw);
                        //把老旧物体销毁
                        if (selfItem.TryGetValue(produceItem.latticeInt, out var oldItem))
                        {
                            selfItem.Remove(produceItem.latticeInt);
                            oldItem.RemoveSelf();
                        }
                        selfItem.Add(produceItem.latticeInt, produceItem);
                        produceItem.SelfSynthesisProducesAnim(lattices[targetLattice].transform.position);
                        //合成的物品如果满足掉落泡泡的条件则在场景中随机生成泡泡
                        int rd = RandomHelper.Rand(0, 9);
                        // A bubble appears only on a draw of 0, and only for a source that is a 掉落
                        // item and not a 道具. It lasts 600000 ms, ten minutes, and tapping it opens
                        // the bubble details.
                        if (rd == 0 && dragItemDate.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具 && dragItemDate.synthesisType == BaseSynthesis.SynthesisType.掉落)
                        {
                            UISynthesisBubblesItemComponent bubbles = await CreateSynthesisBubblesItemUI.Create();
                            bubbles.transform.SetParent(bubblesParent, false);
                            bubbles.transform.position = lattices[targetLattice].transform.position;
                            bubbles.SetDate(dragItemDate.lId, TimeFunc.GetTimeStamp() + 600000);
                            bubbles.BubblesAction = () => { BobblesDatePanel(bubbles); };
                        }
                    }
                    AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "Right (bells)");
                    // The second argument grows with the level of the inputs: level 3 gives 0.5 +
                    // 0.6 = 1.1.
                    SingleInstance<MusicManager>.Instance.PlayEffect(clip, 0.5f + dragItemDate.nLevel * 0.2f);

                    // The tutorial callback fires once and is cleared.
                    if (TickGuideDrageEndAction != null)
                    {
                        TickGuideDrageEndAction?.Invoke();
                        TickGuideDrageEndAction = null;
                    }
                }
                else
                {
                    // Different items swap lattices in the cache, and UpdateInfo then redraws
                    // both.
                    dragUserItem.lattice = targetLattice;
                    targetUserItem.lattice = lastLattice;
                    UpdateInfo();
                }
            }
            // Sends the whole listUserSyntheses; a 200 reply refreshes the unlock list.
            SynthesisRequest();
        }
        /// <summary>
        /// 用于拖拽道具到物品上给物品添加时间
        /// </summary>
        public void OnPropsDragEnd(int lastLattice)
        {
            // Drop handler for props. Backpack drops go to IntoBackpack, and a valid tool use
            // sends UsePropsRequest for the source lattice. Any other drop, including a refused
            // tool use after its prompt, falls back to OnLaodDragEnd as an ordinary move, merge or
            // swap.
            if (IntoBackpack(lastLattice))
            {
                return;
            }
            var curItemBaseData = selfItem[lastLattice].curBaseData;
            bool isUse = false;
            // Tools act only on another lattice holding an item that is neither locked nor
            // unknown.
            if (lastLattice != targetLattice && selfItem.TryGetValue(targetLattice,out var targetItem) && !targetItem.isLock && !targetItem.isUnknown)
            {
                var targetItemBaseDate = targetItem.curBaseData;
                // Finds the top-level item of the target's district and kind; its synthesisType
                // tells whether the target belongs to a container line, which 拆分器 and 复制器 refuse.
                BaseSynthesis newItem = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => 
                t.synthesisDistrict == targetItemBaseDate.synthesisDistrict&&t.synthesisKind==targetItemBaseDate.synthesisKind&&t.nLevel==targetItemBaseDate.nMaxLevel);
                if(newItem==null)
                {
                    PromotBox.Show("获取最高等级物品错误");
                }
                switch (curItemBaseData.synthesisKind)
                {
                    case BaseSynthesis.SynthesisKind.充能器:
                        if(targetItemBaseDate.synthesisType == BaseSynthesis.SynthesisType.容器 && targetItemBaseDate.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具)
                        {
                            // 充能器 sends the request and runs the target's add-count effect at
                            // once, without waiting for the reply.
                            UsePropsRequest(lastLattice);
                            targetItem.UseAddCountProps();
                            isUse = true;
                        }
                        else
                        {
                            PromotBox.Show("仅可对非道具的容器使用");
                        }
                        break;
                    case BaseSynthesis.SynthesisKind.拆分器:
                        // Uses the same level rule as the hover highlight in DrageOn, plus the
                        // container-line check.
                        if (targetItemBaseDate.nLevel <= curItemBaseData.maxValue && targetItemBaseDate.nLevel > 1 && targetItemBaseDate.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具 && newItem.synthesisType != BaseSynthesis.SynthesisType.容器)
                        {
                            UsePropsRequest(lastLattice);
                            isUse = true;
                        }
                        else if(targetItemBaseDate.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具 || newItem.synthesisType == BaseSynthesis.SynthesisType.容器)
                        {
                            PromotBox.Show("不可对道具、容器及容器配件使用");
                        }
                        else if(targetItemBaseDate.nLevel> curItemBaseData.maxValue)
                        {
                            PromotBox.Show("仅可对" + curItemBaseData.maxValue + "级及一下物品使用");
                        }
                        break;
                    case BaseSynthesis.SynthesisKind.复制器:
                        if (targetItemBaseDate.nLevel <= curItemBaseData.maxValue && targetItemBaseDate.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具 && newItem.synthesisType != BaseSynthesis.SynthesisType.容器)
                        {
                            UsePropsRequest(lastLattice);
                            isUse = true;
                        }
                        else if (targetItemBaseDate.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具 || newItem.synthesisType == BaseSynthesis.SynthesisType.容器)
                        {
                            PromotBox.Show("不可对道具、容器及容器配件使用");
                        }
                        else if (targetItemBaseDate.nLevel > curItemBaseData.maxValue)
                        {
                            PromotBox.Show("仅可对" + curItemBaseData.maxValue + "级及一下物品使用");
                        }
                        break;
                }
            }
            if(!isUse)
            {
                OnLaodDragEnd(lastLattice);
            }
        }
        /// <summary>
        /// 发送后台合成请求
        /// </summary>
        private void SynthesisRequest()
        {
            // Sends the whole cached board for the server to store; the callback reacts only to
            // codes 200 and 400.
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_Synthesis, SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    UpdateAndSaveUnlock();
                }
            });
        }
        /// <summary>
        /// 把物品拖进背包的请求
        /// </summary>
        /// <param name="lastLattice"></param>
        /// <returns></returns>
        private bool IntoBackpack(int lastLattice)
        {
            // Returns true when the drop target is another lattice holding a 背包 item; the request
            // carries only the source lattice. A 200 reply replaces the backpack list and removes
            // the source entry from the board cache, and a 400 reply sends the item back. The
            // tutorial callback and the sound run right away, before any reply.
            if (lastLattice != targetLattice && selfItem.TryGetValue(targetLattice, out var item) && item.curBaseData.synthesisKind == BaseSynthesis.SynthesisKind.背包)
            {
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_IntoSynthesisBackPack, lastLattice, (message) =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                        selfItem[lastLattice].ReturnSelfTransform();
                    }
                    else if (message.code == 200)
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackItems = message.Get<List<UserSynthesis>>();
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Remove(SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == lastLattice));
                        UpdateInfo();
                    }
                });
                if(IntoBackpackAction != null)
                {
                    IntoBackpackAction?.Invoke();
                    IntoBackpackAction = null;
                }
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "IntoBackpack");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 重新格子按钮组件，
        /// </summary>
        public void ReSetChildItemSelect()
        {
            // Deselects every item and rebinds its button to its own click handler only, which
            // drops listeners added elsewhere.
            foreach (var item in selfItem)
            {
                item.Value.SelectSet(false);
                item.Value.selfBtn.onClick.RemoveAllListeners();
                item.Value.selfBtn.onClick.AddListener(item.Value.OnSelfBtnClick);
            }
        }

        #region 点击生产
        public void SendSynthesisProducesRequest(int latticeInt)
        {
            // Produces one item from the container at latticeInt into a random empty lattice close
            // to it. Stamina counts as used up only when it is 0 or less and unUseStaminaTime has
            // already passed; that case opens the stamina purchase panel.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina <= 0&& SingleInstance<Cache>.Instance.userInfoCache.userInfo.unUseStaminaTime< TimeFunc.GetTimeStamp())
            {
                PromotBox.Show("体力不足");
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "SynthesisUnProduces");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip);
                UIAddCurrencyFactory.Show(ConsumptionType.体力);
                return;
            }
            // While a request is in flight, further taps are ignored.
            if (IsSendRequest)
            {
                IsSendRequest = false;
                if (!FindNearEmptyLattice(latticeInt, out var near))
                {
                    AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "SynthesisUnProduces");
                    SingleInstance<MusicManager>.Instance.PlayEffect(clip);
                    IsSendRequest = true;
                    return;
                }
                UserSynthesis curItem = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == latticeInt);
                SynthesisRequest request = new SynthesisRequest();
                request.lId = curItem.lId;
                request.lastLattice = latticeInt;
                // near holds only the empty lattices of the closest range that has any, so the
                // output lands as close as possible.
                int randomIndex = RandomHelper.Rand(0, near.Count - 1);
                request.targetLattice = near[randomIndex];
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SynthesisProduces, request, async message =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                        IsSendRequest = true;
                    }
                    else if (message.code == 200)
                    {
                        AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "SynthesisProduces");
                        SingleInstance<MusicManager>.Instance.PlayEffect(clip);
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = message.Get<List<UserSynthesis>>();
                        // If the container's own lattice is missing from the reply, the container
                        // was used up, and its component and children are removed.
                        if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == latticeInt) == null && lattices.TryGetValue(request.lastLattice, out Button back))
                        {
                            if (selfItem.TryGetValue(request.lastLattice, out UISynthesisItemComponent oldcom))
                            {
                                selfItem.Remove(request.lastLattice);
                                oldcom.RemoveSelf();
                            }
                            EX.RemoveChildren(back.transform);
                        }
                        UserSynthesis userProduceItem = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == request.targetLattice);
                        BaseSynthesis userProduceItemDate = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == userProduceItem.lId);
                        // Only the produced item is built here; the rest of the board is not
                        // rebuilt.
                        var item = await CreateSynthesisItemUI.Create();
                        item.transform.SetParent(lattices[userProduceItem.lattice].transform, false);
                        item.SetDate(userProduceItem.lId, userProduceItem.lattice, userProduceItem.isLock, userProduceItem.isUnkonw);
                        if (selfItem.TryGetValue(item.latticeInt, out UISynthesisItemComponent oldItem))
                        {
                            selfItem.Remove(item.latticeInt);
                            oldItem.RemoveSelf();
                        }
                        selfItem.Add(item.latticeInt, item);
                        // The new item flies in from the container's lattice.
                        item.SelfSynthesisProducesAnim(lattices[latticeInt].transform.position);
                        UIStatusbarCompent.Instance.CheckStamins();
                        CheakWillFinishTask();
                        // Tutorial step 3 moves to 4, and 4 moves to 5, after a successful
                        // production.
                        if(curTickGuideStep == 3)
                        {
                            TickGuide(4);
                        }
                        else if(curTickGuideStep==4)
                        {
                            TickGuide(5);
                        }
                        IsSendRequest = true;
                    }
                });
            }
        }
        #endregion

        public void InitTaskRequest()
        {

            // The payload is a false bool; the reply replaces the cached task list and rebuilds
            // the cards.
            bool read = false;
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SynthesisTaskRequest, read, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks = message.Get<List<SynthesisTask>>();
                    UpdateTaskInfo();
                }
            });
        }
        /// <summary>
        /// Rebuilds every order card from listSynthesisTasks. Cards whose task has vanished play
        /// their leave animation, and the ids still present are kept. After tasksParent is cleared,
        /// only tasks missing from that set play the entry animation.
        /// </summary>
        public async void UpdateTaskInfo()
        {
            //获取请求成功时当前订单界面含有的未完成的订单
            List<long> unFinish = new List<long>();
            if (thisSynthesisTaskItem.Count > 0)
            {
                foreach (var item in thisSynthesisTaskItem)
                {
                    if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == item.taskId) == null)
                    {
                        item.TaskAnim(false, false);
                        continue;
                    }
                    else
                    {
                        unFinish.Add(item.taskId);
                    }
                }
            }
            EX.RemoveChildren(tasksParent);
            curTask.Clear();
            thisSynthesisTaskItem.Clear();
            bool isGuide = false;
            foreach (var userItem in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks)
            {
                //当许愿时间小于当前时间的时候不进行任务显示
                if (userItem.taskType == SynthesisTaskType.许愿)
                {
                    // A 许愿 task is hidden once LimitTime has passed, its config row is missing,
                    // finishCount has reached taskCount, or it needs nothing.
                    var itemDate = SingleInstance<Cache>.Instance.baseData.ListBaseWishSynthesisTask.Find(t => t.lId == userItem.lBaseId);
                    if (userItem.LimitTime < TimeFunc.GetTimeStamp() || itemDate == null || userItem.finishCount >= itemDate.taskCount
                         || userItem.needList.Count == 0)
                    {
                        continue;
                    }
                }
                //过时的建筑订单则忽略
                else if(userItem.taskType == SynthesisTaskType.过时的许愿||userItem.taskType==SynthesisTaskType.完成的许愿)
                {
                    continue;
                }
                {
                    curTask.Add(userItem.taskId);
                    // Cards are created one after another with await, so they keep the order of
                    // the task list.
                    var item = await CreateSynthesisTaskItemUI.Create();
                    item.transform.SetParent(tasksParent, false);
                    item.SetTaskDate(userItem.taskId);
                    //如果当前订单是刚出来的则执行播放果冻动画
                    if (!unFinish.Contains(userItem.taskId))
                    {
                        item.TaskAnim(true, true);
                    }
                    thisSynthesisTaskItem.Add(item);
                    // Tapping the card opens the unlock panel for its task type; tapping a needed
                    // item opens that item's detail plane.
                    item.taskItemAction = (com) =>
                    {
                        //点击任务前往制作图纸界面
                        CompleteTasks(com);
                    };
                    item.needItemDetailAction = (id) =>
                    {
                        //点击任务前往制作图纸界面
                        UpdateUserUnlockSynthesis(id);
                    };

                }
            }

            // Building 16 is cast to its own component type to refresh its 许愿 tip.
            var lesson = (UnlockBuildingComponent_16)UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 16);
            if (lesson != null)
            {
                lesson.WishTaskTipSet();
            }

            // isGuide is never set in this method, so the check always runs.
            if (!isGuide)
            {
                CheakWillFinishTask();
            }
        }
        /// <summary>
        /// 获取领取任务物品当前唯一标识格子
        /// </summary>
        /// <param name="lastLattice"></param>
        public void GetCurDrageItem(int lastLattice)
        {
            // Stores the source lattice of the item being dragged toward a task.
            curDrageItemLattice = lastLattice;
        }

        /// <summary>
        /// 完成任务执行的动画
        /// </summary>
        /// <param name="com"></param>
        private void CompleteTasks(UISynthesisTaskItemComponent com)
        {
            // Opens the unlock panel according to task type. 建筑 passes the building id from
            // config, while 村民 and 许愿 pass -1 with the type and task id; other types do nothing. A
            // task no longer in the cache triggers a prompt and a rebuild of the cards.
            var task = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == com.taskId);
            if (task == null)
            {
                PromotBox.Show("任务已过时");
                UpdateTaskInfo();
                return;
            }
            if (task.taskType == SynthesisTaskType.建筑)
            {
                UIBuildingUnlockFactory.Show(SingleInstance<Cache>.Instance.baseData.ListBaseBuildingSynthesisTask.Find(t => t.lId == task.lBaseId).buidlingId);
            }
            else if(task.taskType==SynthesisTaskType.村民)
            {
                UIBuildingUnlockFactory.Show(-1, SynthesisTaskType.村民, task.taskId);
            }
            else if(task.taskType == SynthesisTaskType.许愿)
            {
                UIBuildingUnlockFactory.Show(-1, SynthesisTaskType.许愿, task.taskId);
            }
        }
        /// <summary>
        /// 检测订单完成物体种类是否齐全，并下发请求
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public bool CheakSynthesisTask(UISynthesisTaskItemComponent com)
        {
            Debug.Log("任务id" + com.taskId);
            // For each unit of each need, picks the first unused, unlocked and known lattice
            // holding that item, and returns false as soon as one unit has none. For example,
            // needs A×2 and B×1, with A on lattices 3 and 10 and B on 5, give [3, 10, 5]. Nothing
            // on the board changes when it returns false.
            SynthesisTask task = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == com.taskId);
            List<int> lattices = new List<int>();
            for (int i = 0; i < task.needList.Count; i++)
            {
                //获取需要合成物品的数量
                for (int j = 0; j < task.needList[i].count; j++)
                {
                    //此变量用于当前格子物品不满足任务时跳出当前循环
                    bool isLoop = false;
                    for (int k = 0; k < SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Count; k++)
                    {
                        //在格子中找需要交付的物品id是否一致，如果一致则加入任务需求格子集合中，不一致则直接跳出本次循环
                        if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].lId == task.needList[i].itemId
                            && !SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].isLock
                            && !SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].isUnkonw
                            && !lattices.Contains(SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].lattice))
                        {
                            lattices.Add(SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].lattice);
                            isLoop = true;
                            break;
                        }
                    }
                    //没有物品符合跳出循环
                    if (!isLoop)
                    {
                        return false;
                    }
                }
            }
            var finish = new SynthesisTaskFinish();
            finish.taskId = task.taskId;
            finish.lattices = lattices;
            // Every chosen item stops taking raycasts and flies to the card over one second. Only
            // the last item's tween sends the finish request when it completes, so the request
            // waits for the animation.
            for (int i = 0; i < finish.lattices.Count; i++)
            {
                if (selfItem.TryGetValue(finish.lattices[i], out var item))
                {
                    item.canvasGroup.blocksRaycasts = false;
                    if (i == finish.lattices.Count - 1)
                    {
                        item.transform.DOMove(com.transform.position, 1f).SetEase(Ease.InSine).OnComplete(() =>
                        {
                            //棋盘上物品移动结束发送任务交付请求
                            SendTaskRequest(finish);
                        });
                    }
                    else
                    {
                        item.SelfMoveAnim(com.transform.position, 1);
                    }
                }
                else
                {
                    Debug.Log("无此任务交付物品");
                }
            }
            return true;
        }

        /// <summary>
        /// 发送任务请求，并且接受请求得到的返回信息
        /// </summary>
        /// <param name="finish"></param>
        private void SendTaskRequest(SynthesisTaskFinish finish)
        {
            // A 200 reply replaces the board, tasks, building unlocks, stars, shelves and
            // experience with the values in the result, and subtracts needSilver from the silver
            // string. The status bar and board are then redrawn and the tasks fetched again.
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SynthesisTaskResult, finish, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    var result = message.Get<SynthesisTaskFinishResult>();
                    //接收合成品和订单的数据
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = result.userSyntheses;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks = result.synthesisTasks;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks = result.userBuilderUnlocks;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCurUnlockBuilder = result.userCurUnlockBuilder;
                    //刷新星星数目
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars = result.curStart;
                    //刷新金币
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntSub(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, result.needSilver.ToString());
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listShelvesItem = result.curShelves;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userExperience = result.curExperience;
                    UIStatusbarCompent.Instance.UpdateUserLevelAndExp();
                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    UpdateInfo();
                    InitTaskRequest();
                }
            });
        }
        /// <summary>
        /// 检测当前是否能提交任务
        /// </summary>
        private void CheakWillFinishTask()
        {
            // Clears the task markers on all items. For each shown card it then counts the
            // unlocked, known board items for each need, marks them, shows the count on the card,
            // and flags the card when every need is met. For example, a need of 3 with 2 matching
            // items shows 2 and leaves the card unflagged. 许愿 cards move to the top of their
            // parent.
            foreach (var item in selfItem)
            {
                item.Value.TaskNeedSet(false);
                item.Value.isTaskNeed = false;
            }
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Count <= 0)
            {
                return;
            }
            willFinishTasks.Clear();
            for (int i = 0; i < thisSynthesisTaskItem.Count; i++)
            {
                SynthesisTask task = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == thisSynthesisTaskItem[i].taskId);
                if (task != null)
                {
                    bool canFinish = true;
                    for (int j = 0; j < task.needList.Count; j++)
                    {
                        int itemCount = 0;
                        for (int k = 0; k < SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Count; k++)
                        {
                            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].lId == task.needList[j].itemId && !SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].isLock && !SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].isUnkonw)
                            {
                                // selfItem must hold every cached lattice at this point; the
                                // indexer throws KeyNotFoundException for a missing key.
                                selfItem[SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].lattice].TaskNeedSet(true);
                                selfItem[SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses[k].lattice].isTaskNeed = true;
                                itemCount += 1;
                            }
                        }
                        thisSynthesisTaskItem[i].CurTaskNeedCount(task.needList[j].itemId, itemCount);
                        if (task.needList[j].count > itemCount)
                        {
                            canFinish = false;
                        }
                    }
                    if (canFinish)
                    {
                        willFinishTasks.Add(thisSynthesisTaskItem[i]);
                        thisSynthesisTaskItem[i].WillFinishSet(true);
                    }
                    else
                    {
                        thisSynthesisTaskItem[i].WillFinishSet(false);
                    }
                    //如果是许愿任务则提升到顶部
                    if (task.taskType == SynthesisTaskType.许愿)
                    {
                        thisSynthesisTaskItem[i].transform.SetAsFirstSibling();
                    }
                }
            }
        }



        #region 出售酬劳
        /// <summary>
        /// Hides the item, plays the coin animation and queues the sale; the sell button changes
        /// sprite and now undoes the sale. Nothing is sent here, because CheackSell sends the queue
        /// later.
        /// </summary>
        private void SynthesisReadySell(UISynthesisItemComponent com, int value)
        {
            com.transform.gameObject.SetActive(false);
            //直接给客户端添加货币增加到达条，服务器后端是在物体点击出售之后直接添加货币
            UIStatusbarCompent.Instance.ReceiveCcurrency(com.transform.position, ConsumptionType.银币, value, () =>
            {
                // Each time the arrival callback fires, it adds one to the silver string.
                SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, "1");
                UIStatusbarCompent.Instance.UpdateUserInfoUI();
            }, false, 1f, ReceiveAnimType.右下散开);
            SynthesisSellRequest request = new SynthesisSellRequest();
            request.lId = com.lId;
            request.lattice = com.latticeInt;
            readySells.Add(request);
            sellValue.transform.gameObject.SetActive(false);
            sellBtnImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_034");
            sellBtn.onClick.RemoveAllListeners();
            sellBtn.onClick.AddListener(() =>
            {
                UnReadySell(com, value);
            });
        }
        private void UnReadySell(UISynthesisItemComponent com, int value)
        {
            // Takes the queued sale for this lattice out, subtracts the full value from the silver
            // string, shows the item again and turns the button back into a sell button.
            readySells.Remove(readySells.Find(t => t.lattice == com.latticeInt));
            SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntSub(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, value.ToString());
            UIStatusbarCompent.Instance.UpdateUserInfoUI();
            com.transform.gameObject.SetActive(true);
            sellBtnImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_033");
            sellValue.transform.gameObject.SetActive(true);
            sellBtn.onClick.RemoveAllListeners();
            sellBtn.onClick.AddListener(() =>
            {
                SynthesisReadySell(com, value);
            });
        }
        public void CheackSell()
        {
            // Hides the detail panel, sends one request for each queued sale, and clears the queue
            // straight away. Each 200 reply replaces the board list and redraws it, so the board
            // ends as the last reply describes it.
            detailBg.gameObject.SetActive(false);
            if (readySells.Count > 0)
            {
                foreach (var item in readySells)
                {
                    SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SellSynthesis, item, (message) =>
                    {
                        if (message.code == 400)
                        {
                            PromotBox.Show(message.Get<string>());
                        }
                        else if (message.code == 200)
                        {
                            SynthesisSellResult result = message.Get<SynthesisSellResult>();
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = result.userSyntheses;
                            UpdateInfo();
                        }
                    });
                }
                readySells.Clear();
            }
        }
        #endregion

        #region 货架上物品请求
        /// <summary>
        /// 获取超过配表行数后的货架物品
        /// </summary>
        public void GetShelvesItem()
        {
            // Clears the shelf UI and fetches the list again. A card is created for each entry not
            // yet used and bound to AddShelvesItemToLattice. The count text and background are set
            // only after every card exists, because each creation is awaited inside the loop.
            EX.RemoveChildren(shelves);
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_ShelvesOfthesis, null, async (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listShelvesItem = message.Get<List<ShelvesItem>>();
                    foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listShelvesItem)
                    {
                        if (item.isUsed)
                        {
                            continue;
                        }

                        var New = await CreateShelvesItemUI.Create();
                        New.SetDate(item.itemId);
                        New.ShelvesItemAction = AddShelvesItemToLattice;
                        New.transform.SetParent(shelves,false);
                    }
                    selvesCountText.text = shelves.childCount.ToString();
                    // The background shows only while the shelf is empty.
                    shelvesBg.enabled = shelves.childCount <= 0;
                }
            });
        }
        private void AddShelvesItemToLattice(UIShelvesItemComponent com)
        {
            // Sends queued sales first, then moves one shelf item to a random empty lattice.
            // isOnShelvesClick stays true from here until the fly animation ends or the server
            // refuses, so taps in between are ignored. The card's action is cleared before sending
            // so it cannot fire twice.
            CheackSell();
            if (!isOnShelvesClick)
            {
                isOnShelvesClick = true;
                if (!FindEmptyLattice(out var emptyLatices))
                {
                    isOnShelvesClick = false;
                    return;
                }
                com.ShelvesItemAction = null;
                AddSynthesisItemRequest request = new AddSynthesisItemRequest();
                request.lId = com.itemId;
                request.targetLattice = emptyLatices[RandomHelper.Rand(0, emptyLatices.Count - 1)];
                request.addType = AddSynthesisItemType.货架;
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_AddSynthesisItem, request, (message) =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                        isOnShelvesClick = false;
                    }
                    else if (message.code == 200)
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = message.Get<AddSynthesisItemResult>().listUserSyntheses;
                        com.icon.gameObject.SetActive(false);
                        UIStatusbarCompent.Instance.ReceiveSynthseis(shelves.transform.position, com.icon.sprite,1, lattices[request.targetLattice].transform, () =>
                        {
                            isOnShelvesClick = false;
                            UpdateInfo();
                            GetShelvesItem();
                            // An item with lId 166 starts the BeiBaoGuide sequence.
                            if(com.lId == 166)
                            {
                                BeiBaoGuide();
                            }
                            // Selecting the new lattice opens its details; this relies on selfItem
                            // already holding a component for that lattice.
                            selfItem[request.targetLattice].selfBtn.onClick.Invoke();
                            if (AddShelvesItemAction != null)
                            {
                                AddShelvesItemAction?.Invoke();
                            }
                            selvesCountText.text = shelves.childCount.ToString();
                            shelvesBg.enabled = shelves.childCount <= 0;
                        }, 0.5f, true);
                    }
                });
            }
        }
        #endregion

        #region 使用道具
        public void UsePropsRequest(int latticeInt)
        {
            // Uses the prop at latticeInt behind the request gate. The switch chooses the target:
            // chest kinds drop into the nearest empty lattice, tools use targetLattice, 加速器 plays
            // its board effect first, and currency kinds need no target. Any other kind reopens
            // the gate and sends nothing. The 400 reply and every 200 branch reopen the gate.
            if (IsSendRequest)
            {
                IsSendRequest = false;
                UserSynthesis curItem = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == latticeInt);
                BaseSynthesis curItemBaseDate = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == curItem.lId);
                if (selfItem.TryGetValue(latticeInt, out UISynthesisItemComponent synthesisItem))
                {
                    UsePropsRequest request = new UsePropsRequest();
                    request.propsKind = curItemBaseDate.synthesisKind;
                    request.lattice = latticeInt;

                    switch (request.propsKind)
                    {
                        case BaseSynthesis.SynthesisKind.百宝袋:
                        case BaseSynthesis.SynthesisKind.百宝箱:
                        case BaseSynthesis.SynthesisKind.装满金币的袋子:
                        case BaseSynthesis.SynthesisKind.体力宝箱:
                        case BaseSynthesis.SynthesisKind.蒙尘的箱子:
                        case BaseSynthesis.SynthesisKind.神秘的箱子:
                            if (!FindNearEmptyLattice(latticeInt, out var near))
                            {
                                // On a full board, a chest with one click left still opens, with
                                // its own lattice as the target.
                                if (curItem.curClickTimes == 1)
                                {
                                    near.Add(latticeInt);
                                }
                                else
                                {
                                    AudioClip audioClip = EX.GetBundle<AudioClip>(Game.Scene, "SynthesisUnProduces");
                                    SingleInstance<MusicManager>.Instance.PlayEffect(audioClip);
                                    IsSendRequest = true;
                                    return;
                                }
                            }
                            request.targetLattice = near[RandomHelper.Rand(0, near.Count - 1)];
                            break;
                        case BaseSynthesis.SynthesisKind.拆分器:
                        case BaseSynthesis.SynthesisKind.复制器:
                            request.targetLattice = targetLattice;
                            break;
                        case BaseSynthesis.SynthesisKind.充能器:
                            request.targetLattice = targetLattice;
                            // The 充能器 effect plays before the request is even sent.
                            UsePropsEnd(targetLattice);
                            break;
                        case BaseSynthesis.SynthesisKind.加速器:
                            UseTimeMoveAnim(latticeInt);
                            break;
                        case BaseSynthesis.SynthesisKind.金币:
                        case BaseSynthesis.SynthesisKind.钻石:
                        case BaseSynthesis.SynthesisKind.体力:
                        case BaseSynthesis.SynthesisKind.无限能量:
                            break;
                        default:
                            IsSendRequest = true;
                            return;
                    }

                    SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_UseProps, request, async (message) =>
                    {
                        if (message.code == 400)
                        {
                            PromotBox.Show(message.Get<string>());
                            IsSendRequest = true;
                        }
                        else if (message.code == 200)
                        {
                            var result = message.Get<UsePropsResult>();
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = result.curUserSynthesis;
                            switch (result.propsKind)
                            {
                                case BaseSynthesis.SynthesisKind.金币:
                                    // A currency prop flies maxValue units to the status bar, and
                                    // each arrival adds one to the matching cached counter. The
                                    // prop icon shrinks over 0.2 s before the board is redrawn and
                                    // the gate reopens.
                                    UIStatusbarCompent.Instance.ReceiveCcurrency(synthesisItem.transform.position, ConsumptionType.金币, curItemBaseDate.maxValue, () =>
                                    {
                                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars += 1;
                                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                                    }, false, 1f, ReceiveAnimType.右下散开);
                                    synthesisItem.icon.transform.DOScale(0, 0.2f).OnComplete(() =>
                                    {
                                        UpdateInfo();
                                        IsSendRequest = true;
                                    });
                                    break;
                                case BaseSynthesis.SynthesisKind.钻石:
                                    UIStatusbarCompent.Instance.ReceiveCcurrency(synthesisItem.transform.position, ConsumptionType.钻石, curItemBaseDate.maxValue, () =>
                                    {
                                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency += 1;
                                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                                    }, false, 1f, ReceiveAnimType.右下散开);
                                    synthesisItem.icon.transform.DOScale(0, 0.2f).OnComplete(() =>
                                    {
                                        UpdateInfo();
                                        IsSendRequest = true;
                                    });
                                    break;
                                case BaseSynthesis.SynthesisKind.体力:
                                    UIStatusbarCompent.Instance.ReceiveCcurrency(synthesisItem.transform.position, ConsumptionType.体力, curItemBaseDate.maxValue, () =>
                                    {
                                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina += 1;
                                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                                    }, false, 1f, ReceiveAnimType.右下散开);
                                    synthesisItem.icon.transform.DOScale(0, 0.2f).OnComplete(() =>
                                    {
                                        UpdateInfo();
                                        IsSendRequest = true;
                                    });
                                    break;
                                case BaseSynthesis.SynthesisKind.充能器:
                                case BaseSynthesis.SynthesisKind.拆分器:
                                case BaseSynthesis.SynthesisKind.复制器:
                                case BaseSynthesis.SynthesisKind.加速器:
                                    UpdateInfo();
                                    IsSendRequest = true;
                                    break;
                                case BaseSynthesis.SynthesisKind.无限能量:
                                    // Starts the unlimited-stamina display now and stores the end
                                    // time from the reply.
                                    UIStatusbarCompent.Instance.starInfiniteTime = TimeFunc.GetTimeStamp();
                                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.unUseStaminaTime = result.curUnUseStaminaTime;
                                    UpdateInfo();
                                    IsSendRequest = true;
                                    break;
                                case BaseSynthesis.SynthesisKind.百宝袋:
                                case BaseSynthesis.SynthesisKind.百宝箱:
                                case BaseSynthesis.SynthesisKind.装满金币的袋子:
                                case BaseSynthesis.SynthesisKind.体力宝箱:
                                case BaseSynthesis.SynthesisKind.蒙尘的箱子:
                                case BaseSynthesis.SynthesisKind.神秘的箱子:
                                    // Looks for the dropped item at the request's target. If
                                    // present, it is built, flown in from the prop's lattice and
                                    // registered only when the flight ends, and the detail panel
                                    // refreshes for the prop. If absent, the board is simply
                                    // redrawn.
                                    var addItem = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == request.targetLattice);
                                    if (addItem != null)
                                    {
                                        AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "SynthesisProduces");
                                        SingleInstance<MusicManager>.Instance.PlayEffect(clip);
                                        BaseSynthesis addItemBase = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == addItem.lId);
                                        var item = await CreateSynthesisItemUI.Create();
                                        item.transform.SetParent(lattices[addItem.lattice].transform, false);
                                        item.SetDate(addItem.lId, addItem.lattice, addItem.isLock);
                                        item.SelfSynthesisProducesAnim(lattices[latticeInt].transform.position, 0.3f, () =>
                                        {
                                            if (selfItem.TryGetValue(item.latticeInt, out var item2))
                                            {
                                                selfItem.Remove(item.latticeInt);
                                                item2.RemoveSelf();
                                            }
                                            selfItem.Add(item.latticeInt, item);
                                            IsSendRequest = true;
                                        });
                                        DetailShow(latticeInt);
                                    }
                                    else
                                    {
                                        UpdateInfo();
                                        IsSendRequest = true;
                                    }
                                    break;
                                default:
                                    IsSendRequest = true;
                                    break;
                            }
                        }
                    });

                    return;
                }
                IsSendRequest = true;
                // Reached only when no component is at the lattice; the gate reopens before the
                // throw.
                throw new Exception("无此道具");
            }
        }
        /// <summary>
        /// 使用道具结束后的动画
        /// </summary>
        /// <param name="lattice"></param>
        private async void UsePropsEnd(int lattice)
        {
            // Plays the effect at the lattice and hides it after the clip's totalTime in
            // milliseconds; Play is called a second time to read that length.
            usePropsEndAnim.transform.position = lattices[lattice].transform.position;
            usePropsEndAnim.gameObject.SetActive(true);
            usePropsEndAnim.anim.Play("tx_hcdjs_1_复制1", 1);
            await TimerComponent.Instance.WaitAsync((long)(usePropsEndAnim.anim.Play("tx_hcdjs_1_复制1", 1).totalTime * 1000));
            usePropsEndAnim.gameObject.SetActive(false);
        }
        #endregion
        #region 详细信息
        public void DetailShow(int latticeInt, bool isShow = true, bool isCurBobbles = false, UISynthesisBubblesItemComponent com = null, bool isCurCobwebs = false)
        {
            // With isShow false it only hides the panel. Otherwise it resets the click readouts
            // and fills the panel for a board lattice, or for a bubble when isCurBobbles is set
            // and com is given; both flags are kept for UpDate. isManipulate is true while the
            // panel fills and false at the end. The early returns for an empty lattice or a
            // missing config row leave it true, which keeps the hint timer in UpDate paused.
            if(!isShow)
            {
                detailBg.gameObject.SetActive(false);
                return;
            }
            isBobbles = isCurBobbles;
            isCobwebs = isCurCobwebs;
            clickTimes.gameObject.SetActive(false);
            maxClickTimes.gameObject.SetActive(false);
            reClickTime.gameObject.SetActive(false);
            reOneClick = 0;
            if (!isBobbles)
            {
                // Queued sales are sent before the panel shows another item.
                CheackSell();
                detailBg.gameObject.SetActive(true);
                curDetailLattice = latticeInt;
                isManipulate = true;
                UserSynthesis useItem = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == latticeInt);
                if (useItem == null)
                {
                    return;
                }


                BaseSynthesis Item = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == useItem.lId);
                if (Item == null)
                {
                    return;
                }
                //物品名称与描述
                nameAndLevel.text = Item.szName + "   " + Item.nLevel + "级";
                detailValue.text = Item.szDetail;
                //出售按钮恢复
                sellBtnImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_033");
                sellValue.transform.gameObject.SetActive(true);
                sellValue.text = Item.szPrice.ToString();
                sellBtn.onClick.RemoveAllListeners();
                sellBtn.onClick.AddListener(() =>
                {
                    // The sell button queues the sale at the item's szPrice.
                    SynthesisReadySell(selfItem[latticeInt], Item.szPrice);
                });
                //详细按钮
                detailBtn.onClick.RemoveAllListeners();
                detailBtn.onClick.AddListener(() =>
                {
                    UpdateUserUnlockSynthesis(Item.lId);
                    AudioClip audioClip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                    SingleInstance<MusicManager>.Instance.PlayEffect(audioClip);
                });
                // On a cobweb item, the hasten button removes the cobweb instead, for 12 to the
                // power of the level: level 2 costs 144.
                if (isCobwebs)
                {
                    detailValue.text += "(可消耗钻石去除蜘蛛网)";
                    unlockPropsBtn.gameObject.SetActive(false);
                    hastenBtn.gameObject.SetActive(true);
                    hastenTime.text = string.Empty;
                    hastenValue.text = Math.Pow(12, Item.nLevel).ToString();
                    hastenBtn.onClick.RemoveAllListeners();
                    hastenBtn.onClick.AddListener(() =>
                    {
                        OnRemoveCobwebd(latticeInt, (int)Math.Pow(12, Item.nLevel));
                    });
                }
                else
                {
                    // While a countdown is still running, the hasten button shows and the sell
                    // button hides.
                    bool isCurHasten = useItem.countdownEndTime > TimeFunc.GetTimeStamp();
                    //需要倒计时时加速按钮的开启与时间显示
                    hastenBtn.gameObject.SetActive(isCurHasten);
                    sellBtn.gameObject.SetActive(!isCurHasten);
                    if (isCurHasten)
                    {
                        long remainingTime = TimeFunc.ExecDateDiff2(useItem.countdownEndTime);
                        remainingTime = remainingTime / 1000;
                        if (isCurHastenFree)
                        {
                            hastenValue.text = "免费";
                        }
                        else
                        {
                            // Cost is two per started minute: 125 s left gives 125 / 60 = 2, plus
                            // 1, times 2 = 6.
                            int ss = ((int)remainingTime / 60 + 1) * 2;
                            hastenValue.text = ss.ToString();
                        }
                        hastenTime.text = TimeFunc.MiaoToSFM(remainingTime);
                        hastenBtn.onClick.RemoveAllListeners();
                        hastenBtn.onClick.AddListener(() =>
                        {
                            OnHastenBtnClick(latticeInt);
                        });
                    }
                    //道具解锁按钮状态
                    unlockPropsBtn.gameObject.SetActive(false);
                    // A locked prop shows the unlock button instead of the sell button; pressing
                    // it hides the button and uses the prop.
                    if (Item.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具 && useItem.isLock)
                    {
                        unlockPropsBtn.gameObject.SetActive(true);
                        sellBtn.gameObject.SetActive(false);
                        unlockPropsBtn.onClick.RemoveAllListeners();
                        unlockPropsBtn.onClick.AddListener(() =>
                        {
                            AudioClip audioClip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                            SingleInstance<MusicManager>.Instance.PlayEffect(audioClip);
                            unlockPropsBtn.gameObject.SetActive(false);
                            UsePropsRequest(latticeInt);
                        });
                    }
                }

                //常规按钮显示与调整
                if (useItem.isLock || (Item.synthesisType == BaseSynthesis.SynthesisType.容器 && Item.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具))
                {
                    // Locked items, containers that are not 道具, and 背包 items cannot be sold.
                    sellBtn.gameObject.SetActive(false);
                }
                else if (Item.synthesisKind == BaseSynthesis.SynthesisKind.背包)
                {
                    sellBtn.gameObject.SetActive(false);
                }
                //容器点击数量设置
                if (!useItem.isLock && Item.synthesisType == BaseSynthesis.SynthesisType.容器)
                {
                    int curTimes = useItem.curClickTimes;
                    if (Item.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具)
                    {
                        //每次恢复点击的时间
                        reOneClick = (long)(1000f * ((float)Item.countdown / (float)Item.maxValue));
                        curTimes += (int)((TimeFunc.GetTimeStamp() - useItem.recoverTime) / reOneClick);
                        if (curTimes > Item.maxValue)
                        {
                            curTimes = Item.maxValue;
                        }
                    }
                    clickTimes.text = curTimes.ToString();
                    maxClickTimes.text = "/" + Item.maxValue;
                    baseMaxClickTimes = Item.maxValue;
                    clickTimes.gameObject.SetActive(true);
                    maxClickTimes.gameObject.SetActive(true);
                }
                isManipulate = false;
                return;
            }
            if (isBobbles && com != null)
            {
                CheackSell();
                detailBg.gameObject.SetActive(true);
                isManipulate = true;

                BaseSynthesis Item = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == com.curId);
                if (Item == null)
                {
                    return;
                }
                //物品名称与描述
                nameAndLevel.text = Item.szName + "(泡泡)" + Item.nLevel + "级";
                detailValue.text = Item.szDetail + "(使用尖锐的钻石可戳破泡泡获得里面的道具)";
                sellBtn.gameObject.SetActive(false);
                //详细按钮
                detailBtn.onClick.RemoveAllListeners();
                detailBtn.onClick.AddListener(() =>
                {
                    UpdateUserUnlockSynthesis(Item.lId);
                    AudioClip audioClip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                    SingleInstance<MusicManager>.Instance.PlayEffect(audioClip);
                });
                // A bubble that has not expired offers its item for level × 10, which is 30 at
                // level 3.
                bool isCurHasten = com.disappearTime > TimeFunc.GetTimeStamp();
                hastenBtn.gameObject.SetActive(isCurHasten);
                if (isCurHasten)
                {
                    hastenValue.text = (Item.nLevel * 10).ToString();
                    hastenTime.text = string.Empty;
                    hastenBtn.onClick.RemoveAllListeners();
                    hastenBtn.onClick.AddListener(() =>
                    {
                        AddBobblesToIn(com);
                    });
                }
                unlockPropsBtn.gameObject.SetActive(false);
                isManipulate = false;
            }

        }
        private void UpdateUserUnlockSynthesis(long itemId)
        {
            // Opens the detail plane for the item id.
            UISynthesisDetailPlaneFactory.Show(itemId);
        }
        private void UpdateAndSaveUnlock()
        {
            // Fetches the unlocked list only while the collection red point is hidden, then stores
            // it and has the main component clear the red point.
            if (!colectionRedPoint.gameObject.activeSelf)
            {
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_UnlockSynthesisListRequest, null, (message) =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                    }
                    else if (message.code == 200)
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.unlockSynthesisList = message.Get<List<long>>();
                        UIMainCompent.Instance.GoodsAtlasRedPointSet(false);
                    }
                });
            }
        }
        public void OnHastenBtnClick(int lattice)
        {
            // Sends the lattice to be hastened. A 200 reply hides the hasten button and takes the
            // board list and seashell count from the reply.
            AudioClip audioClip = EX.GetBundle<AudioClip>(Game.Scene, "button");
            SingleInstance<MusicManager>.Instance.PlayEffect(audioClip);
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SynthesisHasten, lattice, async (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    hastenBtn.onClick.RemoveAllListeners();
                    hastenBtn.gameObject.SetActive(false);
                    var info = message.Get<SynthesisHastenResult>();
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = info.curUserSynthesis;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = info.curSeashell;
                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    UpdateInfo();
                }
            });
        }
        /// <summary>
        /// 移除蜘蛛网请求指令
        /// </summary>
        /// <param name="lattice"></param>
        private void OnRemoveCobwebd(int lattice, int need)
        {
            // Sends the lattice in both lId and targetLattice, with the cost as addNeed. A 200
            // reply replaces the board and seashells and reopens the panel for the same lattice.
            AddSynthesisItemRequest request = new AddSynthesisItemRequest();
            request.lId = lattice;
            request.targetLattice = lattice;
            request.addType = AddSynthesisItemType.去蜘蛛网;
            request.addNeed = need;
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_AddSynthesisItem, request, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = message.Get<AddSynthesisItemResult>().listUserSyntheses;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = message.Get<AddSynthesisItemResult>().curSeashell;
                    UpdateInfo();
                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    DetailShow(lattice);
                }
            });
        }
        #endregion

        /// <summary>
        /// Unless the panel shows a bubble or a cobweb, recomputes the countdown and click-recovery
        /// readouts for curDetailLattice. While isManipulate is false, it then advances the
        /// five-second merge-hint timer.
        /// </summary>
        public void UpDate()
        {
            //有加速信息的时候在刷新详细面板
            if (!isBobbles && !isCobwebs)
            {
                if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == curDetailLattice) != null)
                {
                    UserSynthesis curSynthesis = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == curDetailLattice);
                    // The button hides one second before countdownEndTime.
                    bool isCurHasten = curSynthesis.countdownEndTime - 1000 > TimeFunc.GetTimeStamp();
                    hastenBtn.gameObject.SetActive(isCurHasten);
                    if (isCurHasten)
                    {
                        long remainingTime = TimeFunc.ExecDateDiff2(curSynthesis.countdownEndTime - 1000);
                        remainingTime = remainingTime / 1000;
                        if (isCurHastenFree)
                        {
                            hastenValue.text = "免费";
                        }
                        else
                        {
                            // Here the cost is one per started minute.
                            int ss = (int)remainingTime / 60 + 1;
                            hastenValue.text = ss.ToString();
                        }
                        hastenTime.text = TimeFunc.MiaoToSFM(remainingTime);
                        hastenBtn.onClick.RemoveAllListeners();
                        hastenBtn.onClick.AddListener(() =>
                        {
                            OnHastenBtnClick(curDetailLattice);
                        });
                    }
                    // The recovery readouts run only when both recoverTime and reOneClick are set;
                    // reOneClick comes from the last DetailShow.
                    if (curSynthesis.recoverTime != 0 && reOneClick != 0)
                    {
                        int curTime = (int)((TimeFunc.GetTimeStamp() - curSynthesis.recoverTime) / reOneClick);//当前可以恢复的点击数量
                        int display = curSynthesis.curClickTimes + curTime;
                        if (display >= baseMaxClickTimes)
                        {
                            display = baseMaxClickTimes;
                            hastenBtn.gameObject.SetActive(false);
                        }
                        else
                        {
                            // reTime is the time spent on the click now recovering. With
                            // reOneClick 60000 and 150000 ms elapsed, 2 clicks are back and reTime
                            // is 30000, so the next click comes in 30 s.
                            long reTime = (TimeFunc.GetTimeStamp() - curSynthesis.recoverTime) % reOneClick;
                            // With no clicks left, the hasten button offers a full refill. For max
                            // 10, reOneClick 60000 and reTime 15000, the wait is 585000 ms, or 585
                            // s, and the cost is 585 / 60 + 1 = 10.
                            if (display == 0)
                            {
                                //恢复时间
                                long allReTime = (baseMaxClickTimes - display) * reOneClick - reTime;
                                //转换为秒
                                allReTime = allReTime / 1000;
                                int ss = (int)allReTime / 60 + 1;
                                hastenValue.text = ss.ToString();
                                hastenTime.text = TimeFunc.MiaoToSFM(allReTime);
                                hastenBtn.gameObject.SetActive(true);
                            }
                            else
                            {
                                hastenBtn.gameObject.SetActive(false);
                            }
                            long reOne = reOneClick - reTime;
                            reOne = reOne / 1000;
                            reClickTime.gameObject.SetActive(true);
                            reClickTime.text = TimeFunc.MiaoToSFM(reOne);
                        }
                        clickTimes.text = display.ToString();
                        hastenBtn.onClick.RemoveAllListeners();
                        hastenBtn.onClick.AddListener(() =>
                        {
                            OnHastenBtnClick(curDetailLattice);
                        });
                    }
                }
                else
                {
                    hastenBtn.gameObject.SetActive(false);
                }
            }
            //检测可完成合成，太多订单的时候可以降低该频率
            if (!isManipulate)
            {
                fTime += Time.deltaTime;
                // One hint scan runs for every five seconds of accumulated deltaTime.
                if (fTime > 5)
                {
                    fTime = 0;
                    //如果格子中能发现两个一样的物体则显示动画提醒
                    FindTheSameItem();
                }
            }
            else
            {
                fTime = 0;
            }
        }
        private bool IsMaxLevelItem(long lid)
        {
            // True when the config row's nLevel equals nMaxLevel; the row must exist.
            BaseSynthesis item = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lid);
            return item.nLevel == item.nMaxLevel;
        }
        /// <summary>
        /// 寻找是否存在能合成的物品，存在的话说明则给定位置要添加物品
        /// </summary>
        private void FindTheSameItem()
        {
            //只提示等级最低的物品
            //定义资源组
            List<UISynthesisItemComponent> synthesisItems = new List<UISynthesisItemComponent>();
            // Hints at one mergeable pair. Candidates are known items below max level, and the
            // list is then extended with the same candidates sorted by ascending level. The scan
            // covers only that sorted half, so the lowest-level pair is tried first. 999 and 0
            // start the minimum and maximum so the first candidate sets both.
            int nMinLevel = 999;
            int nMaxLevel = 0;
            int selfCount = 0;
            //遍历添加资源到组中
            foreach (var item in selfItem)
            {
                if (!item.Value.isUnknown && !IsMaxLevelItem(item.Value.lId))
                {
                    synthesisItems.Add(item.Value);
                    selfCount++;
                    if (item.Value.level > nMaxLevel)
                    {
                        nMaxLevel = item.Value.level;
                    }
                    if (item.Value.level < nMinLevel)
                    {
                        nMinLevel = item.Value.level;
                    }
                }
            }
            // For example, candidates at levels 3, 1 and 3 become [3, 1, 3, 1, 3, 3].
            for (int i = nMinLevel; i <= nMaxLevel; i++)
            {
                for (int j = 0; j < selfCount; j++)
                {
                    if (synthesisItems[j].level == i)
                    {
                        synthesisItems.Add(synthesisItems[j]);
                    }
                }
            }
            //从后向前筛选可合成物品
            //获取其中非一次性容器(来源掉落、生产的容器)
            for (int i = (synthesisItems.Count + 1) / 2; i < synthesisItems.Count; i++)
            {
                // With 2n entries, (2n + 1) / 2 is n, so i starts at the first sorted entry.
                // Containers and task-needed items cannot be the first of a pair, task-needed
                // items cannot be the second, and at least one of the two must be unlocked.
                if (!synthesisItems[i].isContainer && !synthesisItems[i].isTaskNeed && i + 1 < synthesisItems.Count)
                {
                    for (int j = i + 1; j < synthesisItems.Count; j++)
                    {
                        //如果能找到则停止发现
                        if (synthesisItems[i].lId == synthesisItems[j].lId && !synthesisItems[j].isTaskNeed)
                        {
                            if (!synthesisItems[i].isLock || !synthesisItems[j].isLock)
                            {
                                synthesisItems[i].SelfSynthesisTipAnim();
                                synthesisItems[j].SelfSynthesisTipAnim();
                                synthesisItems.Clear();
                                return;
                            }
                        }
                    }
                }
            }
            synthesisItems.Clear();
        }

        #region 背包三按钮
        public void OnBackpackClick()
        {
            // Opens the backpack and refreshes its slots and unlock prices.
            backpackPlane.gameObject.SetActive(true);
            BackpackUpdateInfo();
            BackpackUnlockLatticeUpdateInfo();
        }
        private async void BackpackUpdateInfo()
        {
            // Existing slots are blanked and unbound; when there are none yet, any leftover
            // children are removed.
            if (backpackItems.Count > 0)
            {
                foreach (var item in backpackItems)
                {
                    item.SetDate(0);
                    item.backpackItemAction = null;
                }
                
            }
            else
            {
                EX.RemoveChildren(backpackItemParent);
            }
            //填充背包不够
            if (backpackItemParent.childCount - 1 < SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackCount)
            {
                // Slots are added until the parent has userBackpackCount + 1 children. The last
                // slot is then set to -1, and the first slots get the lattice value of each
                // backpack entry, with OnBackpackItemClick bound.
                int remainder = backpackItemParent.childCount - 1;
                for (int i = remainder; i < SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackCount; i++)
                {
                    var item = await CreateSynthesisBackpackItemUI.Create();
                    item.SetDate(0);
                    item.transform.SetParent(backpackItemParent, false);
                    backpackItems.Add(item);
                }
            }
            backpackItems[backpackItems.Count - 1].SetDate(-1);
            for (int i = 0; i < SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackItems.Count; i++)
            {
                backpackItems[i].SetDate(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackItems[i].lattice);
                backpackItems[i].backpackItemAction = OnBackpackItemClick;
            }
        }
        private void BackpackUnlockLatticeUpdateInfo()
        {
            // Recomputes the unlock prices: gold is 5 × 2^(userBackpackCount − 4), which is 20 for
            // 6 slots. The seashell label shows the remaining daily unlocks over the daily limit.
            // Listeners are cleared first so refreshes do not stack.
            glodenBuyBtn.onClick.RemoveAllListeners();
            seashellBuyBtn.onClick.RemoveAllListeners();
            var needgolden = 5 * (int)Math.Pow(2, SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackCount - 4);
            var needSeashell = (int)Math.Pow(2, SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackCount - 4);
            glodenBuyValue.text = needgolden.ToString();
            seashellBuyValue.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBackpackCount + "/" + SingleInstance<Cache>.Instance.baseData.Constant.DailyUnlockBackpackCount;
            
            if(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBackpackCount<=0)
            {
                // The button is greyed when no daily unlocks remain, and the click handler repeats
                // the check.
                seashellBuyBtn.image.color = Color.grey;
            }
            else
            {
                seashellBuyBtn.image.color = Color.white;
            }
            seashellBuyBtn.onClick.AddListener(() => 
            {
                if(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBackpackCount <= 0)
                {
                    PromotBox.Show("今日可解锁次数已用完");
                    return;
                }
                // After the reward ad finishes, the unlock request goes out with zero gold and
                // zero seashells.
                MelravanGameHelper.ShowRewardAd(() =>
                {
                    OnBackpackUnlockLatticeClick(0, 0);
                });
            });
        }
        private void OnBackpackItemClick(int ItemId)
        {
            // Puts a backpack item back on a random empty lattice. ItemId is sent as lId, and on
            // 200 the backpack entry is removed by matching ItemId against its lattice field.
            if (FindEmptyLattice(out var emptyLatices))
            {
                AddSynthesisItemRequest request = new AddSynthesisItemRequest();
                request.lId = ItemId;
                request.targetLattice = emptyLatices[RandomHelper.Rand(0, emptyLatices.Count - 1)];
                request.addType = AddSynthesisItemType.背包;
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_AddSynthesisItem, request, (message) =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                    }
                    else if (message.code == 200)
                    {
                        //移除背包中的物体，添加棋盘物体
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackItems.Remove(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackItems.Find(t => t.lattice == ItemId));
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = message.Get<AddSynthesisItemResult>().listUserSyntheses;
                        UpdateInfo();
                        BackpackUpdateInfo();
                    }
                });
            }
        }
        /// <summary>
        /// 新增加一个格子界面再确定按下扣除金币，这种方式只用于解锁背包
        /// </summary>
        /// <param name="gloden"></param>
        private void OnBackpackUnlockLatticeClick(int gloden = 0, int seashell = 0)
        {
            // A 200 reply supplies the seashells, remaining daily unlocks and slot count, and the
            // prices and slots are then redrawn.
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_SynthesisBackPackUnlockLattice, new SynthesisBackpackUnlockLattice()
            {
                curGolden = gloden,
                curSeashell = seashell
            }, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    var result = message.Get<SynthesisBackpackUnlockLattice>();
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = result.curSeashell;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBackpackCount = result.userUnlockBackpackCount;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackCount = result.curLatticeCount;
                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    BackpackUnlockLatticeUpdateInfo();
                    BackpackUpdateInfo();
                }
            });
        }
        private bool FindEmptyLattice(out List<int> emptyLattices)
        {
            // Lists the lattices 0 to 62 not found in the cache. On a full board it prompts,
            // reopens the request gate and returns false with an empty list.
            List<int> lattice = new List<int>();
            List<int> userLattice = new List<int>();
            foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses)
            {
                userLattice.Add(item.lattice);
            }
            for (int i = 0; i < 63; i++)
            {
                if (!userLattice.Contains(i))
                {
                    lattice.Add(i);
                }
            }
            emptyLattices = lattice;
            if (lattice.Count == 0)
            {
                PromotBox.Show("已达格子上限");
                IsSendRequest = true;
                return false;
            }
            return true;
        }
        #endregion
        #region 附近空格查找
        private bool FindNearEmptyLattice(int selfLattice, out List<int> near)
        {
            if (!FindEmptyLattice(out var emptyLatices))
            {
                near = emptyLatices;
                return false;
            }
            List<int> neList = new List<int>();
            //先找出相邻格子中的空格子
            for (int i = 0; i < 8; i++)
            {
                // The search grows from range 0, the eight neighbours, up to 7, and stops at the
                // first range holding any empty lattice. Range 7 spans the whole 9 by 7 board from
                // any lattice.
                var findList = FindAroundLattices(selfLattice, i);
                bool isFind = false;
                for (int j = 0; j < emptyLatices.Count; j++)
                {
                    if (findList.Contains(emptyLatices[j]))
                    {
                        neList.Add(emptyLatices[j]);
                        isFind = true;
                    }
                }
                //如果存在附近格子则不继续寻找范围更大的格子
                if (isFind)
                {
                    break;
                }
            }
            near = neList;
            return true;
        }
        private async void UseTimeMoveAnim(int selfLattice)
        {
            //已经存在物品的格子
            List<int> exit = new List<int>();
            // Runs the add-count effect on every occupied lattice whose item shows no lock image
            // and is known; range 7 covers the whole board. Only the visuals change here.
            foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses)
            {
                exit.Add(item.lattice);
            }
            var findList = FindAroundLattices(selfLattice, 7);
            for (int i = 0; i < findList.Count; i++)
            {
                //如果为目标格子，且已经有物品，且不是锁定状态，容器状态或蜘蛛网状态
                if (exit.Contains(findList[i]) && selfItem.TryGetValue(findList[i], out UISynthesisItemComponent com) && !com.lockImg.gameObject.activeSelf && !com.isUnknown)
                {
                    com.UseAddCountProps(true);
                }
            }
        }
        private List<int> FindAroundLattices(int selfLattice, int findRange = 0)
        {
            // Returns the square of side 2r + 3 centred on selfLattice, clipped to 9 rows by 7
            // columns, without selfLattice itself. The index is made 1-based, so column 6 lands on
            // a multiple of 7, and the branch below handles that case. For example, at range 0
            // lattice 0 gives 1, 7, 8 and lattice 13 gives 5, 6, 12, 19, 20.
            selfLattice++;
            List<int> linkLattices = new List<int>();
            int rowTarget = selfLattice / 7 - 1 - findRange;
            int rankTarget = selfLattice % 7 - 2 - findRange;
            if (selfLattice % 7 == 0)
            {
                rowTarget -= 1;
                rankTarget = 5 - findRange;
            }
            for (int i = 0; i < 3 + findRange * 2; i++)
            {
                for (int j = 0; j < 3 + findRange * 2; j++)
                {
                    int row = rowTarget + i;
                    int rank = rankTarget + j;
                    if (row >= 0 && rank >= 0 && row < 9 && rank < 7)
                    {
                        linkLattices.Add(row * 7 + rank);
                    }
                }
            }
            linkLattices.Remove((selfLattice - 1));
            return linkLattices;
        }
        /// <summary>
        /// 周围格子设置为已知
        /// </summary>
        /// <param name="targetLattice"></param>
        private void SetAroundItemKnown(int targetLattice)
        {
            // Clears the unknown flag on the eight neighbours in both the components and the
            // cache, so the next SynthesisRequest stores the change.
            var list = FindAroundLattices(targetLattice);
            foreach (var item in list)
            {
                if (selfItem.TryGetValue(item, out UISynthesisItemComponent com))
                {
                    com.SetUnknown(false);
                }
                UserSynthesis userSynthesis = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == item);
                if (userSynthesis != null)
                {
                    userSynthesis.isUnkonw = false;
                }
            }
        }
        #endregion

        #region 调用泡泡详情面板并执行添加到物品栏的操作
        private void BobblesDatePanel(UISynthesisBubblesItemComponent com)
        {
            // Passes -1 as the lattice, because the bubble details come from com.
            DetailShow(-1,true,true,com);
        }
        private void AddBobblesToIn(UISynthesisBubblesItemComponent com)
        {
            // A missing or expired bubble only hides the panel. Otherwise the server is asked to
            // place the bubble's item on a random empty lattice for level × 10. A 200 reply
            // supplies the board and seashells, then the panel hides and the bubble is removed.
            if (com == null)
            {
                PromotBox.Show("泡泡不存在");
                DetailShow(-1, false, true, com);
                return;
            }
            if (com.disappearTime < TimeFunc.GetTimeStamp())
            {
                PromotBox.Show("泡泡不存在");
                DetailShow(-1, false, true, com);
                return;
            }
            if (FindEmptyLattice(out var emptyLatices))
            {
                AddSynthesisItemRequest request = new AddSynthesisItemRequest();
                request.lId = com.curId;
                request.targetLattice = emptyLatices[RandomHelper.Rand(0, emptyLatices.Count - 1)];
                request.addType = AddSynthesisItemType.泡泡;
                request.addNeed = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == com.curId).nLevel * 10;
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_AddSynthesisItem, request, (message) =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>());
                    }
                    else if (message.code == 200)
                    {
                        var react = message.Get<AddSynthesisItemResult>();
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses = react.listUserSyntheses;
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = react.curSeashell;
                        UpdateInfo();
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                        DetailShow(-1, false, true, com);
                        com.RemoveSelf();
                    }
                });
            }
        }
        #endregion

        #region 教学流程
        private void BeiBaoGuide()
        {
            // Backpack tutorial from step 17 to 20: drop an item on the backpack, tap the
            // backpack, tap the first backpack slot, then close the backpack. Each step's guide
            // callback increments beiBaoStep, re-enables clicks and calls this method again. Step
            // 17 waits for IntoBackpackAction instead, which IntoBackpack fires right after
            // sending its request.
            switch(beiBaoStep)
            {
                case 17:
                    OtherRangeClickSet(false);
                    List<UISynthesisItemComponent> normalItems = new List<UISynthesisItemComponent>();
                    UISynthesisItemComponent backpackItem= new UISynthesisItemComponent();
                    foreach(var item in selfItem)
                    {
                        if(!item.Value.isLock&&!item.Value.isUnknown&&item.Value.curBaseData.synthesisKind!=BaseSynthesis.SynthesisKind.背包)
                        {
                            normalItems.Add(item.Value);
                        }else if(item.Value.curBaseData.synthesisKind == BaseSynthesis.SynthesisKind.背包)
                        {
                            backpackItem = item.Value;
                        }
                    }
                    // normalItems[0] must exist. Its raycasts and the backpack's are turned back
                    // on, so these two stay usable behind the blocker.
                    normalItems[0].canvasGroup.blocksRaycasts = true;
                    backpackItem.canvasGroup.blocksRaycasts = true;
                    UIGuide.ShowDouble(0, normalItems[0].transform, backpackItem.transform, false, "恭喜获得背包道具，拖动物品到背包上即可放入背包",
                        null, null, null, GuideRoleTansform.bottom, GuideRoleType.role);
                    IntoBackpackAction = () =>
                    {
                        beiBaoStep++;
                        OtherRangeClickSet(true);
                        BeiBaoGuide();
                    };
                    break;
                case 18:
                    //当有背包的信息时创建提示框
                    foreach (var item in selfItem)
                    {
                        if (item.Value.curBaseData.synthesisKind == BaseSynthesis.SynthesisKind.背包)
                        {
                            UIGuide.Show(0, item.Value.transform, false, "点击背包查看放入的物品吧", () =>
                            {
                                item.Value.selfBtn.onClick.Invoke();
                                beiBaoStep++;
                                OtherRangeClickSet(true);
                                BeiBaoGuide();
                            }, GuideRoleTansform.bottom, GuideRoleType.role);
                            return;
                        }
                    }
                    break;
                case 19:
                    UIGuide.Show(0, backpackItems[0].transform, false, "点击背包中的物品可以重新放入棋盘",()=>
                    {
                        backpackItems[0].selfBtn.onClick.Invoke();
                        beiBaoStep++;
                        OtherRangeClickSet(true);
                        BeiBaoGuide();
                    }, GuideRoleTansform.bottom, GuideRoleType.role);
                    break;
                case 20:
                    UIGuide.Show(0, backpackCloseBtn.transform, false, "关闭返回合成界面", () =>
                    {
                        backpackCloseBtn.onClick.Invoke();
                        beiBaoStep++;
                        OtherRangeClickSet(true);
                        BeiBaoGuide();
                    }, GuideRoleTansform.bottom, GuideRoleType.role);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 合成界面的新手主线引导
        /// </summary>
        public async void NewMainGuide()
        {
            // Main tutorial for guide steps 1001 to 1007; past 1008 it does nothing. After saving
            // the step and waiting 100 ms it shows the guide for the current step, and each step's
            // completion increments guideStep, re-enables clicks and calls this method again. Drag
            // steps hand their completion to TickGuideDrageEndAction, which OnLaodDragEnd fires
            // after the next merge.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep > 1008)
            {
                return;
            }
            UIMainCompent.Instance.SaveGuideStep();
            await TimerComponent.Instance.WaitAsync(100);
            switch (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep)
            {
                case 1001:
                    //满足条件后设置合成UI组件的遮罩层0,1（载具1级生产），
                    UIStatusbarCompent.Instance.GuideMaskShow(null);
                    UIGuide.ShowRole($"在合成界面<color=\"#FF0000\">完成订单</color>任务，即可获得<color=\"#FF0000\">星星</color>。" ,GuideRoleTansform.bottom, () =>
                    {
                        UIStatusbarCompent.Instance.GuideMaskHide();
                        GuideFindItem(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.synthesisKind == BaseSynthesis.SynthesisKind.载具 && t.nLevel == 1).lId, "相同的物品可以合成，试着将它拖动到跟它一样的物品上吧");
                        TickGuideDrageEndAction = () =>
                        {
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
                            OtherRangeClickSet(true);
                            NewMainGuide();
                        };
                    }, true, GuideRoleType.role);
                    break;
                case 1002:
                    GuideFindItem(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.synthesisKind == BaseSynthesis.SynthesisKind.载具 && t.nLevel == 2).lId, "两个一对车轮可以合成车斗");
                    TickGuideDrageEndAction = () =>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
                        OtherRangeClickSet(true);
                        NewMainGuide();
                    };
                    break;
                case 1003:
                    GuideFindItem(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.synthesisKind == BaseSynthesis.SynthesisKind.载具 && t.nLevel == 3).lId, "两个车斗可以合成独轮拖车");
                    TickGuideDrageEndAction = () =>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
                        OtherRangeClickSet(true);
                        NewMainGuide();
                    };
                    break;
                case 1004:
                    GuideClickItem(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.synthesisKind == BaseSynthesis.SynthesisKind.载具 && t.nLevel == 4).lId, () =>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
                        OtherRangeClickSet(true);
                        NewMainGuide();
                    }, "独轮拖车为容器，可生产物品，点击试试吧");
                    break;
                case 1005:
                    if (GuideFindItem(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.synthesisKind == BaseSynthesis.SynthesisKind.建筑材料 && t.nLevel == 1).lId, "又有可合成的物品了"))
                    {
                        TickGuideDrageEndAction = () =>
                        {
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
                            OtherRangeClickSet(true);
                            NewMainGuide();
                        };
                    }
                    else
                    {
                        // With no 建筑材料 pair yet, the player is sent to tap the level-4 载具 again,
                        // and NewMainGuide runs again without advancing the step.
                        GuideClickItem(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.synthesisKind == BaseSynthesis.SynthesisKind.载具 && t.nLevel == 4).lId, NewMainGuide, "点击开始生产吧");
                    }
                    break;
                case 1006:
                    GuideGetTask(() =>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
                        OtherRangeClickSet(true);
                        NewMainGuide();
                    }, "可以完成任务了，点击提交");
                    break;
                case 1007:
                    UIStatusbarCompent.Instance.GuideMaskShow(tipTaskBtn.transform);
                    UIGuide.Show(0, tipTaskBtn.transform, false, $"有星星就可以<color=\"#FF0000\">前往店铺研发商品</color>了，快去看看吧。",()=>
                    {
                        // Step 1007 opens the task list, then points at the research button;
                        // tapping it advances the step, follows the button and saves.
                        tipTaskBtn.onClick.Invoke();
                        UIStatusbarCompent.Instance.GuideMaskShow(unLockProducts.transform);
                        UIGuide.Show(0, unLockProducts.transform, false, "点击即可前往",()=> 
                        {
                            UIStatusbarCompent.Instance.GuideMaskHide();
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
                            unLockProducts.onClick.Invoke();
                            UIMainCompent.Instance.SaveGuideStep();
                        }, GuideRoleTansform.bottom, GuideRoleType.role);
                    }, GuideRoleTansform.bottom, GuideRoleType.role);
                    break;
                default:
                    break;
            }
        }
        public async void NewGuide()
        {
        }
        /// <summary>
        /// 范围查找可以合成物品所在的格子的新手教学
        /// </summary>
        /// <param name="lid"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool GuideFindItem(long lid, string value = "相同的物品可以合成，试着将它拖动到跟它一样的物品上吧")
        {
            // Looks for two known items with this lId, at least one of them unlocked. It
            // re-enables their raycasts and draws the drag guide from the unlocked one to the
            // other. With no such pair it re-enables clicks and returns false.
            OtherRangeClickSet(false);
            List<UISynthesisItemComponent> items = new List<UISynthesisItemComponent>();
            bool isFind = false;
            foreach (var item in selfItem)
            {
                if (item.Value.lId == lid && !item.Value.isUnknown && !items.Contains(item.Value))
                {
                    items.Add(item.Value);
                }
            }
            if (items.Count < 2)
            {
                OtherRangeClickSet(true);
                return isFind;
            }
            for (int i = 1; i < items.Count; i++)
            {
                if (!items[i].isLock || !items[0].isLock)
                {
                    isFind = true;
                    items[i].canvasGroup.blocksRaycasts = true;
                    items[0].canvasGroup.blocksRaycasts = true;
                    if (!items[i].isLock)
                    {
                        UIGuide.ShowDouble(0, lattices[items[i].latticeInt].transform, lattices[items[0].latticeInt].transform, false, value);
                    }
                    else
                    {
                        UIGuide.ShowDouble(0, lattices[items[0].latticeInt].transform, lattices[items[i].latticeInt].transform, false, value);
                    }
                    break;
                }
            }
            if (!isFind)
            {
                OtherRangeClickSet(true);
            }
            return isFind;
        }
        /// <summary>
        /// 教学模式下寻找可点击的相同物体并进行点击
        /// </summary>
        /// <param name="lid"></param>
        /// <param name="clickEndAction"></param>
        /// <param name="value"></param>
        private void GuideClickItem(long lid, System.Action clickEndAction = null, string value = "点击开始生产吧")
        {
            // Points the guide at each unlocked item with this lId; tapping it clicks the item and
            // runs clickEndAction. Clicks are re-enabled when no such item exists.
            OtherRangeClickSet(false);
            bool isFind = false;
            foreach (var item in selfItem)
            {
                if (!item.Value.isLock && item.Value.lId == lid)
                {
                    isFind = true;
                    UIGuide.Show(0, item.Value.transform, false, value, () =>
                    {
                        item.Value.selfBtn.onClick.Invoke();
                        clickEndAction?.Invoke();
                    }, GuideRoleTansform.bottom, GuideRoleType.role);
                }
            }
            if (!isFind)
            {
                OtherRangeClickSet(true);
            }
        }
        /// <summary>
        /// 教学模式下提交任务物品并进行点击任务
        /// </summary>
        /// <param name="clickEndAction"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool GuideGetTask(System.Action clickEndAction = null, string value = "可以完成任务啦，点击前往交付物品")
        {
            // Points at the finish button of the last completable task; tapping it hides the mask,
            // presses the button and runs the callback. Returns false when no task can be
            // completed.
            bool isFind = false;
            if (willFinishTasks.Count > 0)
            {
                isFind = true;
                UIStatusbarCompent.Instance.GuideMaskShow(willFinishTasks[willFinishTasks.Count - 1].finishBtn.transform);
                UIGuide.Show(0, willFinishTasks[willFinishTasks.Count - 1].finishBtn.transform, false, value, () =>
                {
                    UIStatusbarCompent.Instance.GuideMaskHide();
                    willFinishTasks[willFinishTasks.Count - 1].finishBtn.onClick.Invoke();
                    clickEndAction?.Invoke();
                }, GuideRoleTansform.bottom, GuideRoleType.role);
            }
            return isFind;
        }
        private void OtherRangeClickSet(bool isClick = true)
        {
            // Passing false shows the blocker and stops raycasts on every item; passing true
            // reverses both.
            tickClcikSet.gameObject.SetActive(!isClick);
            SetChildItemUnClick(!isClick);
        }
        public void CheackTickGuide()
        {
            // Acts only when curTickGuideStep is 0 and the cache holds an unlocked item with lId
            // 1.
            if (curTickGuideStep <= 8 && curTickGuideStep == 0)
            {
                if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lId == 1 && !t.isLock) != null)
                {
                    TickGuide();
                }
            }
        }
        public async void TickGuide(int step = 0, UIShelvesItemComponent com = null)
        {
        }
        public void SecondTickGuide(int step = 0)
        {
            // Shows the exit-button guide for a 新手指引 task only when the first guide is finished, a
            // task id is available, its flag is not set and step is 0. Tapping the guide runs the
            // exit button's handlers.
            if (!UIMainCompent.Instance.CheackFirstGuideFinish())
            {
                return;
            }
            int taskId;
            if (!SingleInstance<Cache>.Instance.userInfoCache.IsOkTask(out taskId))
            {
                return;
            }
            var task = SingleInstance<Cache>.Instance.baseData.ListTaskRewardConfig.Find(t => t.lId == taskId);
            //有新手指引的任务标志还存在的时候不触发该条新手指引
            bool isLoop = SingleInstance<Cache>.Instance.userInfoCache.IsOkNewTaskRewardConfig(task.lId);
            if (task.eType == TaskType.新手指引 && !isLoop && step == 0)
            {
                UIGuide.Show(taskId, exitBtn.transform, false, "有了足够多的星星，我们返回地图去解锁建筑吧", exitBtn.onClick.Invoke, GuideRoleTansform.bottom, GuideRoleType.role);
            }
        }
        #endregion
    }

}
