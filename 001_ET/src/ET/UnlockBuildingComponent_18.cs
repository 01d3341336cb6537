/*
 * Sets up and updates the biolab building with id 18. FindComponent binds the scene children,
 * loads the base record and the user's unlock state, and fills the unlock requirement labels.
 * RegComponentEvent then sends both buttons to the callback given to Awake. Each Update call
 * checks the unlock list and, if this building is unlocked, runs production through
 * OperationBuildingFabricate.
 */
using ClientProtocol;
using DragonBones;
using ET;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace ET
{
    //生物实验室
    public class UnlockBuildingComponent_18 : BaseUnlockBuilding
    {
        /// <summary>
        /// Stores the callback and then runs lookup before listener registration, since the
        /// listeners go onto buttons assigned in FindComponent.
        /// </summary>
        public void Awake(System.Action<BaseUnlockBuilding> callback)
        {
            onUnlockBuildingClick = callback;
            FindComponent();
            RegComponentEvent();
        }

        /// <summary>
        /// 找到相关组件
        /// </summary>
        private void FindComponent()
        {
            // The lambdas that find the base and unlock records read this id, so it comes first.
            lBaseUnlockBuildId = 18;

            transform = this.GetParent<World>().GameObject.transform;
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

            //解锁建筑基础数据
            baseBuildingDate = Cache.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
            //找建筑解锁信息
            ClientProtocol.UserBuilderUnlock findBuildingUnlock = Cache.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t =>t.lId == lBaseUnlockBuildId);
            // A found unlock record selects the unlocked look; a missing one selects the locked
            // look.
            if (findBuildingUnlock != null)
            {
                //已解锁
                BuildingUnlockSet(true);

            }
            else
            {
                //未解锁
                BuildingUnlockSet(false);
            }
            
            // Production timer image under the building icon; the icon's Button is reused as the
            // operation button.
            fabricateTime = buildingImg.transform.Find("fabricateTime");
            fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            OperationBtn = buildingImg.GetComponent<Button>();
            isOperation = false;

            unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();

            // Throws if no base record has id 18; unlockUserLevel 10 shows "10级".
            unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel.ToString() + "级";
            unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
        }

        //建筑组件专属的建筑解锁设置
        public override void SelfBuildingUnlockSet()
        {
            
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitSet()
        {
            // Turns off every child object under both item places.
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
            // Clicks on the unlock button and on the icon both reach the Awake callback.
            selfButton.onClick.AddListener(OnUnlockBuildingClick);
            OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            // Passes this component to the Awake callback when one was set.
            onUnlockBuildingClick?.Invoke(this);
        }

        public void Update()
        {
            // The unlock list is searched on every call, so the building starts producing on the
            // first Update after the record appears.
            ClientProtocol.UserBuilderUnlock findBuildingUnlock = Cache.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
            if (findBuildingUnlock == null)
            {
                //未解锁
                return;
            }
            //已解锁
            OperationBuildingFabricate(findBuildingUnlock);
        }
    }    
}
