using System;
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// One milestone of the ad-video bar: the views it needs, its reward, and whether it is ready
    /// to claim or claimed.
    /// </summary>
    public class UIAdVideoTimesItemComponent : Entity
    {
        public Transform transform;
        public Text value;
        public Button TaskBtn;
        public Transform TaskFinish;
        public Image propImg;
        public Image goldenImg;
        public Image exImg;
        public Image silverImg;
        public Image diamondImg;
        public Image staminaImg;
        public Image starImg;
        public Transform receive;
        public Text count;
        public long curTaskId;
        public Action<long> OnTaskBtnClickAction;

        /// <summary>
        /// Shows the first item reward, or else the first currency reward.
        /// </summary>
        public void SetDate(long baseActiveTaskId)
        {
            curTaskId = baseActiveTaskId;
            BaseActiveTasks task = SingleInstance<Cache>.Instance.baseData.ListBaseActiveTasks.Find(t => t.lId == baseActiveTaskId);
            UserActiveTasksWatchVideo watchVideo = SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTaskWatchVideo;
            value.text = task.finishCriteria.ToString();
            Image icon;
            if (task.propReward.Count > 0)
            {
                icon = propImg;
                icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == task.propReward[0].rewardId).szIcon);
                count.text = task.propReward[0].rewardNumber.ToString();
            }
            else
            {
                CurrencyTypeAndCount currency = task.currencyReward[0];
                // In ConsumptionType order: 金币, 钻石, 体力, 繁荣度 (experience), 银币, 星星.
                icon = new[] { goldenImg, diamondImg, staminaImg, exImg, silverImg, starImg }[(int)currency.type];
                count.text = currency.type == ConsumptionType.银币 ? currency.silverCount : currency.nCount.ToString();
            }
            icon.gameObject.SetActive(true);
            bool isReceived = watchVideo.receiveTasks.Contains(baseActiveTaskId);
            TaskFinish.gameObject.SetActive(isReceived);
            receive.gameObject.SetActive(!isReceived && watchVideo.watchTimes >= task.finishCriteria);
            TaskBtn.interactable = receive.gameObject.activeSelf;
            TaskBtn.onClick.AddListener(() => OnTaskBtnClickAction?.Invoke(curTaskId));
        }

        public void DestroySelf()
        {
            // The UI entity takes its prefab with it.
            GetParent<UI>().Dispose();
        }
    }
}
