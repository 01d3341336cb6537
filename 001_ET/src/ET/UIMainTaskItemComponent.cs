/*
 * One row of the main-task list. SetDate looks up the task definition by id and derives progress
 * from the player's record for that task's building. It then rewires the single button either to
 * claim the reward through the parent's OnTaskBtnClickAction, or to hide the panel and move the
 * camera to the target building. MoveOut slides and fades the row, runs an optional callback, then
 * disposes the entity and destroys its GameObject. The parent calls SetDate again on refresh, and
 * listener removal keeps clicks from stacking.
 */
using DG.Tweening;
using ET;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIMainTaskItemComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Transform Bg;
        public Text silverCount;
        public Text name;
        public Text finish;
        public Text taskBtnText;
        public Button TaskBtn;
        public Image taskBtnImg;
        public Image Progress;
        public long curTaskId;
        private ClientProtocol.BaseMainTasks curTask;
        /// <summary>
        /// Set by the parent list; receives this row and the task id when a completed task's button
        /// is clicked.
        /// </summary>
        public Action<UIMainTaskItemComponent, long> OnTaskBtnClickAction;
        /// <summary>
        /// Set by the parent; runs before the camera move when the task is not yet complete.
        /// </summary>
        public Action MoveToBuildingAction;
        public void SetDate(long taskId)
        {
            this.curTaskId = taskId;
            // curTask comes from the static task table and useBuilderInfo from the player's
            // unlocked buildings. A null useBuilderInfo leaves progress at 0 for every task type.
            curTask = SingleInstance<Cache>.Instance.baseData.ListBaseMainTasks.Find(t => t.lId == taskId);
            name.text = curTask.szName;
            silverCount.text = LargeNumberHelper.LargeNumberTransformed(curTask.sliverReward);
            // These defaults of 0 and 1 apply to any task type the switch does not list, so such a
            // row shows 0/1 and the go button.
            float finishValue = 0;
            float finishMax = 1;
            ClientProtocol.UserBuilderUnlock useBuilderInfo = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == curTask.buildingId);

            switch (curTask.taskType)
            {
                // Unlock tasks are binary: 1/1 once the building appears in the player's unlock
                // list.
                case ClientProtocol.BaseMainTasks.TaskType.建筑解锁:
                    {
                        finishMax = 1;
                        if (useBuilderInfo != null )
                        {
                            finishValue = 1;
                        }
                    }
                    break;
                // The other types compare one field of the building record against finishNeed.
                // Example: finishNeed 5 with curBuildingLevel 3 shows 3/5, a 0.6 fill and the go
                // button; level 5 shows 5/5 and the reward button.
                case ClientProtocol.BaseMainTasks.TaskType.建筑升级:
                    {
                        finishMax = curTask.finishNeed;
                        if(useBuilderInfo != null)
                        {
                            finishValue = useBuilderInfo.curBuildingLevel;
                        }
                    }
                    break;
                case ClientProtocol.BaseMainTasks.TaskType.收益升级:
                    {
                        finishMax = curTask.finishNeed;
                        if (useBuilderInfo != null)
                        {
                            finishValue = useBuilderInfo.profitLevel;
                        }
                    }
                    break;
                case ClientProtocol.BaseMainTasks.TaskType.生产升级:
                    {
                        finishMax = curTask.finishNeed;
                        if (useBuilderInfo != null)
                        {
                            finishValue = useBuilderInfo.productivityLevel;
                        }
                    }
                    break;
                case ClientProtocol.BaseMainTasks.TaskType.出售升级:
                    {
                        finishMax = curTask.finishNeed;
                        if (useBuilderInfo != null)
                        {
                            finishValue = useBuilderInfo.salespersonLevel;
                        }
                    }
                    break;
                case ClientProtocol.BaseMainTasks.TaskType.物品研发:
                    {
                        finishMax = curTask.finishNeed;
                        if (useBuilderInfo != null)
                        {
                            finishValue = useBuilderInfo.lockLevel;
                        }
                    }
                    break;
                case ClientProtocol.BaseMainTasks.TaskType.出售位升级:
                    {
                        finishMax = curTask.finishNeed;
                        if (useBuilderInfo != null)
                        {
                            finishValue = useBuilderInfo.curSaleCount;
                        }
                    }
                    break;
                case ClientProtocol.BaseMainTasks.TaskType.完成许愿任务:
                    {
                        finishMax = curTask.finishNeed;
                        if (useBuilderInfo != null)
                        {
                            // Counts entries in listSynthesisTasks whose taskType is 完成的许愿, over
                            // all buildings, but only when the task's building is unlocked.
                            foreach  (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks)
                            {
                                if(item.taskType == ClientProtocol.SynthesisTaskType.完成的许愿)
                                {
                                    finishValue++;
                                }
                            }
                        }
                    }
                    break;
            }

            // Clears earlier handlers, so a refreshed row has exactly one action on its button.
            TaskBtn.onClick.RemoveAllListeners();
            // Default float formatting prints whole values without decimals, giving text such as
            // 3/5.
            finish.text = finishValue.ToString() + "/" + finishMax.ToString();
            Progress.fillAmount = finishValue / finishMax;
            // Values above finishMax also count as complete.
            if (finishValue >= finishMax)
            {
                taskBtnImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("HD_tb_008");
                taskBtnText.text = "领取奖励";
                TaskBtn.onClick.AddListener(OnRewardBtnClick);

            }
            else
            {
                taskBtnImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("HD_tb_001");
                taskBtnText.text = "前往";
                // The target is the building whose lBaseUnlockBuildId matches jumpBuildingId.
                // After a 1 s camera move, that building's own button is clicked.
                TaskBtn.onClick.AddListener(() =>
                {
                    MoveToBuildingAction?.Invoke();

                    UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t=>t.lBaseUnlockBuildId == curTask.jumpBuildingId).buildingTransform.localPosition, ()=>
                    {
                        UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curTask.jumpBuildingId).selfButton.onClick.Invoke();
                    }, 1f);
                });
            }
        }
        private void OnRewardBtnClick()
        {
            // Passes curTask.lId, which equals curTaskId after SetDate.
            OnTaskBtnClickAction?.Invoke(this, curTask.lId);
        }
        public void MoveOut(Action moveEndAction = null)
        {
            // Bg moves 840 units left while the CanvasGroup fades to 0, both over 0.25 s. The
            // callback and destruction hang only off the fade's completion.
            Bg.DOBlendableMoveBy(new Vector3(-840, 0, 0), 0.25f);
            DOTween.To(() => cg.alpha, x => cg.alpha = x, 0f, 0.25f).OnComplete(() =>
            {
                moveEndAction?.Invoke();
                DestroySelf();
            });
        }
        public void DestroySelf()
        {
            // Disposes the entity first, then destroys the GameObject if the transform reference
            // is still set.
            Dispose();
            if (transform != null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
        }
    }

}
