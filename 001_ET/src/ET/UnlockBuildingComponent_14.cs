/*
 * Sets up unlockable building 14 once, in Awake. It stores the click callback, binds the scene
 * objects under the parent World's GameObject, reads the config row for id 14, reports the
 * player's unlock state and fills the unlock-requirement texts. Both the unlock button and the
 * building icon then lead to the same callback. The class defines no Update and keeps no timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UnlockBuildingComponent_14: BaseUnlockBuilding
    {
        /// <summary>
        /// RegComponentEvent depends on selfButton and OperationBtn, which FindComponent assigns,
        /// so the two calls must stay in this order.
        /// </summary>
        public void Awake(Action<BaseUnlockBuilding> callback)
        {
            this.onUnlockBuildingClick = callback;
            this.FindComponent();
            this.RegComponentEvent();
            
        }
        
        
        private void FindComponent()
        {
            // Set first, since the Find predicates below compare against it.
            lBaseUnlockBuildId = 14;
            this.transform = this.GetParent<World>().GameObject.transform;
            this.buildingTransform = this.transform.Find("UnlockBuilding");
            this.target = this.transform.Find("target");
            this.rawOrSellPlace = this.transform.Find("rawOrSellPlace");
            this.productsPlace = this.transform.Find("productsPlace");
            // Each path must exist under the World object; Transform.Find returns null for a
            // missing one and the chained call throws.
            this.selfButton = this.transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
            this.buildingImg = this.transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");
            this.nullImg = selfButton.transform.Find("nullImg");
            this.curStage = nullImg.transform.Find("curStage");
            this.stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
            this.stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();
            // Config row for id 14; the requirement texts at the end read it, so a config without
            // this id makes FindComponent throw.
            this.baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t=>t.lId == lBaseUnlockBuildId);
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            // True only when the cached user info already holds a record with lId 14.
            BuildingUnlockSet(userBuilder != null);
            this.fabricateTime = buildingImg.transform.Find("fabricateTime");
            this.fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            // The building icon's Button, wired below to the same handler as the unlock button.
            this.OperationBtn = buildingImg.GetComponent<Button>();
            isOperation = false;
            this.unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            this.unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();
            // The player-level requirement gets the 级 suffix; the previous-building requirement
            // stays a bare number.
            this.unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel.ToString() + "级";
            this.unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
        }
        
        
        public override void SelfBuildingUnlockSet()
        {

        }

        /// <summary>
        /// Deactivates every child of both slot rows; an empty row is skipped.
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
            // Either button reaches OnUnlockBuildingClick, so both hand this component to the
            // caller.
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
