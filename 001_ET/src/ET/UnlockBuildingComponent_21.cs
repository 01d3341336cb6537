/*
 * Does the same setup as building 20 for id 21, adding two unlock-requirement labels and a
 * per-frame Update. FindComponent fills the labels from the table row with id 21. Update re-reads
 * the user's unlock record every frame and, once the record exists, passes it to
 * OperationBuildingFabricate; while the building is locked, Update does nothing.
 */
using System;
using ClientProtocol;
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
	public class UnlockBuildingComponent_21 : BaseUnlockBuilding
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
					lBaseUnlockBuildId = 21;
		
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
		
		            // baseBuildingDate must be found here, because the label texts at the end of
		            // FindComponent read its fields directly; Find returns null when no row has id
		            // 21.
		            baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
		            var userBuildUnlock = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
		            BuildingUnlockSet(userBuildUnlock != null);
		
		            fabricateTime = buildingImg.transform.Find("fabricateTime");
		            fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
		
		            OperationBtn = buildingImg.GetComponent<Button>();
		
		            isOperation = false;
		
		            unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
		            unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();
		
		            // The required user level gets the 级 suffix, e.g. unlockUserLevel 5 shows
		            // "5级". The previous-building level is shown as a bare number.
		            unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel + "级";
		            unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
				}
		
		        //建筑的自定义设置
		        public override void SelfBuildingUnlockSet()
		        {
		           
		        }
				
				//初始化设置
		        void InitSet()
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
		                }
		            }
		        }
				
				void RegComponentEvent()
				{
		            selfButton.onClick.AddListener(OnUnlockBuildingClick);
		            // Both the stage button and the icon button report the same click.
		            OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
				}
		
				public override void OnUnlockBuildingClick()
				{
					onUnlockBuildingClick?.Invoke(this);
				}

		public void Update()
		{
			// Looked up again each frame instead of being cached, so an unlock added to the user
			// cache after Awake is picked up on the next frame.
			var userBuildUnlock = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);

			if (userBuildUnlock == null)
			{
				return;
			}

			// Runs on every frame once the building is unlocked, each time with the current
			// record.
			OperationBuildingFabricate(userBuildUnlock);
		}

	}
}
