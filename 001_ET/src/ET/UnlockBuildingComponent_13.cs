/*
 * Sets up unlockable building 13. Awake stores the click callback, binds the scene objects and
 * config row in FindComponent, routes both the unlock button and the building icon to the
 * callback, and then clears every raw and product slot with InitSet. Update stays idle until the
 * player holds an unlock record for id 13; after that it passes the record to
 * OperationBuildingFabricate every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UnlockBuildingComponent_13: BaseUnlockBuilding
    {
        private float fTime;
        /// <summary>
        /// The order matters: RegComponentEvent uses OperationBtn, and InitSet walks rawOrSellPlace
        /// and productsPlace, all of which FindComponent assigns.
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
            // Looked up fresh each frame, so an unlock added to the cache takes effect on the next
            // Update.
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            if (userBuilder == null)
            {
                return;
            }
            OperationBuildingFabricate(userBuilder);
            
        }
        
        private void FindComponent()
        {
            // Assigned before the lookups that compare record ids against it.
            lBaseUnlockBuildId = 13;
            this.transform = this.GetParent<World>().GameObject.transform;
            this.buildingTransform = this.transform.Find("UnlockBuilding");
            this.target = this.transform.Find("target");
            this.rawOrSellPlace = this.transform.Find("rawOrSellPlace");
            this.productsPlace = this.transform.Find("productsPlace");
            // These paths must all exist; a missing one makes Transform.Find return null and the
            // chained call throw.
            this.selfButton = this.transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
            this.buildingImg = this.transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");
            this.nullImg = selfButton.transform.Find("nullImg");
            this.curStage = nullImg.transform.Find("curStage");
            this.stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
            this.stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();
            // Config row for id 13; the requirement texts at the end read it, so a config lacking
            // this id makes the method throw.
            this.baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t=>t.lId == lBaseUnlockBuildId);
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            // True only when the player already has an unlock record for id 13.
            BuildingUnlockSet(userBuilder != null);
            this.fabricateTime = buildingImg.transform.Find("fabricateTime");
            this.fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            // The building icon's own Button, wired below to the same handler as the unlock
            // button.
            this.OperationBtn = buildingImg.GetComponent<Button>();
            isOperation = false;
            this.unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            this.unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();
            // The level requirement gets the 级 suffix; the previous-building requirement is shown
            // as a plain number.
            this.unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel.ToString() + "级";
            this.unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
        }
        
        
        public override void SelfBuildingUnlockSet()
        {

        }

        /// <summary>
        /// Deactivates each child of both slot rows; an empty row is skipped.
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
            // Two listeners, one handler: either click reaches the callback with this component.
            this.OperationBtn.onClick.AddListener(this.OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Hands this component to the callback from Awake; a null callback turns the click
            // into a no-op.
            this.onUnlockBuildingClick?.Invoke(this);
        }
    }
}
