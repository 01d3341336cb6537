/*
 * Runs unlockable building 11. Awake stores the click callback, FindComponent binds the objects
 * under the parent World's GameObject and passes the player's unlock state to BuildingUnlockSet,
 * and RegComponentEvent wires the unlock button. While an unlock record for id 11 exists, each
 * Update passes it to OperationBuildingFabricate and, on a ten-second timer, hides the first shown
 * raw-or-sell item.
 */
using System;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace ET
{
    public class UnlockBuildingComponent_11: BaseUnlockBuilding
    {
        /// <summary>
        /// Seconds gathered from Time.deltaTime; reset to 0 each time it passes 10.
        /// </summary>
        private float fTime;
        public void Awake(Action<BaseUnlockBuilding> callback)
        {
            // The callback is stored before FindComponent so that the later click wiring has a
            // target.
            this.onUnlockBuildingClick = callback;
            this.FindComponent();
            this.RegComponentEvent();
            
        }


        public void Update()
        {
            // A locked building (no record with lId 11 in the cached user info) returns here, so
            // neither production nor the timer advances.
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            if (userBuilder == null)
            {
                return;
            }
            OperationBuildingFabricate(userBuilder);
            //动画表现
            if (userBuilder != null)
            {
                fTime += Time.deltaTime;
                if (fTime > 10)
                {
                    // The timer resets first, so the next attempt comes about 10 seconds later
                    // whether or not a slot is hidden.
                    fTime = 0;
                    // Stops at the first shown slot. With slots [shown, shown], the first tick
                    // hides slot 0 and the next hides slot 1; later ticks find nothing.
                    for (int i = 0; i < rawOrSellPlace.childCount; i++)
                    {
                        if (rawOrSellPlace.GetChild(i).gameObject.activeInHierarchy == true)
                        {
                            rawOrSellPlace.GetChild(i).gameObject.SetActive(false);
                            return;
                        }

                    }
                }
            }
        }

        private void FindComponent()
        {
            // Must be set before the predicate below, which compares record ids against it.
            lBaseUnlockBuildId = 11;
            this.transform = this.GetParent<World>().GameObject.transform;
            this.buildingTransform = this.transform.Find("UnlockBuilding");
            this.target = this.transform.Find("target");
            this.rawOrSellPlace = this.transform.Find("rawOrSellPlace");
            this.productsPlace = this.transform.Find("productsPlace");
            this.selfButton = this.transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
            this.buildingImg = this.transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");
            this.nullImg = selfButton.transform.Find("nullImg");
            this.curStage = nullImg.transform.Find("curStage");
            this.stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
            this.stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            // The argument is true only when the player already has an unlock record for id 11.
            BuildingUnlockSet(userBuilder != null);
        }
        
        
        
        
        public override void SelfBuildingUnlockSet()
        {

        }

        /// <summary>
        /// Deactivates every raw-item and product slot; an empty row is skipped.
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
            // Only the unlock button is given a listener in this class.
            this.selfButton.onClick.AddListener(this.OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Hands this component to the callback from Awake; a null callback makes the click a
            // no-op.
            this.onUnlockBuildingClick?.Invoke(this);
        }
        
    }
}
