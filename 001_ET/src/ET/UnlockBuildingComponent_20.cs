/*
 * Sets up unlockable building 20 when awakened with a click callback. Awake stores the callback,
 * then FindComponent caches the scene nodes under the World parent's GameObject and reads the
 * table row and the user's unlock record for id 20. RegComponentEvent then wires both buttons to
 * one click handler, so it must run after FindComponent has assigned selfButton and OperationBtn.
 * The class has no Update, so nothing here polls the building per frame.
 */
using System;
using ClientProtocol;
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
	public class UnlockBuildingComponent_20 : BaseUnlockBuilding
	{
		
		public void Awake(Action<BaseUnlockBuilding> callback)
		{
			onUnlockBuildingClick = callback;

            FindComponent();
            RegComponentEvent();
        }

		
		void FindComponent()
		{
            //基础建筑表的ID
            lBaseUnlockBuildId = 20;
            // Every later Find is relative to the World parent's GameObject, so the prefab must
            // contain these child paths. Transform.Find returns null for a missing path, and the
            // chained GetComponent calls would then throw.
            transform = GetParent<World>().GameObject.transform;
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

            baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
            var userBuildUnlock = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
            // Passes true only when the user's unlock list holds an entry with id 20; an empty
            // list gives false.
            BuildingUnlockSet(userBuildUnlock != null);

            fabricateTime = buildingImg.transform.Find("fabricateTime");
            fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();

            // The building icon is itself a Button, so clicking the icon and clicking selfButton
            // both reach OnUnlockBuildingClick.
            OperationBtn = buildingImg.GetComponent<Button>();

            isOperation = false;
			
		}

        //建筑的自定义设置
        public override void SelfBuildingUnlockSet()
        {
           
        }

        //初始化设置
        void InitSet()
        {
            // Hides every child of both placement nodes; with zero children the loops do nothing.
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
		
		void RegComponentEvent()
		{
            selfButton.onClick.AddListener(OnUnlockBuildingClick);
            OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
		}

		public override void OnUnlockBuildingClick()
		{
			// Hands this instance to the stored callback; if Awake received null, clicks do
			// nothing.
			onUnlockBuildingClick?.Invoke(this);
		}
	}
}
