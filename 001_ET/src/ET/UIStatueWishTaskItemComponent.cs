/*
 * Shows one wish task in the statue wish list and passes the player's clicks to its owner. SetDate
 * reads the task config by base id and fills in the title, stars, progress and reward. It then
 * looks for a matching user task of the wish, expired-wish or completed-wish type to choose
 * between the go button, claim-reward button, claim-task button or a status label. Clicks only
 * invoke the public actions, which whoever owns the row assigns. Update runs each frame for a task
 * in progress, redrawing the remaining time and calling SetDate again once the limit passes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ClientProtocol;

namespace ET
{
    /// <summary>
    /// 雕像许愿中的单个许愿组件
    /// </summary>
    public class UIStatueWishTaskItemComponent : Entity
    {
        public Transform transform;
        public Image roleIcon;
        public Image taskStarIcon;
        public Image rewardIcon;
        public Image receiveImg;
        public Button gotoBtn;
        public Button receiveBtn;
        public Text title;
        public Text limitTime;
        public Text receiveText;
        public Text finishCount;
        public Text rewardCount;
        public Image finishProgress;

        long curItemBaseId;//该item代表的基础任务ID
        public long curItemTaskId;//用户许愿中对应的任务ID
        SynthesisTask curUserTask;//用户的许愿,为空则为可接取超时了
        public bool isTaskDoingNow = false;//是否在做中
        public Action gotoFinishTaskAction;//指引完成任务的事件
        public Action<long> ReceiveTaskAction;//指引领取任务的事件
        public Action<long> ReceiveRewardAction;//指引领取奖励的事件

        public void SetDate(long baseTaskid)
        {
            curItemBaseId = baseTaskid;
            BaseWishSynthesisTask baseWishTask = SingleInstance<Cache>.Instance.baseData.ListBaseWishSynthesisTask
                .Find(t => t.lId == baseTaskid);
            // A missing config entry shows a prompt, then the row is disposed and its GameObject
            // destroyed, so nothing below runs for it.
            if (baseWishTask == null)
            {
                PromotBox.Show("存在无配置的许愿任务", 1.5f);
                RemoveSelf();
                return;
            }
            title.text = baseWishTask.szDetail;
            TaskStarsIconSet(baseWishTask.stars);
            // Progress starts at zero of taskCount and is overwritten only when the user has taken
            // the task.
            finishProgress.fillAmount = 0;
            finishCount.text = "0" + "/" + baseWishTask.taskCount.ToString();
            SetReward(baseWishTask);


            // Only wish, expired-wish and completed-wish types match, so other task types with the
            // same base id are ignored; the first match wins.
            SynthesisTask userWishTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks
                .Find(t => t.lBaseId == baseTaskid
                && (t.taskType == SynthesisTaskType.许愿 || t.taskType == SynthesisTaskType.过时的许愿 || t.taskType == SynthesisTaskType.完成的许愿));
            if (userWishTask != null)//任务被用户许愿了
            {
                // Float division gives the bar fill, so 3 of 5 gives 0.6.
                finishProgress.fillAmount = (float)userWishTask.finishCount / (float)baseWishTask.taskCount;
                finishCount.text = userWishTask.finishCount.ToString() + "/" + baseWishTask.taskCount.ToString();
                // Kept for the claim-reward action, which passes this user task id rather than the
                // base id.
                curItemTaskId = userWishTask.taskId;
                switch (userWishTask.taskType)
                {
                    case SynthesisTaskType.许愿:

                        // When finishCount reaches taskCount or more, the task counts as done and
                        // the claim-reward button is shown instead.
                        if (userWishTask.finishCount < baseWishTask.taskCount)//未完成
                        {
                            gotoBtn.onClick.RemoveAllListeners();
                            gotoBtn.onClick.AddListener(OnGotoFinishTaskClick);
                            gotoBtn.gameObject.SetActive(true);
                            limitTime.gameObject.SetActive(true);
                            curUserTask = userWishTask;
                            // Together with curUserTask, this flag turns on the countdown in
                            // Update.
                            isTaskDoingNow = true;
                        }
                        else //任务已完成
                        {
                            receiveBtn.onClick.RemoveAllListeners();
                            receiveBtn.onClick.AddListener(OnReceiveReward);
                            receiveBtn.gameObject.SetActive(true);
                            receiveText.text = "领取奖励";
                            receiveImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("HD_tb_008");
                        }
                        break;
                    case SynthesisTaskType.过时的许愿:
                        // Expired and completed tasks show only a status text in the time label.
                        limitTime.gameObject.SetActive(true);
                        limitTime.text = "已过时";
                        break;
                    case SynthesisTaskType.完成的许愿:
                        limitTime.gameObject.SetActive(true);
                        limitTime.text = "已完成";
                        break;
                }
            }
            else//未被用户许愿
            {
                // A task the user has not taken offers a claim-task button, which passes the base
                // id.
                receiveBtn.onClick.RemoveAllListeners();
                receiveBtn.onClick.AddListener(OnReceiveTaskOnClick);
                receiveBtn.gameObject.SetActive(true);
                receiveText.text = "领取任务";
                receiveImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("HD_tb_001");
            }
        }

        void SetReward(BaseWishSynthesisTask baseWishTask)
        {
            // The first item reward sets the icon, taken from the matching synthesis config, and
            // the count.
            if (baseWishTask.rewards.Count > 0)
            {
                rewardIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex)
                    .GetSprite(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == baseWishTask.rewards[0].rewardId).szIcon);
                rewardCount.text = baseWishTask.rewards[0].rewardNumber.ToString();
            }
            // Currency rewards are applied after the item reward, and each one overwrites the icon
            // and count, so the last one in the list is shown.
            if (baseWishTask.currencyReward.Count > 0)
            {
                //若有其他类型的奖励则进行图标修改
                foreach (var item in baseWishTask.currencyReward)
                {
                    switch (item.type)
                    {
                        case ConsumptionType.钻石:
                            rewardIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Main_tex).GetSprite("ZJM_tb_022");
                            rewardCount.text = item.nCount.ToString();
                            break;
                        case ConsumptionType.体力:
                            rewardIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_012");
                            rewardCount.text = item.nCount.ToString();
                            break;
                        case ConsumptionType.银币:
                            rewardIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.BuildingAbout_tex).GetSprite("SDshengji_tb_018");
                            // Silver is shown as eachMinSilver times silverCount, using the
                            // helper's string multiplication, then formatted as a large number.
                            rewardCount.text = LargeNumberHelper.LargeNumberTransformed(
                                LargeNumberHelper.StringPositiveMultiplication(SingleInstance<Cache>.Instance.userInfoCache.userInfo.eachMinSilver, item.silverCount));
                            break;
                        default:
                            PromotBox.Show("未定义的货币类型", 1.5f);
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// 根据任务星级设置星级图标
        /// </summary>
        /// <param name="taskStars"></param>
        void TaskStarsIconSet(int taskStars)
        {
            // Star values other than 1 to 3 leave the current sprite unchanged.
            switch (taskStars)
            {
                case 1:
                    taskStarIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.BuildingAbout_tex).GetSprite("DXwt_tb_003");
                    break;
                case 2:
                    taskStarIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.BuildingAbout_tex).GetSprite("DXwt_tb_002");
                    break;
                case 3:
                    taskStarIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.BuildingAbout_tex).GetSprite("DXwt_tb_001");
                    break;
            }
        }

        /// <summary>
        /// 进行中的任务点击事件
        /// </summary>
        void OnGotoFinishTaskClick()
        {
            // Each click handler only forwards to its action, so a null action makes the click do
            // nothing.
            gotoFinishTaskAction?.Invoke();
        }

        //准备许愿中
        void OnReceiveTaskOnClick()
        {
            // Passes the base id, since the task has no user task id yet.
            ReceiveTaskAction?.Invoke(curItemBaseId);
        }

        //领取奖励
        void OnReceiveReward()
        {
            ReceiveRewardAction?.Invoke(curItemTaskId);
        }

        public void Update()
        {
            // Runs only for a task in progress with a stored user task; in every other state
            // nothing happens per frame.
            if (isTaskDoingNow && curUserTask != null)
            {
                if (curUserTask.LimitTime < TimeFunc.GetTimeStamp())
                {
                    // Once the limit has passed, the row is redrawn from the cached user task and
                    // this frame's countdown text is skipped.
                    SetDate(curItemBaseId);
                    return;
                }
                // The remaining difference is divided by 1000 and truncated to long before
                // MiaoToValue formats it, so 90500 becomes 90.
                limitTime.text = TimeFunc.MiaoToValue((long)((curUserTask.LimitTime - TimeFunc.GetTimeStamp()) / 1000.0f));
            }
        }

        public void RemoveSelf()
        {
            // Same teardown as the sale-slot row: dispose, then destroy the GameObject if one was
            // found.
            this.Dispose();
            if (transform != null)
            {
                GameObject.Destroy(transform.gameObject);
            }
        }
    }
}
