/*
 * Sets up the wish building with id 16. Awake finds the scene parts, shows the locked or unlocked
 * look from the user's unlock list, fills the unlock labels, and sends both buttons to the
 * callback passed in. It also drives a task tip armature from the first synthesis task of type 许愿:
 * the tip is hidden with no such task, and otherwise plays "完成" or "任务" depending on progress. No
 * Update method here, so production is not driven from this component.
 */
using ClientProtocol;
using DragonBones;
using ET;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace ET
{
    //许愿
    public class UnlockBuildingComponent_16 : BaseUnlockBuilding
    {
        /// <summary>
        /// Armature on the building icon that signals the state of the wish task; WishTaskTipSet
        /// shows, hides and animates it.
        /// </summary>
        private UnityArmatureComponent wishTaskTip;//动作

        /// <summary>
        /// FindComponent must run before RegComponentEvent, because the listeners go onto buttons
        /// found there.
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
            // Assigned before any lookup, since the Find lambdas below compare against it.
            lBaseUnlockBuildId = 16;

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

            fabricateTime = buildingImg.transform.Find("fabricateTime");
            fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
            OperationBtn = buildingImg.GetComponent<Button>();
            isOperation = false;

            // The tip is found and set once during setup; it changes again only if WishTaskTipSet
            // is called later.
            wishTaskTip = buildingImg.transform.Find("wishTaskTip/Armature").GetComponent<UnityArmatureComponent>();
            WishTaskTipSet();

            unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
            unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();

            // If no base record has id 16 this access throws; unlockUserLevel 8 would read "8级".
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
            // Hides each child under the raw/sell and products places; unlike building 15 there is
            // no character to hide.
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
            // Clicks on the unlock button and on the building icon both go to
            // OnUnlockBuildingClick.
            selfButton.onClick.AddListener(OnUnlockBuildingClick);
            OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
        }

        public override void OnUnlockBuildingClick()
        {
            onUnlockBuildingClick?.Invoke(this);
        }

        //许愿任务提示
        public void WishTaskTipSet()
        {
            // Only the first task of this type is used if the list holds several.
            SynthesisTask wishTask = Cache.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskType == SynthesisTaskType.许愿);
            
            // With a task, the tip is turned on, but only if it is off.
            if (wishTask != null)
            {
                if (!wishTaskTip.gameObject.activeSelf)
                {
                    wishTaskTip.gameObject.SetActive(true);
                }
                
                //有任务
                BaseWishSynthesisTask baseWishSynthesisTask = Cache.Instance.baseData.ListBaseWishSynthesisTask.Find(t => t.lId == wishTask.lBaseId);
                // Progress comes from the base record with the task's lBaseId; if none matches,
                // reading taskCount throws. For example, with taskCount 3, a finishCount of 3 or
                // more plays "完成", and 2 plays "任务".
                if (wishTask.finishCount >= baseWishSynthesisTask.taskCount)
                {
                    // Compared with the last clip name so that repeated calls do not restart the
                    // looping clip.
                    if (wishTaskTip.anim.lastAnimationName != "完成")
                    {
                        wishTaskTip.anim.Play("完成", -1);
                    }
                }
                else
                {
                    if (wishTaskTip.anim.lastAnimationName != "任务")
                    {
                        wishTaskTip.anim.Play("任务", -1);
                    }
                }
            }
            else
            {
                // Without a wish task the tip is hidden, and its clip is left as it was.
                if (wishTaskTip.gameObject.activeSelf)
                {
                    wishTaskTip.gameObject.SetActive(false);
                }
            }
        }
    }
}
