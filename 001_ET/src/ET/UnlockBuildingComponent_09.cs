/*
 * Handles unlockable building 9. Awake stores the click callback, FindComponent binds the objects
 * under the parent World's GameObject and passes the player's unlock state to BuildingUnlockSet,
 * and RegComponentEvent wires the unlock button to the callback. Once the player holds an unlock
 * record for id 9, each Update passes it to OperationBuildingFabricate and, about every ten
 * seconds, hides one shown raw-or-sell item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UnlockBuildingComponent_09: BaseUnlockBuilding
    {
        private float fTime;
        public void Awake(Action<BaseUnlockBuilding> callback)
        {
            this.onUnlockBuildingClick = callback;
            this.FindComponent();
            this.RegComponentEvent();
        }


        private void FindComponent()
        {
            // Set first, so the Find predicate below compares against 9.
            lBaseUnlockBuildId = 9;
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
            // The argument is true only when the cached user info already holds a record for this
            // building.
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
            // Only the unlock button gets a listener here, so clicks on the building icon do not
            // reach the callback through this class.
            this.selfButton.onClick.AddListener(this.OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Passes this component back to the callback from Awake; with a null callback the
            // click does nothing.
            this.onUnlockBuildingClick?.Invoke(this);
        }

        public void Update()
        {
            // No record for id 9 means the building is still locked, so the method returns before
            // any work.
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            if (userBuilder == null)
            {
                return;
            }
            OperationBuildingFabricate(userBuilder);
            
           
            if (userBuilder != null)
            {
                // fTime counts seconds from Time.deltaTime and resets only after it passes 10.
                fTime += Time.deltaTime;
                if (fTime > 10)
                {
                    fTime = 0;
                    // Hides only the first shown slot, then returns. With slots [hidden, shown,
                    // shown], one tick hides slot 1 and the tick about 10 seconds later hides slot
                    // 2. With none shown, the tick changes nothing.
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
        
        
    }
}
