/*
 * Drives one tile on a merge board, keyed by a base-data id (lId) and a grid cell index
 * (latticeInt). SetDate loads the base record and sets icon, tint, badges and whether the drag
 * callbacks are wired. A first click goes through OnSelfBtnClick, which asks the UISynthesis
 * component to clear selection and show details, then may rebind selfBtn so the next click
 * produces, uses a prop or opens the backpack. Drag handlers lift the tile out of its cell, report
 * hovered cells to UISynthesisComponent and hand the drop to it, or snap back. Update runs the
 * container cooldown check and idle animations per frame, paused by isDrage and isCurSynthesis.
 */
using DG.Tweening;
using System;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Transform = UnityEngine.Transform;
namespace ET
{
    /// <summary>
    /// View fields are plain references that must be assigned before SetDate or any handler runs.
    /// Most methods check transform against null to tell whether the tile's GameObject is gone
    /// before using the view.
    /// </summary>
    [RequireComponent(typeof(EventDrag))]
    public class UISynthesisItemComponent : Entity
    {
        public Transform transform;                           // 视图组件
        public CanvasGroup canvasGroup;                       // 视图组件
        /// <summary>
        /// Written by OnBeginDrag with the cell the tile sat in; OnEndDrag and ReturnSelfTransform
        /// reparent back to it.
        /// </summary>
        public Transform curParent;                           // 临时记录父位置
        /// <summary>
        /// Key into ListBaseSynthesis; SelfSynthesisEndAnim also matches it against other records'
        /// synthesizedToId.
        /// </summary>
        public long lId;                                      // 唯一表标识
        /// <summary>
        /// Matched against UserSynthesis.lattice to find this tile's user record, and passed to
        /// every UISynthesisComponent request.
        /// </summary>
        public int latticeInt;                                // 格子坐标
        public bool isContainer;                              // 是否为容器
        public int level;                                     // 等级
        /// <summary>
        /// Several methods refetch this by lId when it is null, so code reached before SetDate
        /// still gets a record.
        /// </summary>
        public ClientProtocol.BaseSynthesis curBaseData;      // 基础数据
        public Image icon;                                    // 图标
        public Button selfBtn;                                // 自身按钮
        public EventDrag eventDrag;                           // 拖拽事件
        public Image selectBg;                                // 选中时的遮罩
        public Image selectImg;                               // 选中时的箭头图片
        public Image haloImg;                                 // 合成时的光环图片
        public Image lightImg;                                // 容器可点时的光圈图片
        public Image lightningImg;                            // 容器产出时的闪电图片
        public Image timeImg;                                 // 容器冷却时间时的遮罩
        public Image cdImg;                                   // 容器冷却CD
        public Image taskNeedImg;                             // 任务需要时的图片
        public Image taskNeedBg;                              // 任务需要时的遮罩
        public Image lockImg;                                 // 锁定时的图片

        public Image unknownImg;                              // 问号

        public UnityArmatureComponent armature;               // 容器产出时动画
        public UnityArmatureComponent willSynthesis;          // 可合成状态动画
        public UnityArmatureComponent producesAnim;           // 可领取状态动画
        public Transform infiniteStamina;                     // 无限体力
        public Transform AcceleratorAnim;                     // 加速器
        public UnityArmatureComponent usePropsEndAnim;        // 使用道具结束连线动画
        public bool isLock;                                   // 是不是锁定
        public bool isUnknown;                                // 是不是未知状态
        public UnityArmatureComponent addCountAnim;           // 增加次数时的动画
        /// <summary>
        /// Set only in OnBeginDrag after its guards pass; OnEndDrag ignores drags that never set
        /// it, and Update pauses while it is true.
        /// </summary>
        private bool isDrage;                                 // 拖拽锁
        /// <summary>
        /// Recomputed only by SelfCDAnim, which Update calls just for containers; for other tiles
        /// it keeps its last value, false by default.
        /// </summary>
        private bool isInCD;                                  // 是否在CD中
        /// <summary>
        /// True while SelfSynthesisEndAnim's first two tweens run; it pauses Update and makes
        /// SelfSynthesisTipAnim return early.
        /// </summary>
        private bool isCurSynthesis;                          // 合成中
        /// <summary>
        /// Read by OnEndDrag to restore the task marks that OnBeginDrag hid when a drag is dropped
        /// outside any cell.
        /// </summary>
        public bool isTaskNeed;                               // 任务需要图片

