/*
 * Drives the main-task panel. Show resets the CanvasGroup, builds or refreshes one item per id in
 * the cached user's current main-task list, then plays a left-side slide-in; only after that does
 * it enable input and run the guide step. Each item reports reward clicks back through
 * OnRewardBtnClick, which drops the item from curMainTaskList before sending the finish request,
 * so a repeated click on the same item takes the early-destroy path. A successful reply swaps in
 * the server's task state after the item slides out, then calls UpdateInfo again. Close hides the
 * panel without destroying it, so items persist between showings.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIMainTaskComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Button closeBtn;
        public Transform taskItemParent;
        
        public UISCTransformAnimCompent animCom;
        /// <summary>
        /// Items currently on screen, matched to task ids through curTaskId; UpdateInfo reuses
        /// entries found here instead of creating duplicates.
        /// </summary>
        private List<UIMainTaskItemComponent> curMainTaskList = new List<UIMainTaskItemComponent>() ;

        public void RegComponentEvent()
        {
            closeBtn.onClick.AddListener(UIMainTaskFactory.Hide);
         
        }
        
        public void Close()
        {
          
            // Animates the first child rather than the root. MainTaskRedPointSet(true) and the
            // deactivation run only in the completion callback, so the panel stays visible until
            // the 0.2 s animation ends.
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                UIMainCompent.Instance.MainTaskRedPointSet(true);
                cg.interactable = false;
                transform.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.leftInOut, 0.2f);
        }

        public void Show(Action showEndAction = null)
        {
            transform.gameObject.SetActive(true);
            // Alpha stays 0 while UpdateInfo runs. UpdateInfo is async void and returns at its
            // first await, so item creation can finish after alpha is set back to 1 and the
            // animation has started.
            cg.alpha = 0;
            cg.interactable = false;
            transform.SetAsLastSibling();
            UpdateInfo();
            cg.alpha = 1;
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                // Input is enabled only after the slide-in completes, so taps during the animation
                // do nothing.
                cg.interactable = true;
                // When guideStep is 1009, the guide masks around the button of the item whose task
                // id is 1. Its confirm callback clears the mask, clicks that button for the player
                // and advances guideStep by one, so the step runs once. It then shows a role
                // dialog whose end hides the mask.
                if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1009)
                {
                    UIStatusbarCompent.Instance.GuideMaskShow(curMainTaskList.Find(t => t.curTaskId == 1).TaskBtn.transform, false, false);
                    
                    UIGuide.Show(0, curMainTaskList.Find(t => t.curTaskId == 1).TaskBtn.transform, false, "完成任务可领取大量银币，银币可以用于升级建筑的各种属性哦", ()=>
                    {
                        UIStatusbarCompent.Instance.GuideMaskShow(null, false, false);
                        curMainTaskList.Find(t => t.curTaskId == 1).TaskBtn.onClick.Invoke();

                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;

                        UIGuide.ShowRole("接下来就靠你自己了，其他的建设你可以按照<color=\"#FF0000\">建造</color>指南和<color=\"#FF0000\">任务</color>清单继续做，我就先走了，有需要时我会再出现~", GuideRoleTansform.bottom, () =>
                        {
                            UIStatusbarCompent.Instance.GuideMaskHide();
                        }, true, GuideRoleType.chief).Coroutine();
                    }, GuideRoleTansform.bottom, GuideRoleType.chief).Coroutine();
                }
                // Runs once the guide has been started, not once it finishes, because the guide
                // calls are fired with Coroutine and not awaited.
                showEndAction?.Invoke();
            }, UISCTransformAnimCompent.AnimType.leftInOut, 0.2f);
        }

        private async void UpdateInfo()
        {
            // Children under taskItemParent are cleared only while no items are tracked, which
            // removes whatever the content node holds before the first build. Later calls keep
            // existing items and append new ones.
            if (curMainTaskList.Count <= 0)
            {
                EX.RemoveChildren(taskItemParent);
            }
            foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask.curMainTasksId)
            {
                // Example: with ids [3, 5] and an item only for 3, item 3 is refreshed through
                // SetDate, and a new item for 5 is created, wired and appended.
                UIMainTaskItemComponent mainTaskCom = curMainTaskList.Find(t=>t.curTaskId == item);
                if (mainTaskCom == null)
                {
                    UIMainTaskItemComponent itemCom = await CreateMainTaskItemUI.Create();
                    itemCom.SetDate(item);
                    itemCom.transform.SetParent(taskItemParent, false);
                    itemCom.OnTaskBtnClickAction = OnRewardBtnClick;
                    // Going to a building hides this panel before the item moves the camera.
                    itemCom.MoveToBuildingAction = () =>
                    {
                        UIMainTaskFactory.Hide();
                    };
                    curMainTaskList.Add(itemCom);
                }
                else
                {
                    mainTaskCom.SetDate(item);
                }
            }
            
        }
        private void OnRewardBtnClick(UIMainTaskItemComponent curTaskCom, long taskId)
        {
            // An item not in the list was already claimed by an earlier click, so it is only
            // destroyed and no second request is sent.
            if (!curMainTaskList.Contains(curTaskCom))
            {
                curTaskCom.DestroySelf();
                return;
            }
            // Removed before the request, so later clicks on the same item see it as claimed.
            curMainTaskList.Remove(curTaskCom);
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_MainTaskFinish, taskId, (message)=>
            {
                if (message.code == 400)
                {
                    // On code 400, a task already in finishTasksId is dropped from the cached
                    // current list and its item slides out. Any other 400 reply shows the server's
                    // message text.
                    if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask.finishTasksId.Contains(taskId))
                    {
                        PromotBox.Show("已领取", 1.5f);

                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask.curMainTasksId.Remove(taskId);
                        curMainTaskList.Remove(curTaskCom);
                        curTaskCom.MoveOut();
                        return;
                    }
                    PromotBox.Show(message.Get<string>(), 1.5f);
                    return;
                }
                else if (message.code == 200)
                {
                    // On code 200 the coin animation sends 10 icons from the item's reward text.
                    // Only when it finishes is addSilver added to the cached silver string and the
                    // status bar redrawn.
                    ClientProtocol.MainTasksFinishResult mainTasksFinishResult = message.Get<ClientProtocol.MainTasksFinishResult>();
                    UIStatusbarCompent.Instance.ReceiveCcurrency(curTaskCom.silverCount.transform.position, ClientProtocol.ConsumptionType.银币, 10, ()=>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, mainTasksFinishResult.addSilver);
                        UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    }, true, 1f, ReceiveAnimType.右下散开);

                    // The server's userMainTasks replaces the cached task state after the item has
                    // slid out and before it is destroyed; UpdateInfo then adds items for newly
                    // listed tasks.
                    curTaskCom.MoveOut(async () =>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask = mainTasksFinishResult.userMainTasks;
                        UpdateInfo();
                    });

                    // Called at once, without waiting for either animation.
                    UIWorldComponent.Instance.UpAllBuilidngNeedRatingData();
                }
            });
        }
    }
}
