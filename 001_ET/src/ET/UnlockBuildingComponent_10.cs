/*
 * Controls unlockable building 10. Awake stores the click callback, binds the building's scene
 * objects and config row in FindComponent, and routes both the unlock button and the building icon
 * to the callback. It then hides every raw and product slot through InitSet. Update does nothing
 * until the player holds an unlock record for id 10; from then on it passes that record to
 * OperationBuildingFabricate each frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UnlockBuildingComponent_10: BaseUnlockBuilding
    {
        private float fTime;
        private bool isWorking;
        /// <summary>
        /// The order is needed: RegComponentEvent uses OperationBtn, and InitSet walks
        /// rawOrSellPlace and productsPlace, all of which FindComponent assigns.
        /// </summary>
        public void Awake(Action<BaseUnlockBuilding> callback)
        {
            this.onUnlockBuildingClick = callback;
            this.FindComponent();
            this.RegComponentEvent();
            this.InitSet();
        }


        public void Update()
        {
            // The record is fetched again each frame, so an unlock that appears in the cache takes
            // effect on the next Update without re-running Awake.
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            if (userBuilder == null)
            {
                return;
            }
            OperationBuildingFabricate(userBuilder);
            
        }


        private void FindComponent()
        {
            // Assigned before the lookups below, whose predicates compare against it.
            lBaseUnlockBuildId = 10;
            this.transform = this.GetParent<World>().GameObject.transform;
            this.buildingTransform = this.transform.Find("UnlockBuilding");
            this.target = this.transform.Find("target");
            this.rawOrSellPlace = this.transform.Find("rawOrSellPlace");
            this.productsPlace = this.transform.Find("productsPlace");
            // Each of these paths must exist; Transform.Find returns null for a missing path and
            // the chained calls then throw.
            this.selfButton = this.transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
            this.buildingImg = this.transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");
            this.nullImg = selfButton.transform.Find("nullImg");
            this.curStage = nullImg.transform.Find("curStage");
            this.stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
            this.stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();
            // Config row for id 10; its unlock fields fill the texts at the end, so a config
            // lacking this id makes the method throw.
            this.baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t=>t.lId == lBaseUnlockBuildId);
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            // True only when the player already has an unlock record for id 10.
            BuildingUnlockSet(userBuilder != null);
            this.fabricateTime = buildingImg.transform.Find("fabricateTime");
            this.fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            // The building icon's own Button, later wired to the same handler as the unlock
            // button.
            this.OperationBtn = buildingImg.GetComponent<Button>();
            isOperation = false;
            this.unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            this.unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();
            // The level text gets the 级 suffix, while the previous-building requirement is shown
            // as a bare number.
            this.unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel.ToString() + "级";
            this.unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
        }
        
        
        
        
        
        public override void SelfBuildingUnlockSet()
        {

        }

        /// <summary>
        /// Deactivates every child of both slot rows, so the building starts showing no raw items
        /// or products.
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
                }
            }
        }

        private void RegComponentEvent()
        {
            this.selfButton.onClick.AddListener(this.OnUnlockBuildingClick);
            // Both buttons lead to OnUnlockBuildingClick, so either click gives the caller the
            // same callback.
            this.OperationBtn.onClick.AddListener(this.OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Passes this component to the callback from Awake; with a null callback the click
            // does nothing.
            this.onUnlockBuildingClick?.Invoke(this);
        }
    }
}
