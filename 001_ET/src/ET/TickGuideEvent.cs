/*
 * Event handler for the tick guide event that looks up the user's current unfinished task and
 * branches on its task type. It asks the user-info cache for a task id and a completion flag, then
 * finds that id's reward config in the base data cache.
 */
using ClientProtocol;
using DG.Tweening;
using UnityEngine;

namespace ET
{
    public class TickGuideEvent : AEvent<ET.EventType.TickGuideEvent>
    {
        protected override async ETTask RunAsync(EventType.TickGuideEvent a)
        {
            //未完成任务
            int taskId;
            // The out taskId is checked against -1 below, which marks that there is no task to
            // look up.
            bool isgo = SingleInstance<Cache>.Instance.userInfoCache.IsOkTask(out taskId);
            if (taskId != -1)
            {
                // List.Find returns null when no config has a matching lId.
                BaseTaskRewardConfig taskrewardconfig = SingleInstance<Cache>.Instance.baseData.ListTaskRewardConfig.Find(t =>
                    t.lId == taskId
                );
                // The type switch runs only when the flag is false.
                if (isgo == false)
                {
                    switch (taskrewardconfig.eType)
                    {
                        // Wood and ore collection fall through to one shared branch.
                        case TaskType.收集木材:
                        case TaskType.收集矿石:
                            break;
                        case TaskType.建造篝火:
                            break;
                        case TaskType.建造武器坊:
                            break;
                        case TaskType.狩猎:
                            break;
                        case TaskType.加工食物:
                            break;
                        case TaskType.制造武器:
                            break;
                        case TaskType.招募村民:
                            break;
                        case TaskType.交付委托:
                            break;
                        case TaskType.建造商店:
                            break;
                        case TaskType.升级科技:
                            break;
                        default:
                            break;
                    }
                }
            }

            // Awaits an already completed task, so the handler finishes synchronously.
            await ETTask.CompletedTask;
        }
    }
}
