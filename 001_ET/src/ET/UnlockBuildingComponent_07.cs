/*
 * Runs the unlockable building with id 7, combining production with timed clean-up. Awake stores
 * the click callback, FindComponent fills the shared scene references and the fabricate progress
 * bar, and RegComponentEvent then listens on the unlock button and the building image. Update does
 * nothing until the user has an unlock entry for id 7. From then on, it passes that entry to
 * OperationBuildingFabricate every frame and, each time more than ten seconds have built up, hides
 * the first active child of rawOrSellPlace.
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
    /// 酿造房
    /// </summary>
    public class UnlockBuildingComponent_07 : BaseUnlockBuilding 
    {
        /// <summary>
        /// 计时器
        /// </summary>
        private float fTime;
        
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
            // Without an entry for id 7, neither production nor the clean-up timer runs.
            if (userbuild==null)
            {
                return;
            }
            //生产物生产
            OperationBuildingFabricate(userbuild);
            
            //每10秒自动收集
            fTime += Time.deltaTime;
            // The check is strictly greater than 10, and the timer then resets to zero, dropping
            // any overshoot; at 60 frames per second, an interval is roughly 600 frames.
            if (fTime > 10f)
            {
                fTime = 0;

                // Hides one item per interval, in child order, and returning ends Update for this
                // frame. If nothing is active, nothing is hidden but the timer has still
                // restarted.
                for (int i = 0; i < rawOrSellPlace.childCount; i++)
                {
                    if (rawOrSellPlace.GetChild(i).gameObject.activeInHierarchy)
                    {
                        rawOrSellPlace.GetChild(i).gameObject.SetActive(false);
                        return;
                    }
                }
            }
        }

        private void FindComponent()
        {
            // Set before the lookups below, which match entries by this id.
            lBaseUnlockBuildId = 7;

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
            baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t =>
                t.lId == lBaseUnlockBuildId);
            //建筑解锁设置
            //获取建筑id
            var userbuild = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t =>
                t.lId == 6);
            BuildingUnlockSet(userbuild != null);
            //操作时间条上物
            fabricateTime = buildingImg.transform.Find("fabricateTime");
            // The progress Image named "value" under fabricateTime; both objects must exist under
            // buildingImg, or Find returns null and GetComponent throws.
            fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            //操作背景
            OperationBtn = buildingImg.GetComponent<Button>();
            //操作状态
            isOperation = false;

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
            // Every child in both places is deactivated, whatever the unlock state.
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
        }

        private void RegComponentEvent()
        {
            selfButton.onClick.AddListener(OnUnlockBuildingClick);
            // The unlock button and the building image share one handler.
            OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Passes this instance to the callback stored by Awake; with a null callback, clicks
            // do nothing.
            onUnlockBuildingClick?.Invoke(this);
        }
    }
}
