/*
 * Runs the unlockable building with id 6 as a producing building with no worker and no automatic
 * collection. Awake stores the click callback. FindComponent fills the shared scene references,
 * reads config row 6 and writes the unlock requirement texts. RegComponentEvent then listens on
 * both the unlock button and the building image. Update skips all work while the user has no
 * unlock entry for id 6 and otherwise passes that entry to OperationBuildingFabricate every frame.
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
    /// 蜂巢
    /// </summary>
    public class UnlockBuildingComponent_06 : BaseUnlockBuilding 
    {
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
            // The building is locked, so production is not advanced this frame.
            if (userbuild==null)
            {
                return;
            }
            //生产物生产
            OperationBuildingFabricate(userbuild);
        }

        private void FindComponent()
        {
            // Set before the lookups below, which match entries by this id.
            lBaseUnlockBuildId = 6;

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
            // Static config row for id 6; the requirement texts at the end of this method read its
            // fields, so config needs an entry with this id.
            baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t =>
                t.lId == lBaseUnlockBuildId);
            //建筑解锁设置
            var userbuild = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t =>
                t.lId == lBaseUnlockBuildId);
            // Unlocked means an entry with id 6 exists in the user's unlock list.
            bool istrue = userbuild != null ? true : false;
            BuildingUnlockSet(istrue);
            //操作时间条上物
            fabricateTime = buildingImg.transform.Find("fabricateTime");
            // The progress Image named "value" under fabricateTime; a missing object makes Find
            // return null and GetComponent throw.
            fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            //操作背景
            OperationBtn = buildingImg.GetComponent<Button>();
            //操作状态
            isOperation = false;

            //解锁建筑需求
            unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();
            // Shows the required user level with "级" appended, then the previous building's
            // required level as a bare number.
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
            // Both buttons share one handler, so the callback receives the same instance either
            // way.
            OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Passes this instance to the callback stored by Awake; with no callback, the click is
            // ignored.
            onUnlockBuildingClick?.Invoke(this);
        }
    }
}
