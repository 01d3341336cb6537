using System;
using System.Collections.Generic;
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// One daily task row (online time or a free currency), rebuilt with the list each time.
    /// </summary>
    public class UIActiveTaskItemComponent : Entity
    {
        public Transform transform;
        public Text name;
        public Text finish;
        public Text taskBtnText;
        public Button TaskBtn;
        public Image Progress;
        public long curTaskId;
        public Action<long> OnTaskBtnClickAction;

        /// <summary>
        /// The online task counts the seconds online as the status bar does; a currency task is a
        /// free claim. The button claims once the count is reached and until it is received.
        /// </summary>
        public void SetDate(long taskId)
        {
            curTaskId = taskId;
            BaseActiveTasks curTask = SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks.Find(t => t.lId == taskId);
            var userInfo = SingleInstance<Cache>.Instance.userInfoCache.userInfo;
            long finishValue = curTask.finishCriteria;
            List<long> receiveTasks;
            if (curTask.taskType == BaseActiveTasks.TaskType.累计在线)
            {
                finishValue = userInfo.activeTasksOnlineTime.onlineTime + (TimeFunc.GetTimeStamp() - userInfo.activeTasksOnlineTime.startTime) / 1000;
                receiveTasks = userInfo.activeTasksOnlineTime.receiveTasks;
            }
            else
            {
                receiveTasks = userInfo.activeTaskReceiveCurrency.Find(t => t.curTaskId == taskId).receiveTasks;
            }
            name.text = curTask.szName;
            finish.text = finishValue + "/" + curTask.finishCriteria;
            Progress.fillAmount = finishValue >= curTask.finishCriteria ? 1 : (float)finishValue / curTask.finishCriteria;
            bool isReceived = receiveTasks.Contains(taskId);
            taskBtnText.text = isReceived ? "已领取" : "领取奖励";
            TaskBtn.interactable = !isReceived && finishValue >= curTask.finishCriteria;
        }

        public void DestroySelf()
        {
            // The UI entity takes its prefab with it.
            GetParent<UI>().Dispose();
        }
    }
}
