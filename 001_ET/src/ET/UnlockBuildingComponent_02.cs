/*
 * Runs the unlockable building with id 2, which has a walking worker. Awake stores the click
 * callback, wires scene objects in FindComponent and then registers button listeners; that order
 * matters because the buttons RegComponentEvent uses are assigned in FindComponent. Each frame,
 * Update looks up the user's unlock entry for id 2 and does nothing until one exists. After that
 * it passes the entry to OperationBuildingFabricate and runs the worker loop. The worker waits
 * five seconds, tweens to a random child of productsPlace, plays "播种" there, and goes back to "待机"
 * once the armature stops playing.
 */
using System;
using ClientProtocol;
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace ET
{
    /// <summary>
    /// 田
    /// </summary>
    public class UnlockBuildingComponent_02 : BaseUnlockBuilding 
    {
        /// <summary>
        /// 计时器
        /// </summary>
        private float fTime;
	
        /// <summary>
        /// 工人状态
        /// </summary>
        private bool isWorking;

        public void Awake(Action<BaseUnlockBuilding> callback)
        {
            onUnlockBuildingClick = callback;

            FindComponent();

            RegComponentEvent();
        }

        /// <summary>
        /// 每帧逻辑
        /// </summary>
        public void Update()
        {
            //获取生产数据 判断生产物生产状态
            var userbuild = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
            // No unlock entry for id 2 means the building is still locked, so neither production
            // nor worker behaviour runs this frame.
            if (userbuild==null)
            {
                return;
            }
            //生产物生产
            OperationBuildingFabricate(userbuild);
            
            // The worker's parent is switched on in the first frame an unlock entry is found, so
            // the worker only appears once the building is unlocked.
            if (!worker.transform.parent.gameObject.activeInHierarchy)
            {
                worker.transform.parent.gameObject.SetActive(true);
            }
            
            ////工人行为逻辑

            if (!isWorking)
            {
                fTime += Time.deltaTime;
                // Returning here also skips the animation check below, so an idle worker stays on
                // "待机" until at least five seconds of frame time have built up.
                if (fTime < 5)
                {
                    return;
                }
                fTime = 0;
                // The destination is one child of productsPlace, picked with RandomHelper.Rand
                // using the bounds 0 and childCount - 1; productsPlace needs at least one child or
                // GetChild throws.
                int random = RandomHelper.Rand(0, productsPlace.childCount - 1);
                isWorking = true;
                // The tween moves the parent, not the armature, and any tween still running on the
                // parent is killed first so two moves never compete.
                worker.transform.parent.DOKill();
                PlayWorkerAnim(worker, "走路", -1);
                Vector3 curworkerPos = worker.transform.parent.localPosition;
                // Facing compares x only: a target to the left keeps flipX false, and a target at
                // or to the right of the current x sets it true.
                if (productsPlace.GetChild(random).localPosition.x < curworkerPos.x)
                {
                    worker.SetFlipX(false);
                }
                else
                {
                    worker.SetFlipX(true);
                }

                // The duration is distance divided by 80, so the worker moves at 80 local units
                // per second; a slot 240 units away takes 3 seconds. On arrival, flipX is reset
                // and "播种" is played with 1.
                worker.transform.parent.DOLocalMove(productsPlace.GetChild(random).localPosition
                    ,Vector3.Distance(productsPlace.GetChild(random).localPosition,curworkerPos)/80f)
                    .OnComplete(() =>
                    {
                        worker.SetFlipX(false);
                        PlayWorkerAnim(worker, "播种", 1);
                    });
            }

            // Once the armature reports that it has stopped playing, the cycle ends: isWorking
            // clears and the idle timer counts up from zero again.
            if (!worker.anim.isPlaying)
            {
                isWorking = false;
                PlayWorkerAnim(worker, "待机", -1);
            }
        }

        private void FindComponent()
        {
            // Set before anything else, because every lookup below matches entries by this id.
            lBaseUnlockBuildId = 2;

            transform = GetParent<World>().GameObject.transform;

            //建筑整体
            buildingTransform = transform.Find("UnlockBuilding");
            //交互方向目标
            target = transform.Find("target");
            rawOrSellPlace = transform.Find("rawOrSellPlace");
            productsPlace = transform.Find("productsPlace");
            //点击区域
            selfButton = transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
            //建筑图
            buildingImg = transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");
            //未解锁对象
            nullImg = selfButton.transform.Find("nullImg");
            //未解锁状态文本
            curStage = nullImg.transform.Find("curStage");
            //解锁状态文本底板的值
            stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
            //解锁状态文本
            stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();
            //工人
            worker = transform.Find("sowinger/Armature").GetComponent<UnityArmatureComponent>();
            // Static config row for id 2; the unlock-requirement texts at the end of this method
            // read its fields, so config must hold an entry with this id.
            baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t =>
                t.lId == lBaseUnlockBuildId);
            //建筑解锁设置
            var userbuild = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t =>
                t.lId == lBaseUnlockBuildId);
            // Unlocked means the user's unlock list contains an entry with id 2; BuildingUnlockSet
            // receives that flag.
            bool istrue = userbuild != null ? true : false;
            BuildingUnlockSet(istrue);
            //操作时间条上物
            fabricateTime = buildingImg.transform.Find("fabricateTime");
            fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            //操作背景
            OperationBtn = buildingImg.GetComponent<Button>();
            //操作状态
            isOperation = false;

            unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();
            // Shows the required user level followed by "级", then the required level of the
            // previous building.
            unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel.ToString() + "级";
            unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
        }

        /// <summary>
        /// 自介绍事件
        /// 
        /// 简介： 在建筑解锁切换成已解锁状态的时候调用
        /// </summary>
        public override void SelfBuildingUnlockSet()
        {
        }
		
        /// <summary>
        /// 初始化物生产或收获地
        /// 
        /// 简介： 生产或收获物全部隐藏
        /// </summary>
        private void InitSet()
        {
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
                    // Besides hiding each product slot, this also hides the slot's first child, so
                    // every child of productsPlace needs at least one child of its own.
                    productsPlace.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
        }

        private void RegComponentEvent()
        {
            selfButton.onClick.AddListener(OnUnlockBuildingClick);
            // Clicks on the building image and on the unlock button go to the same handler, and
            // the callback receives only this instance, so it cannot tell them apart.
            OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Hands this instance to the callback given to Awake; with no callback, the click is
            // ignored.
            onUnlockBuildingClick?.Invoke(this);
        }
    }
}
