/*
 * Fills and drives one task card in the synthesis task list, using the player's cached task data
 * and the base tables. SetTaskDate looks the task up by id, picks sprites by task type, fills one
 * or two need slots, then calls TaskAnim to reveal the card. Update, WillFinishSet and
 * CurTaskNeedCount later look the same task up again through taskId, so SetTaskDate must run
 * first. The owning window reacts to clicks through taskItemAction and needItemDetailAction, and
 * taskItemAction fires at most once per assignment.
 */
using System;
using System.Collections.Generic;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISynthesisTaskItemComponent : Entity
    {
        /// <summary>
        /// Root of the card's UI object; Update does nothing while this is still null, before Awake
        /// has run.
        /// </summary>
        public Transform transform;//自己
        /// <summary>
        /// The "task" child that TaskAnim moves, scales, shows and hides.
        /// </summary>
        public Transform taskParent;
        

        public Button selfButton;//自己的按钮
        public Image icon_1;//需求道具1
        public Image icon_2;//需求道具2

        public Button needItem_1Btn;//需求道具1的按钮
        public Button needItem_2Btn;//需求道具2的按钮

        public Text count_1;//需求数量1
        public Text count_2;//需求数量2

        /// <summary>
        /// Id used to find the task in listSynthesisTasks on every later call.
        /// </summary>
        public long taskId;

        public Image taskBg;//任务底图
        public Image taskTypeImg;//任务图片
        public Button finishBtn;//完成按钮
        public Text finishBtnText;//完成按钮文本
        public Text time;//时间
        public Text taskStars;//满任务值
        public Text curMaxId;//当前最大的id，用来测试的

        /// <summary>
        /// Called with this card when either the finish button or the card itself is clicked, then
        /// cleared.
        /// </summary>
        public Action<UISynthesisTaskItemComponent> taskItemAction;//道具任务操作

        /// <summary>
        /// Receives the base id of the need item whose icon was clicked.
        /// </summary>
        public Action<long> needItemDetailAction;//需求道具详情

        public Vector3 lastRolePos;//上一个任务项目的位置,角色动画需要用到

        /// <summary>
        /// Cached from the task so that Update can skip the lookup for non-wish tasks.
        /// </summary>
        public SynthesisTaskType type;//当前任务类型

        /// <summary>
        /// Resets the card, then rebuilds it from the cached task with id taskID; if no such task
        /// exists it returns with the card hidden and both icons off.
        /// </summary>
        public void SetTaskDate(long taskID)
        {
            // The card stays hidden until TaskAnim at the end turns it back on.
            taskParent.gameObject.SetActive(false);

            taskId = taskID;

            icon_1.gameObject.SetActive(false);
            icon_2.gameObject.SetActive(false);

            //全部删除监听
            needItem_1Btn.onClick.RemoveAllListeners();
            // Listeners are rebuilt below, so clearing them keeps a reused card from firing the
            // old task's item ids.
            needItem_2Btn.onClick.RemoveAllListeners();

            //当前任务合成数据
            SynthesisTask curTask = Cache.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == taskID);
            if (curTask == null) return;

            // The stars badge is the grandparent of the text; it is hidden when the task has zero
            // stars.
            if(curTask.taskStars != 0)
            {
                taskStars.text = curTask.taskStars.ToString();
                taskStars.transform.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                taskStars.transform.parent.parent.gameObject.SetActive(false);
            }

            type = curTask.taskType;

            //只有许愿任务才有时间限制
            time.gameObject.SetActive(type == SynthesisTaskType.许愿);

            #region 图片设置
            // Each of the three types has its own icon and background; WillFinishSet restores the
            // same backgrounds when the task is not ready.
            if (curTask.taskType == SynthesisTaskType.建筑)
            {
                taskTypeImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_046");
                taskBg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_041");
            }
            else if (curTask.taskType == SynthesisTaskType.村民)
            {
                taskTypeImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_045");
                taskBg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_040");
            }
            else if (curTask.taskType == SynthesisTaskType.许愿)
            {
                taskTypeImg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_044");
                taskBg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_039");
            }
            #endregion

            //需求道具设置
            List<SynthesisTaskNeed> needSynthesis = curTask.needList;
            List<long> need = new List<long>();//需求道具

            for (int i = 0; i < needSynthesis.Count; ++i)
            {
                need.Add(needSynthesis[i].itemId);
            }

            // Slot 1 always comes from needList[0]; slot 2 is filled only when needList has
            // exactly two entries, otherwise it stays hidden from the reset above.
            icon_1.gameObject.SetActive(true);
            BaseSynthesis needItem_1 = Cache.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == need[0]);
            icon_1.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(needItem_1.szIcon);
            needItem_1Btn.onClick.AddListener(() => { OnNeedItemClick(needItem_1.lId); });
            // Counts start at 0, for example "0 / 5", until CurTaskNeedCount reports real amounts.
            count_1.text = $"0 / {needSynthesis[0].count}";
            if(need.Count == 2)
            {
                icon_2.gameObject.SetActive(true);
                BaseSynthesis needItem_2 = Cache.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == need[1]);
                icon_2.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(needItem_2.szIcon);
                needItem_2Btn.onClick.AddListener(() => { OnNeedItemClick(needItem_2.lId); });
                count_2.text = $"0 / {needSynthesis[1].count}";
            }

            curMaxId.text = $"当前的任务Id{curTask.lBaseId}";


            // Default arguments show the card with no slide, so NewGuide runs once the one-second
            // tween ends.
            TaskAnim();
        }

        /// <summary>
        /// Runs every frame through the update system; only wish tasks have work to do.
        /// </summary>
        public void Update()
        {
            if (transform == null) return;

            //更新时间(只有许愿任务才有时间限制)
            if (type == SynthesisTaskType.许愿)
            {
                //当前任务合成数据
                SynthesisTask curTask = Cache.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == taskId);
                if (curTask != null)
                {
                    // The difference is divided by 1000 before MiaoToSFM: a gap of 90500 becomes
                    // 90.5 and is truncated to 90 seconds.
                    time.text = TimeFunc.MiaoToSFM((long)((curTask.LimitTime - TimeFunc.GetTimeStamp()) / 1000f));

                    // Once the limit has passed, the synthesis window is asked to request its
                    // tasks again.
                    if (curTask.LimitTime < TimeFunc.GetTimeStamp())
                    {
                        UIComponentSystem.Get(UIComponent.Instance, BundleType.UISynthesis).GetComponent<UISynthesisComponent>().InitTaskRequest();
                    }
                }
                else if (!time.text.Equals("已过时"))
                {
                    // Once the task has left the cache the text is set to the expired label, and
                    // the Equals check keeps it from being reassigned on every frame.
                    time.text = "已过时";
                }
            }
        }

        public void RemoveSelf()
        {
        }

        private void OnNeedItemClick(long itemId)
        {
            needItemDetailAction?.Invoke(itemId);
        }

        /// <summary>
        /// Both finishBtn and the card's own button are wired here, so clicking either one sends
        /// the card.
        /// </summary>
        public void OnFinishBtnClick()
        {
            taskItemAction?.Invoke(this);//这个只有在可以完成的时候才会出现，因此是在这里把自己传过去，之后原信息失效
            // Clearing the callback makes later clicks do nothing until the owner sets a new one.
            taskItemAction = null;
        }

        public void FinishClickAnim(Vector3 target)
        {
        }

        /// <summary>
        /// Switches the card between its ready state (isWill true) and its normal state.
        /// </summary>
        public void WillFinishSet(bool isWill = true)
        {
            //已经可以完成到准备情况下，完成按钮显示，完成按钮点击后处理
            finishBtnText.text = "查看";
            finishBtn.gameObject.SetActive(isWill);

            //当前任务合成数据
            SynthesisTask curTask = Cache.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == taskId);

            #region 图片设置
            if (isWill)
            {
                if(curTask.taskType == SynthesisTaskType.建筑)
                {
                    BaseBuildingSynthesisTask baseTask = Cache.Instance.baseData.ListBaseBuildingSynthesisTask.Find(t => t.lId == curTask.lBaseId);
                    // For building tasks, the player's silver is compared with needSilver as
                    // large-number strings. The label changes only when the comparison does not
                    // return needSilver's string and the user level reaches the building's unlock
                    // level.
                    if (LargeNumberHelper.CompareStringLarge(Cache.Instance.userInfoCache.userInfo.nSilverCurrency, baseTask.needSilver.ToString()) != baseTask.needSilver.ToString() &&
                        Cache.Instance.userInfoCache.userInfo.userLevel >= Cache.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == baseTask.buidlingId).unlockUserLevel)
                    {
                        finishBtnText.text = "完成";
                    }
                }
                else
                {
                    finishBtnText.text = "完成";
                }
                
                // Ready cards share one background whatever their type.
                taskBg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_051");
            }
            else
            {
                if (curTask.taskType == SynthesisTaskType.建筑)
                {
                    taskBg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_041");
                }
                else if (curTask.taskType == SynthesisTaskType.村民)
                {
                    taskBg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_040");
                }
                else if (curTask.taskType == SynthesisTaskType.许愿)
                {
                    taskBg.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.synthesisTask_Bg_tex).GetSprite("HC_tb_039");
                }
            }
            #endregion
        }

        /// <summary>
        /// Updates the "have / need" text for one need item; itemId is matched against the first
        /// need, and any other id goes to the second slot.
        /// </summary>
        public void CurTaskNeedCount(long itemId, int curCount)
        {
            //当前任务合成数据
            SynthesisTask curTask = Cache.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == taskId);
            List<SynthesisTaskNeed> needSynthesis = curTask.needList;

            if (needSynthesis[0].itemId == itemId)
            {
                // Example: curCount 3 with need 5 gives "3 / 5" with the second colour code; at 5
                // or more it uses the first colour code.
                count_1.text = ImageHelper.GetRequireStrOrNo($"{curCount} / {needSynthesis[0].count}", curCount >= needSynthesis[0].count, "367976", "d0726b");
            }
            else
            {
                // Logs and returns when a non-matching id arrives for a task with a single need.
                if(needSynthesis.Count < 2)
                {
                    Debug.Log("有问题的任务");
                    return;
                }
                count_2.text = ImageHelper.GetRequireStrOrNo($"{curCount} / {needSynthesis[1].count}", curCount >= needSynthesis[1].count, "367976", "d0726b");
            }
        }

        /// <summary>
        /// Any running tween is killed and position and scale are reset first, so repeated calls
        /// start from a known state.
        /// </summary>
        public void TaskAnim(bool isShow = true, bool isPlayAnim = false)
        {
            DG.Tweening.ShortcutExtensions.DOKill(taskParent);
            taskParent.localPosition = Vector3.zero;
            taskParent.localScale = Vector3.one;
            if (isShow)
            {
                taskParent.gameObject.SetActive(isShow);
                if(isPlayAnim)
                {
                    // Slides in from 800 units right to the origin over one second with a bounce,
                    // then calls NewGuide.
                    taskParent.localPosition = new Vector3(800f,0f,0f);
                    taskParent.DOLocalMove(Vector3.zero, 1f).SetEase(Ease.OutBounce).OnComplete(() =>
                    {
                        NewGuide();
                    });
                }
                else
                {
                    // Scale is already one after the reset, so this tween only delays NewGuide by
                    // one second.
                    taskParent.DOScale(Vector3.one, 1f).OnComplete(() =>
                    {
                        NewGuide();
                    });
                }
            }
            else
            {
                // Shrinks to zero over one second and deactivates the card only when the tween
                // completes.
                taskParent.DOScale(Vector3.zero, 1f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    taskParent.gameObject.SetActive(isShow);
                });
            }
        }

        public void NewGuide()
        {
        }

    }
}