        // 设置数据
        public void SetDate(long id, int lattice, bool isLock = false, bool isUnKnown = false)
        {
            lId = id;
            // lId must match a record; List.Find returns null otherwise, and the next line would
            // then throw.
            curBaseData = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
            level = curBaseData.nLevel;
            latticeInt = lattice;
            isContainer = curBaseData.synthesisType == ClientProtocol.BaseSynthesis.SynthesisType.容器;
            // The two badge objects follow synthesisKind on every call, so a reused tile loses the
            // badge of its old item.
            infiniteStamina.gameObject.SetActive(curBaseData.synthesisKind == ClientProtocol.BaseSynthesis.SynthesisKind.无限能量);
            AcceleratorAnim.gameObject.SetActive(curBaseData.synthesisKind == ClientProtocol.BaseSynthesis.SynthesisKind.加速器);
            this.isLock = isLock;
            isUnknown = isUnKnown;
            if (isUnknown)
            {
                // The unknown state uses one fixed sprite and hides the lock badge even when the
                // tile is locked.
                icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("HC_tb_xz_004");
                lockImg.gameObject.SetActive(false);
            }
            else
            {
                icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(curBaseData.szIcon);
                lockImg.gameObject.SetActive(this.isLock);
            }
            // Locked and unknown tiles get a 0.7 grey tint. For containers, SelfCDAnim overwrites
            // icon.color each frame with 0.5 grey or white.
            if (this.isLock || isUnknown)                                                                        // 如果是锁定的，颜色变灰。
            {
                icon.color = new Color(0.7f, 0.7f, 0.7f, 1f);
            }
            else
            {
                icon.color = Color.white;
            }
            // The delegates are assigned, not added, so clearing all three first makes sure a tile
            // rebound as locked keeps no old drag handlers.
            eventDrag.BeginDragAction = null;                                                                   //把绑定的事件去掉。
            eventDrag.DragAction = null;
            eventDrag.EndDragAction = null;
            if (!this.isLock)
            {
                //增加监听事件
                eventDrag.BeginDragAction = OnBeginDrag;
                eventDrag.DragAction = OnDrag;
                eventDrag.EndDragAction = OnEndDrag;
            }
        }

        // 未知标识
        public void SetUnknown(bool isUnKnown)
        {
            // Unlike SetDate, this leaves icon.color alone, so the grey tint from SetDate stays
            // until SetDate runs again.
            isUnknown = isUnKnown;
            if (isUnknown)
            {
                icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("HC_tb_xz_004");
                lockImg.gameObject.SetActive(false);
                return;
            }
            if (curBaseData == null)
            {
                curBaseData = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
            }
            icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(curBaseData.szIcon);
            lockImg.gameObject.SetActive(isLock);
        }

        // 自身按钮响应
        public void OnSelfBtnClick()
        {
            // A null transform means the view is already gone, so nothing here may touch it.
            if (transform == null)
            {
                return;
            }
            if (isUnknown)
            {
                return;
            }
            // Every tile's selection is cleared before this one is selected, so only one tile
            // shows the select marks.
            UISynthesisComponent _SynthesisCpn = UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>();
            _SynthesisCpn.ReSetChildItemSelect();
            SelectSet();
            if (curBaseData == null)
            {
                curBaseData = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
            }
            // Items in district 道具 show details and may rebind the button. Others show details
            // with the lock flag, and only unlocked containers rebind.
            if (curBaseData.synthesisDistrict == ClientProtocol.BaseSynthesis.SynthesisDistrict.道具)                                  // 如果是道具显示详情图
            {
                _SynthesisCpn.DetailShow(latticeInt, true, false, null, false);
                // The rebinding makes the next click on the same button act on the item instead of
                // reopening details. Within this class, only OnBeginDrag puts OnSelfBtnClick back.
                switch (curBaseData.synthesisKind)
                {
                    // 充能器
                    case ClientProtocol.BaseSynthesis.SynthesisKind.充能器:
                    // 拆分器
                    case ClientProtocol.BaseSynthesis.SynthesisKind.拆分器:
                    // 复制器
                    case ClientProtocol.BaseSynthesis.SynthesisKind.复制器:
                        // These kinds break without rebinding, so selfBtn keeps whatever listener
                        // it already had.
                        break;
                    // 百宝袋
                    case ClientProtocol.BaseSynthesis.SynthesisKind.百宝袋:
                    // 百宝箱
                    case ClientProtocol.BaseSynthesis.SynthesisKind.百宝箱:
                    // 金币
                    case ClientProtocol.BaseSynthesis.SynthesisKind.金币:
                    // 钻石
                    case ClientProtocol.BaseSynthesis.SynthesisKind.钻石:
                    // 体力
                    case ClientProtocol.BaseSynthesis.SynthesisKind.体力:
                    // 无限能量
                    case ClientProtocol.BaseSynthesis.SynthesisKind.无限能量:
                    // 加速器
                    case ClientProtocol.BaseSynthesis.SynthesisKind.加速器:
                    // 装满金币的袋子
                    case ClientProtocol.BaseSynthesis.SynthesisKind.装满金币的袋子:
                    // 体力宝箱
                    case ClientProtocol.BaseSynthesis.SynthesisKind.体力宝箱:
                    // 蒙尘的箱子
                    case ClientProtocol.BaseSynthesis.SynthesisKind.蒙尘的箱子:
                    // 神秘的箱子
                    case ClientProtocol.BaseSynthesis.SynthesisKind.神秘的箱子:
                        // RemoveAllListeners drops OnSelfBtnClick too, so from now on only the
                        // prop action runs on a click.
                        selfBtn.onClick.RemoveAllListeners();
                        selfBtn.onClick.AddListener(OnPropsSelfBtnClickAgain);
                        break;
                    // 背包
                    case ClientProtocol.BaseSynthesis.SynthesisKind.背包:
                        selfBtn.onClick.RemoveAllListeners();
                        selfBtn.onClick.AddListener(OnBackpackClickAgain);
                        break;
                    default:
                        break;
                }
            }
            else                                                                                                    // 如果不是道具详情图
            {
                // A locked container returns before the rebind, so each click only shows details
                // again.
                _SynthesisCpn.DetailShow(latticeInt, true, false, null, isLock);
                if (isContainer)
                {
                    if (isLock)
                    {
                        return;
                    }
                    selfBtn.onClick.RemoveAllListeners();
                    selfBtn.onClick.AddListener(OnContainerSelfBtnClickAgain);
                }
            }
        }

