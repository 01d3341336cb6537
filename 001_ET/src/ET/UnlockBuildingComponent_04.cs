/*
 * Runs the unlockable building with id 4, whose building image holds several child armatures.
 * Awake stores the click callback, fills scene references and the armature list in FindComponent,
 * and then registers a listener on the unlock button only. Update returns early while the user has
 * no unlock entry for id 4 and does no further work otherwise. InitSet hides every child of
 * rawOrSellPlace and productsPlace and, when the building is unlocked, plays "tx_dw_jimax_dj_1" on
 * each armature in childAnimList, so it depends on FindComponent having built that list first.
 */
using System;
using System.Collections.Generic;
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
    /// 猪
    /// </summary>
    public class UnlockBuildingComponent_04 : BaseUnlockBuilding 
    {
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
            if (userbuild==null)
            {
                return;
            }
        }

        private void FindComponent()
        {
            // Set before the lookups below, which match entries by this id.
            lBaseUnlockBuildId = 4;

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
            //由建筑管理方式收获或者生产物品
            //获取建筑唯一id
            var userbuild = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t =>
                t.lId == lBaseUnlockBuildId);
            // Unlocked means an entry with id 4 exists in the user's unlock list;
            // BuildingUnlockSet receives that flag.
            bool istrue = userbuild != null ? true : false;
            //建筑解锁设置
            BuildingUnlockSet(istrue);
            //子建筑DB资源动画集合
            childAnimList = new List<UnityArmatureComponent>();
            // Adds one armature per child of buildingImg, read from that child's first child. A
            // child with no children makes GetChild throw, and a first child without a
            // UnityArmatureComponent adds null to the list.
            for (int i = 0; i < buildingImg.childCount; i++)
            {
                childAnimList.Add(buildingImg.GetChild(i).GetChild(0).GetComponent<UnityArmatureComponent>());
            }
        }

        /// <summary>
        /// 自介绍事件
        /// 
        /// 简介： 在建筑解锁切换成已解锁状态的时候调用
        /// </summary>
        public override void SelfBuildingUnlockSet()
        {
        }

        private void RegComponentEvent()
        {
            // Only the unlock button is wired here; no operation button is looked up for this
            // building.
            selfButton.onClick.AddListener(OnUnlockBuildingClick);
        }

        /// <summary>
        /// 初始化物生产或收获地
        /// 
        /// 简介： 生产或收获物全部隐藏
        /// </summary>
        private void InitSet()
        {
            // Slots are hidden whatever the unlock state; only the animations below wait for an
            // unlock entry.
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

            //如果未解锁则不处理
            var userbuild = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t =>
                t.lId == lBaseUnlockBuildId);
            // Without an entry for id 4, the armatures are left as they are.
            if (userbuild==null)
            {
                return;
            }
            
            //如果已解锁则开始动画
            foreach (var module in childAnimList)
            {
                // Starts the same animation on every child armature, in the order buildingImg
                // lists its children.
                PlayAnim(module, "tx_dw_jimax_dj_1", 2, false);
            }
        }

        public override void OnUnlockBuildingClick()
        {
            // Passes this instance to the callback stored by Awake; with no callback, the click is
            // ignored.
            onUnlockBuildingClick?.Invoke(this);
        }
    }
}
