/*
 * Runs the unlockable building with id 5, using the smallest setup of these building classes.
 * Awake stores the click callback, FindComponent looks up scene references and applies the unlock
 * state, and RegComponentEvent wires only the unlock button. Update returns at once when the user
 * has no unlock entry for id 5 and has no further work when one exists. InitSet hides every child
 * of rawOrSellPlace and productsPlace.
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
    /// 磨坊
    /// </summary>
    public class UnlockBuildingComponent_05 : BaseUnlockBuilding 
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
            // A missing entry for id 5 means the building is locked.
            if (userbuild==null)
            {
                return;
            }
            
        }

        private void FindComponent()
        {
            // Set before the lookups below, which match entries by this id.
            lBaseUnlockBuildId = 5;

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
            // Unlocked means the user's unlock list holds an entry with id 5; BuildingUnlockSet
            // receives that flag.
            bool istrue = userbuild != null ? true : false;
            //建筑解锁设置
            BuildingUnlockSet(istrue);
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
            // Only the unlock button gets a listener; no operation button is fetched for this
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
            // Every child in both places is deactivated, whatever the unlock state, so products
            // and collected items start hidden.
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

        public override void OnUnlockBuildingClick()
        {
            // Passes this instance to the callback stored by Awake; with a null callback, clicks
            // do nothing.
            onUnlockBuildingClick?.Invoke(this);
        }
    }
}