        // 如果是容器重新绑定按钮点击事件
        void OnContainerSelfBtnClickAgain()
        {
            // Second-click handler for containers, bound by OnSelfBtnClick. It sends a produce
            // request for this cell once the user record's countdown has passed.
            if (transform == null)
            {
                return;
            }
            // The sound and prompt play when isInCD is set, and the method still goes on; whether
            // a request is sent depends only on countdownEndTime.
            if (isInCD)
            {
                AudioClip _Audio2 = Game.Scene.GetBundle<AudioClip>("SynthesisUnProduces");
                SingleInstance<MusicManager>.Instance.PlayEffect(_Audio2, 1f, 1f);
                PromotBox.Show("容器冷却中", 1.5f);
            }
            ClientProtocol.UserSynthesis userSyntheses = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == latticeInt);
            // countdownEndTime is compared with TimeFunc.GetTimeStamp(), so both must use the same
            // time unit.
            if(userSyntheses.countdownEndTime > TimeFunc.GetTimeStamp())
            {
                return;
            }
            // The button is turned on again as soon as the call returns, so it is off only while
            // that call runs.
            selfBtn.enabled = false;            // 防止双击，开关控制。 
            UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().SendSynthesisProducesRequest(latticeInt);
            selfBtn.enabled = true;
        }

