/*
 * Drives unlockable building 8. Awake stores the click callback, binds the objects under the
 * parent World's GameObject through FindComponent, then routes both the unlock button and the
 * building icon to that callback. Each Update does nothing until the player holds an unlock record
 * for id 8. After that it passes the record to OperationBuildingFabricate, steps the DragonBones
 * worker armatures through PlayAnim, and about every five seconds turns one shown raw item into
 * one shown product. The cached Transforms and the fTime timer are the state these steps share.
 */
using System;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UnlockBuildingComponent_08: BaseUnlockBuilding
    {
        /// <summary>
        /// Seconds gathered from Time.deltaTime since the last swap check; it goes back to 0 each
        /// time it passes 5.
        /// </summary>
        private float fTime;
        /// <summary>
        /// Order matters: FindComponent must fill selfButton and OperationBtn before
        /// RegComponentEvent adds listeners to them.
        /// </summary>
        public void Awake(Action<BaseUnlockBuilding> callback)
        {
            this.onUnlockBuildingClick = callback;
            this.FindComponent();
            this.RegComponentEvent();
        }


        public void Update()
        {
            // The building counts as unlocked only while the cached user info holds a record whose
            // lId equals lBaseUnlockBuildId (8); without one, no production or animation work
            // runs.
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance <Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            if (userBuilder == null)
            {
                return;
            }
            OperationBuildingFabricate(userBuilder);
            
            
            if (userBuilder != null)
            {
                fTime += Time.deltaTime;
                foreach (var child in childAnimList)
                {
                    // A null armature re-runs FindComponent, which rebuilds every cached reference
                    // and assigns a new childAnimList; the foreach keeps walking the list it
                    // started with, so this pass still sees the old entries.
                    if (child == null)
                    {
                        FindComponent();
                    }

                    // When PlayAnim on the first clip returns true, RandomHelper.Rand(0,1) picks
                    // the follow-up: 0 replays the first clip, any other result plays the second
                    // one.
                    if (PlayAnim(child, "tx_dw_zhumax_dj_1", 1))
                    {
                        if (RandomHelper.Rand(0,1) == 0)
                        {
                            PlayAnim(child, "tx_dw_zhumax_dj_1", 2);
                        }
                        else
                        {
                            PlayAnim(child, "tx_dw_zhumax_zl_1", 2);
                        }
                    }
                }
                // The timer resets even when nothing below can be swapped, so at most one swap is
                // tried per 5 seconds.
                if (fTime > 5)
                {
                    fTime = 0;
                    // Only the first hidden product slot is used, and the method returns after it.
                    // Example: products [shown, hidden, hidden] and raw [hidden, shown] hide raw
                    // slot 1 and show product slot 1. If no raw slot is shown, nothing changes
                    // until the next tick.
                    for (int i = 0; i < productsPlace.childCount; i++)
                    {
                        if (productsPlace.GetChild(i).gameObject.activeInHierarchy == false)
                        {
                            for (int j = 0; j < rawOrSellPlace.childCount; j++)
                            {
                                if (rawOrSellPlace.GetChild(j).gameObject.activeInHierarchy == true)
                                {
                                    rawOrSellPlace.GetChild(j).gameObject.SetActive(false);
                                    productsPlace.GetChild(i).gameObject.SetActive(true);
                                    return;
                                }
                            }

                            return;
                        }
                    }
                }
            }
            
            
        }

        private void FindComponent()
        {
            // Set before the lookups below, because their Find predicates compare against it.
            lBaseUnlockBuildId = 8;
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
            // Config row for id 8; the last lines read its unlock fields, so a config without this
            // id makes FindComponent throw.
            this.baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t=>t.lId == lBaseUnlockBuildId);
            ClientProtocol.UserBuilderUnlock userBuilder = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t=>t.lId == lBaseUnlockBuildId);
            BuildingUnlockSet(userBuilder != null);
            // The worker animations Update plays, gathered as building 4 does.
            this.childAnimList = new System.Collections.Generic.List<UnityArmatureComponent>();
            for (int i = 0; i < buildingImg.childCount; i++)
            {
                // Each buildingIcon child needs a child of its own or GetChild(0) throws; a
                // grandchild without a UnityArmatureComponent adds null, which the check in Update
                // catches.
                childAnimList.Add(buildingImg.GetChild(i).GetChild(0).GetComponent<UnityArmatureComponent>());
            }
            this.fabricateTime = buildingImg.transform.Find("fabricateTime");
            this.fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            this.OperationBtn = buildingImg.GetComponent<Button>();
            isOperation = false;
            this.unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            this.unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();
            // Shows the required player level with the 级 suffix, and the required
            // previous-building level as a bare number.
            this.unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel.ToString() + "级";
            this.unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
        }
        
        
        public override void SelfBuildingUnlockSet()
        {

        }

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

        /// <summary>
        /// AddListener adds rather than replaces, so calling this twice would fire the callback
        /// twice per click.
        /// </summary>
        private void RegComponentEvent()
        {
            this.selfButton.onClick.AddListener(this.OnUnlockBuildingClick);
            OperationBtn.onClick.AddListener(this.OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Hands this component to the callback from Awake; a null callback makes the click do
            // nothing.
            this.onUnlockBuildingClick?.Invoke(this);
        }
    }
}
