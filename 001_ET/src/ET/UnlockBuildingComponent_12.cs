/*
 * Manages unlockable building 12. Awake stores the click callback, then FindComponent binds the
 * scene objects under the parent World's GameObject, reads the config row for id 12, reports the
 * unlock state and fills the unlock-requirement texts. RegComponentEvent routes the unlock button
 * and the building icon to one handler. Each Update checks for the player's unlock record and,
 * once there is one, passes it to OperationBuildingFabricate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UnlockBuildingComponent_12: BaseUnlockBuilding
    {
        /// <summary>
        /// FindComponent has to run before RegComponentEvent, because it assigns selfButton and
        /// OperationBtn.
        /// </summary>
        public void Awake(Action<BaseUnlockBuilding> callback)
        {
            this.onUnlockBuildingClick = callback;
            this.FindComponent();
            this.RegComponentEvent();
        }
        
        public void Update()
        {
            // The lookup runs every frame, so the building starts producing on the first Update
            // after an unlock record with lId 12 appears in the cache.
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            if (userBuilder == null)
            {
                return;
            }
            OperationBuildingFabricate(userBuilder);
            
        }

        private void FindComponent()
        {
            // Set first, so the Find predicates below compare against 12.
            lBaseUnlockBuildId = 12;
            this.transform = this.GetParent<World>().GameObject.transform;
            this.buildingTransform = this.transform.Find("UnlockBuilding");
            this.target = this.transform.Find("target");
            this.rawOrSellPlace = this.transform.Find("rawOrSellPlace");
            this.productsPlace = this.transform.Find("productsPlace");
            // Every path here must exist under the World object; Transform.Find returns null
            // otherwise and the chained calls throw.
            this.selfButton = this.transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
            this.buildingImg = this.transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");
            this.nullImg = selfButton.transform.Find("nullImg");
            this.curStage = nullImg.transform.Find("curStage");
            this.stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
            this.stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();
            // Config row for id 12; a config without it makes the requirement texts at the end
            // throw.
            this.baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t=>t.lId == lBaseUnlockBuildId);
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            // True only when the player already holds an unlock record for this building.
            BuildingUnlockSet(userBuilder != null);
            this.fabricateTime = buildingImg.transform.Find("fabricateTime");
            this.fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            // The building icon's Button, wired below to the same click handler as the unlock
            // button.
            this.OperationBtn = buildingImg.GetComponent<Button>();
            isOperation = false;
            this.unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            this.unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();
            // The level requirement gets the 级 suffix, while the previous-building requirement
            // stays a bare number.
            this.unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel.ToString() + "级";
            this.unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
        }
        
        
        public override void SelfBuildingUnlockSet()
        {

        }

        /// <summary>
        /// Deactivates every child of both slot rows so no raw item or product is shown.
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
            // Both listeners go to one handler, so either button gives the caller this component.
            this.OperationBtn.onClick.AddListener(this.OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Passes this component to the callback from Awake; with a null callback nothing
            // happens.
            this.onUnlockBuildingClick?.Invoke(this);
        }
    }
}