        // 如果是道具重新绑定按钮点击事件
        void OnPropsSelfBtnClickAgain()
        {
            // Second-click handler for props. It plays a warning in cooldown, then needs a user
            // record for this cell, an elapsed countdown and an unlocked record before calling
            // UsePropsRequest.
            if (transform == null)
            {
                return;
            }
            if (isInCD)
            {
                AudioClip _Audio2 = Game.Scene.GetBundle<AudioClip>("SynthesisUnProduces");
                SingleInstance<MusicManager>.Instance.PlayEffect(_Audio2, 1f, 1f);
                PromotBox.Show("道具解锁中", 1.5f);
            }
            ClientProtocol.UserSynthesis userSyntheses = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == latticeInt);
            if (userSyntheses == null)
            {
                return;
            }
            if (userSyntheses.countdownEndTime > TimeFunc.GetTimeStamp())
            {
                return;
            }
            // This looks up the same lattice again; the lock checked here is the user record's
            // flag, not this tile's isLock field.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == latticeInt).isLock)
            {
                return;
            }
            selfBtn.enabled = false;            // 防止双击，开关控制。 
            UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().UsePropsRequest(latticeInt);
            selfBtn.enabled = true;
        }

        // 背包按钮点击再次绑定
        void OnBackpackClickAgain()
        {
            // Second-click handler for the backpack. It plays its sound and opens the backpack
            // with no cooldown or lock checks.
            if (transform == null)
            {
                return;
            }
            AudioClip _Audio2 = Game.Scene.GetBundle<AudioClip>("OnBackpackClick");
            SingleInstance<MusicManager>.Instance.PlayEffect(_Audio2, 1f, 1f);
            selfBtn.enabled = false;            // 防止双击，开关控制。 
            UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().OnBackpackClick();
            selfBtn.enabled = true;
        }

        // 返回原位置
        public void ReturnSelfTransform()
        {
            // Assigning transform.parent keeps the world position, so zeroing localPosition
            // afterwards snaps the tile back to the centre of its cell.
            Debug.Log("未进行任何操作，返回原位置");
            transform.parent = curParent;
            transform.localPosition = Vector3.zero;
        }

        // 开始拖拽
        public void OnBeginDrag(PointerEventData eventData)
        {
            // Drags that start with more than one finger touching are ignored, and isDrage stays
            // false, so OnDrag and OnEndDrag also do nothing for them.
            if (Input.touchCount > 1)
            {
                return;
            }
            if (isLock)                                                                         // 如果为锁定状态时，直接返回。
            {
                return;
            }
            // Hides the select and task marks while dragging; OnEndDrag brings the task marks back
            // only if the drop misses every cell.
            isDrage = true;
            SelectSet(false);
            TaskNeedSet();
            // Putting OnSelfBtnClick back undoes any second-click binding, so after a drag the
            // next click shows details again.
            selfBtn.onClick.RemoveAllListeners();
            selfBtn.onClick.AddListener(OnSelfBtnClick);
            UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().SetChildItemUnClick(true);
            UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().CheackSell();
            // The tile is moved from its cell to the cell's parent so it can travel over other
            // cells; curParent remembers where to go back.
            curParent = this.transform.parent;
            this.transform.parent = curParent.parent;
        }

        // 拖拽中
        public void OnDrag(PointerEventData eventData)
        {
            if (isLock)                                                                     // 如果为锁定状态时，直接返回。
            {
                return;
            }
            if (isDrage)
            {
                // Follows the pointer's screen position on each drag event.
                this.transform.position = Input.mousePosition;
                // Turning off raycast blocking lets pointerCurrentRaycast hit the object under the
                // tile instead of the tile itself; both hover and drop detection rely on this.
                canvasGroup.blocksRaycasts = false;
                if (curBaseData == null)
                {
                    curBaseData = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
                }
                // Only items below nMaxLevel report hovering. An item at max level can still be
                // dropped, but it triggers no hover feedback on the way.
                if (curBaseData.nLevel < curBaseData.nMaxLevel)
                {
                    GameObject _curEnterObj = eventData.pointerCurrentRaycast.gameObject;
                    // Target cells are found by the GameObject name "SynthesisLattice". Clicking
                    // that cell's button and calling DrageOn happens on every drag event while the
                    // pointer stays over it.
                    if (_curEnterObj != null && _curEnterObj.name == "SynthesisLattice")
                    {
                        _curEnterObj.GetComponent<Button>().onClick.Invoke();
                        UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().DrageOn(latticeInt, lId);
                    }
                }
            }
        }

        // 结束拖拽
        public void OnEndDrag(PointerEventData eventData)
        {
            if (isLock || !isDrage)                     // 如果为锁定状态时，直接返回。
            {
                return;
            }
            GameObject _curEnterObj = eventData.pointerCurrentRaycast.gameObject;

            // Board click lock and hover animations are reset before the drop is judged, whatever
            // the outcome.
            UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().SetChildItemUnClick(false);
            UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().SetChildItemOnAnimFalse();
            // The tile is reparented to its own cell first; the board's drag-end handlers then
            // decide the final placement.
            transform.parent = curParent;
            if (_curEnterObj != null && _curEnterObj.name == "SynthesisLattice")
            {
                // The target cell's button click runs before the drag-end request, the same order
                // as in OnDrag.
                _curEnterObj.GetComponent<Button>().onClick.Invoke();
                if (curBaseData == null)
                {
                    curBaseData = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
                }
                // Props go to OnPropsDragEnd, and all other items to OnLaodDragEnd, with this
                // tile's lattice as the source.
                if (curBaseData.synthesisDistrict == ClientProtocol.BaseSynthesis.SynthesisDistrict.道具)
                {
                    UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().OnPropsDragEnd(latticeInt);
                }
                else
                {
                    UIComponentSystem.Get(UIComponent.Instance, "UISynthesis").GetComponent<UISynthesisComponent>().OnLaodDragEnd(latticeInt);
                }

            }
            else
            {
                // Restores the task marks from the field, then snaps the tile back to its cell.
                TaskNeedSet(isTaskNeed);
                ReturnSelfTransform();
            }
            // Cleared last, so Update stays paused for the whole drop handling.
            isDrage = false;
        }

        /// <summary>
        /// Seconds since the last idle pulse. Starting at 5 makes the first pulse fire on the first
        /// frame that gets past the guards, since 5 plus deltaTime is over 3.
        /// </summary>
        private float fTime = 5f;
        /// <summary>
        /// Per-frame driver that only acts on containers that are not being dragged or playing the
        /// end animation.
        /// </summary>
        public void Update()
        {
            if (transform == null)
            {
                return;
            }
            if (isDrage)
            {
                return;
            }
            if (isCurSynthesis)
            {
                return;
            }
            if (isContainer)
            {
                // Runs before the checks below so isInCD is fresh. It may also deactivate the
                // whole tile when the user record for this lattice is missing.
                SelfCDAnim();
                if (isInCD || isLock)
                {
                    // Setting 3 rather than 0 makes the pulse fire on the first frame after
                    // cooldown or lock ends. For example, 3 + 0.016 = 3.016 > 3, so it pulses,
                    // resets to 0, and pulses again about 3 s later.
                    fTime = 3;
                    SelfContainerKillAllAnim();
                    return;
                }
                // ProducesAnimSet is called every frame; its last-animation check keeps this from
                // restarting the DragonBones clip.
                ProducesAnimSet(true);
                fTime += Time.deltaTime;
                if (fTime > 3)
                {
                    fTime = 0;
                    SelfContainerCenterScaleAnim(2f);
                }
            }
        }

        // 容器图片可点击时中间缩放动画
        void SelfContainerCenterScaleAnim(float durTime = 1.2f)
        {
            // Three 1 → 1.05 → 1 pulses in six equal steps. With the 2 s passed from Update, each
            // step takes 2/6 ≈ 0.33 s.
            float nAnimTime = durTime / 6;
            // DOKill stops any earlier chain on the icon so the reset position and scale are not
            // overwritten by a stale tween.
            icon.transform.DOKill();
            PlayArmatureAnim(false);
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = Vector3.one;
            icon.transform.DOScale(1.05f, nAnimTime).OnComplete(() =>
            {
                icon.transform.DOScale(1f, nAnimTime).OnComplete(() =>
                {
                    icon.transform.DOScale(1.05f, nAnimTime).OnComplete(() =>
                    {
                        icon.transform.DOScale(1f, nAnimTime).OnComplete(() =>
                            {
                                icon.transform.DOScale(1.05f, nAnimTime).OnComplete(() =>
                                    {
                                        icon.transform.DOScale(1f, nAnimTime);
                                    });
                            });
                    });
                });
            });
        }

        // 容器缩放光圈动画
        void SelfContainerLightAnim(float durTime = 2f)
        {
            // Fades in over a quarter of durTime and out over the other three quarters while
            // turning 90°. With 2 s that is 0.5 s in and 1.5 s out. The image stays active at
            // alpha 0.
            float nAnimTime = durTime / 4;
            lightImg.gameObject.SetActive(true);
            lightImg.transform.DOKill();
            lightImg.DOKill();
            PlayArmatureAnim(false);
            lightImg.color = new Color(1, 1, 1, 0);
            lightImg.transform.localRotation = Quaternion.Euler(0, 0, 0);
            lightImg.transform.DORotate(new Vector3(0, 0, 90), durTime, RotateMode.Fast);
            lightImg.DOColor(new Color(1, 1, 1, 1), nAnimTime).OnComplete(() =>
            {
                lightImg.DOColor(new Color(1, 1, 1, 0), nAnimTime * 3);
            });
        }

        // 容器闪电可点动画
        void SelfContainerLightningAnim(float durTime = 2f)
        {
            // Four steps of durTime/4 pair a scale with a fade: 0.7 → 0.8 and alpha 1, then 0.6
            // and 0.3, then 0.8 and 1, then 0.6 and 0. With 2 s, each step lasts 0.5 s.
            float nAnimTime = durTime / 4;
            lightningImg.gameObject.SetActive(true);
            lightningImg.transform.DOKill();
            lightningImg.DOKill();
            PlayArmatureAnim(false);
            lightningImg.color = new Color(1, 1, 1, 0);
            lightningImg.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            lightningImg.transform.DOScale(0.8f, nAnimTime);
            lightningImg.DOColor(new Color(1, 1, 1, 1), nAnimTime).OnComplete(() =>
            {
                lightningImg.transform.DOScale(0.6f, nAnimTime);
                lightningImg.DOColor(new Color(1, 1, 1, 0.3f), nAnimTime).OnComplete(() =>
                    {
                        lightningImg.transform.DOScale(0.8f, nAnimTime);
                        lightningImg.DOColor(new Color(1, 1, 1, 1), nAnimTime).OnComplete(() =>
                            {
                                lightningImg.transform.DOScale(0.6f, nAnimTime);
                                lightningImg.DOColor(new Color(1, 1, 1, 0), nAnimTime);
                            });
                    });
            });
        }

        // 可领取状态龙骨动画设置
        public void ProducesAnimSet(bool isShow = false)
        {
            // The parent object is toggled as well as the armature object, so hiding covers
            // everything under that parent.
            producesAnim.transform.parent.gameObject.SetActive(isShow);
            producesAnim.gameObject.SetActive(isShow);
            if (isShow)
            {
                // The clip is started only when it is not already the last one played, so repeated
                // calls with true do not restart it.
                if (producesAnim.anim.lastAnimationName != "tx_hc_dj_1")
                {
                    producesAnim.anim.Play("tx_hc_dj_1", -1);
                }
            }
        }

        // 容器关闭所有动画
        void SelfContainerKillAllAnim()
        {
            // Stops the idle pulse and puts the icon back at rest, then hides both DragonBones
            // effects. Update calls this every frame during cooldown or lock.
            icon.transform.DOKill();
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = Vector3.one;
            PlayArmatureAnim(false);
            ProducesAnimSet(false);
        }

        // 合成光晕动画
        public void SelfSynthesisAnim(float durTime = 1f)
        {
            // Fades in over half of durTime and out over the other half while turning 90°, then
            // deactivates the halo. For example, 1 s gives 0.5 s + 0.5 s.
            haloImg.gameObject.SetActive(true);
            haloImg.transform.DOKill();
            haloImg.color = new Color(1, 1, 1, 0);
            haloImg.transform.localRotation = Quaternion.Euler(0, 0, 0);
            haloImg.transform.DORotate(new Vector3(0, 0, 90), durTime, RotateMode.Fast);
            haloImg.DOColor(new Color(1, 1, 1, 1), durTime / 2).OnComplete(() =>
            {
                haloImg.DOColor(new Color(1, 1, 1, 0), durTime / 2).OnComplete(() =>
                {
                    haloImg.gameObject.SetActive(false);
                });
            });
        }
        // 合成产出动画
        public void SelfSynthesisProducesAnim(Vector3 starPos, float durTime = 0.3f, Action action = null)
        {
            // Raycasts stay off until the horizontal tween completes, so the tile cannot be
            // dragged while it flies in.
            canvasGroup.blocksRaycasts = false;
            transform.DOKill();
            PlayArmatureAnim(false);
            transform.position = starPos;
            transform.localScale = Vector3.zero;
            // Local y is read after the tile is placed at starPos, so it is measured from the
            // tile's current parent. The two vertical moves add up to -curPos_y, making an arc
            // that ends at local y 0. For example, y = -400: the first move is 200+100+126 = 426
            // (to 26), and the second is 200-100-126 = -26 (to 0).
            float curPos_y = transform.localPosition.y;
            transform.DOBlendableLocalMoveBy(new Vector3(0, -curPos_y / 2 + Math.Abs(curPos_y / 4) + 126f, 0), durTime / 2).SetEase(Ease.OutSine).OnComplete(() =>
            {
                transform.DOBlendableLocalMoveBy(new Vector3(0, -curPos_y / 2 - Math.Abs(curPos_y / 4) - 126f, 0), durTime / 2).SetEase(Ease.InOutSine);
            });
            // Blendable tweens add together, so this scale-by-one grows the tile from 0 to 1 while
            // the separate x and y moves combine into a curve.
            transform.DOBlendableScaleBy(Vector3.one, durTime).SetEase(Ease.OutCirc);
            // Moves x by its own negative so the tile ends at local x 0. Its completion, after the
            // full durTime, marks the end of the whole animation and calls action.
            transform.DOBlendableLocalMoveBy(new Vector3(-transform.localPosition.x, 0, 0), durTime).OnComplete(() =>
            {
                canvasGroup.blocksRaycasts = true;
                if (action != null)
                {
                    action();
                }
            });
        }

        // 合成中提示图片动画
        public void SelfSynthesisTipAnim(float durTime = 1f)
        {
            if (isCurSynthesis)
            {
                return;
            }
            // A 1.2 → 0.8 → 1.1 → 0.9 → 1 wobble in five equal steps, 0.2 s each for 1 s. It is
            // skipped while the end animation runs so the two do not fight over the icon scale.
            float nAnimTime = durTime / 5;
            icon.transform.DOKill();
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = Vector3.one;
            icon.transform.DOScale(1.2f, nAnimTime).OnComplete(() =>
            {
                icon.transform.DOScale(0.8f, nAnimTime).OnComplete(() =>
                {
                    icon.transform.DOScale(1.1f, nAnimTime).OnComplete(() =>
                            {
                                icon.transform.DOScale(0.9f, nAnimTime).OnComplete(() =>
                                    {
                                        icon.transform.DOScale(1f, nAnimTime);
                                    });
                            });
                });
            });
        }
        // 合成完成待机动画
        public void SelfSynthesisEndAnim(float durTime = 0.9f)
        {
            // Set before any tween and cleared when the last scale step starts, which pauses
            // Update and the tip animation for the first two steps.
            isCurSynthesis = true;
            float nAnimTime = durTime / 3;
            icon.transform.DOKill();
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = Vector3.one;
            // Shows the icon of the record whose synthesizedToId equals this lId, then swaps to
            // this item's own icon at the smallest scale. Each of the three steps takes durTime/3,
            // 0.3 s for 0.9 s.
            icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.synthesizedToId == lId).szIcon);
            PlayArmatureAnim();
            icon.transform.DOScale(0.3f, nAnimTime).OnComplete(() =>
                {
                    if (curBaseData == null)
                    {
                        curBaseData = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
                    }
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(curBaseData.szIcon);
                    icon.transform.DOScale(1.2f, nAnimTime).OnComplete(() => 
                        {
                            icon.transform.DOScale(1f, nAnimTime);
                            isCurSynthesis = false;
                        });
                });
        }

        // 容器CD动画
        void SelfCDAnim()
        {
            // Without a user record for this lattice, the tile is deactivated and isInCD keeps its
            // old value.
            ClientProtocol.UserSynthesis curAS = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == latticeInt);
            if (curAS == null)
            {
                transform.gameObject.SetActive(false);
                return;
            }
            if (curBaseData == null)
            {
                curBaseData = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
            }
            if (curBaseData.synthesisDistrict != ClientProtocol.BaseSynthesis.SynthesisDistrict.道具)
            {
                // times_diff is the milliseconds needed to regain one click: countdown split over
                // maxValue, times 1000. For example, countdown 60 and maxValue 6 give 10000 ms;
                // 25000 ms after recoverTime, addCount is 2, so curClickTimes 0 plus 2 means not
                // in cooldown.
                long times_diff = (long)(1000 * ((float)curBaseData.countdown / (float)curBaseData.maxValue));
                int addCount = (int)((TimeFunc.GetTimeStamp() - curAS.recoverTime) / times_diff);
                isInCD = curAS.curClickTimes + addCount <= 0;
            }
            else
            {
                // Props are in cooldown simply while countdownEndTime is still in the future.
                isInCD = curAS.countdownEndTime > TimeFunc.GetTimeStamp();
            }
            timeImg.gameObject.SetActive(isInCD);
            if (isInCD)
            {
                icon.color = new Color(0.5f, 0.5f, 0.5f);
                // The fill is the remaining time over countdown, taken from countdownEndTime in
                // both branches. For example, 15000 ms left becomes 15, and 15/60 gives fillAmount
                // 0.25.
                long nDiff = TimeFunc.ExecDateDiff2(curAS.countdownEndTime);
                nDiff = nDiff / 1000;
                cdImg.fillAmount = (float)nDiff / curBaseData.countdown;
            }
            else
            {
                icon.color = new Color(1f, 1f, 1f);
            }
        }

        // 自身位置移动动画
        public void SelfMoveAnim(Vector3 position, float durTime = 1)
        {
            // The tile is put back on its parent's origin first, then tweened in world space to
            // position with an ease-in.
            transform.DOKill();
            PlayArmatureAnim(false);
            transform.localPosition = Vector3.zero;
            transform.DOMove(position, durTime).SetEase(Ease.InSine);
        }

        // 播放龙骨动画
        public async void PlayArmatureAnim(bool isPlay = true)
        {
            // Called with false, this just hides the armature; several animations do so before
            // they take over the icon.
            armature.gameObject.SetActive(isPlay);
            if (isPlay)
            {
                if(armature.anim.lastAnimationName != "newAnimation")
                {
                    armature.anim.Play("newAnimation", 1);
                }
                // The wait length comes from the AnimationState returned by Play, converted to
                // milliseconds. Since the method is async void, callers go on right away, and the
                // continuation checks transform before hiding the armature.
                await TimerComponent.Instance.WaitAsync((long)(armature.anim.Play("newAnimation", 1).totalTime * 1000));
                if (transform != null)
                {
                    armature.gameObject.SetActive(false);
                }
            }         
        }

        // 设置是否选中
        public void SelectSet(bool isSelect = true)
        {
            // The looping pulse is killed before the toggle, so deselecting leaves the arrow at
            // scale 1.
            selectImg.transform.DOKill();
            selectImg.transform.localScale = Vector3.one;
            selectImg.gameObject.SetActive(isSelect);
            selectBg.gameObject.SetActive(isSelect);
            if (isSelect)
            {
                // Loops -1 yoyos the arrow between 1 and 1.1 every 0.5 s until the next SelectSet
                // call kills it.
                selectImg.transform.DOScale(1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
        }

        // 设置任务需要遮罩和图片
        public void TaskNeedSet(bool isTaskNeed = false)
        {
            // The parameter shadows the isTaskNeed field and does not change it, which lets
            // OnEndDrag restore the previous marks from the field.
            taskNeedImg.gameObject.SetActive(isTaskNeed);
            taskNeedBg.gameObject.SetActive(isTaskNeed);
        }

        // 可合成标识龙骨动画线
        public void WillSynthesisAnimSet(bool isWill = false)
        {
            // Same pattern as ProducesAnimSet: the parent and armature objects follow the flag,
            // and the clip starts only if it was not the last one played.
            willSynthesis.transform.parent.gameObject.SetActive(isWill);
            willSynthesis.gameObject.SetActive(isWill);
            if (isWill)
            {
                if (willSynthesis.anim.lastAnimationName != "tx_hc_1")
                {
                    willSynthesis.anim.Play("tx_hc_1", -1);
                }
            }
        }

        // 使用道具结束时连线特效
        public async void UsePropsEnd()
        {
            // Shows the effect, plays it once, waits for its totalTime in milliseconds, then hides
            // it. Callers are not held up because the method is async void.
            usePropsEndAnim.gameObject.SetActive(true);
            usePropsEndAnim.anim.Play("tx_hcdjs_1_复制1", 1);
            await TimerComponent.Instance.WaitAsync((long)(usePropsEndAnim.anim.Play("tx_hcdjs_1_复制1", 1).totalTime * 1000));
            usePropsEndAnim.gameObject.SetActive(false);
        }

        // 道具增加次数时的动画
        public async void UseAddCountProps(bool isJump = true)
        {
            // The effect object is activated only if it is inactive; its clip is then played, and
            // its totalTime sets both the hop length and the wait.
            if (!addCountAnim.gameObject.activeSelf)
            {
                addCountAnim.gameObject.SetActive(true);
            }
            float AnimTime = addCountAnim.anim.Play("tx_huodesl_2", 1).totalTime;
            if (isJump)
            {
                icon.transform.DOKill();
                icon.transform.localPosition = Vector3.zero;
                icon.transform.localScale = Vector3.one;
                // The hop goes up 67 units and back down, each leg taking a quarter of the clip
                // time, so it ends halfway through the clip.
                icon.transform.DOLocalMove(new Vector3(0, 67f, 0), AnimTime / 4).OnComplete(() =>
                {
                    icon.transform.DOLocalMove(Vector3.zero, AnimTime / 4);
                });
            }
            await TimerComponent.Instance.WaitAsync((long)(AnimTime * 1000));
            // The effect is hidden after the wait only if the tile's view still exists.
            if (transform != null)
            {
                addCountAnim.gameObject.SetActive(false);
            }
        }

        // 是否显示自身的按钮
        public void HideSelf(bool isHide = true)
        {
            // Only the button object is toggled, so hiding the tile leaves the component and its
            // Update running.
            selfBtn.gameObject.SetActive(!isHide);
        }

        // 删除自身
        public void RemoveSelf()
        {
            // The GameObject is destroyed before Dispose; pending async continuations and Update
            // test transform against null before using the view.
            if (transform != null)
            {
                UnityEngine.GameObject.Destroy(transform.gameObject);
            }

            if (this != null)
            {
                this.Dispose();
            }
        }
    }

}
