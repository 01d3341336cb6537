// Stand-in game server: stamina, daily tasks and sign-in, ads watched, main tasks, offline
// earnings, the tutorial step and the GM commands.
using System;
using System.Collections.Generic;
using ClientProtocol;
using ET;
using Protocol;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// The client's stamina rules: one point per 120 s while below 100.
        /// </summary>
        public const int MaxStamina = 100;
        public const long StaminaTime = 120000;

        partial void RegisterProgression()
        {
            On(GameCmd.Cmd_CheckStamina, (c, m) => CheckStamina(c.Player.User));
            On(GameCmd.Cmd_ActiveTasksFinish, ActiveTasksFinish);
            On(GameCmd.Cmd_WatchAdVideo, (c, m) =>
            {
                c.Player.User.activeTaskWatchVideo.watchTimes++;
                return c.Player.User.activeTaskWatchVideo;
            });
            On(GameCmd.Cmd_MainTaskFinish, MainTaskFinish);
            On(GameCmd.Cmd_OfflineEarnings, OfflineEarnings);
            On(GameCmd.Cmd_SaveGuideStepRequest, (c, m) =>
            {
                c.Player.User.guideStep = m.Get<int>();
                return null;
            });
            On(GameCmd.Cmd_AdminSet, AdminSet);
        }

        /// <summary>
        /// Takes stamina; the regeneration clock starts when it drops below the maximum.
        /// </summary>
        public void SpendStamina(UserInfo u, int count)
        {
            if (u.Stamina >= MaxStamina)
            {
                u.starRestoreStaminaTime = TimeFunc.GetTimeStamp();
            }
            u.Stamina -= count;
        }

        CheckStaminaResult CheckStamina(UserInfo u)
        {
            long now = TimeFunc.GetTimeStamp();
            long points = (now - u.starRestoreStaminaTime) / StaminaTime;
            if (u.Stamina + points >= MaxStamina)
            {
                u.Stamina = Math.Max(u.Stamina, MaxStamina);
                u.starRestoreStaminaTime = now;
            }
            else
            {
                u.Stamina += (int)points;
                u.starRestoreStaminaTime += points * StaminaTime;
            }
            return new CheckStaminaResult { starRestoreStaminaTime = u.starRestoreStaminaTime, curStamina = u.Stamina };
        }

        /// <summary>
        /// The active task of the same type that follows the task (by sort), or null.
        /// </summary>
        BaseActiveTasks NextActiveTask(BaseActiveTasks task)
        {
            return Data.ActiveTasks.Find(t => t.taskType == task.taskType && t.sort == task.sort + 1);
        }

        long FirstActiveTask(BaseActiveTasks.TaskType type)
        {
            return Data.ActiveTasks.Find(t => t.taskType == type && t.sort == 1).lId;
        }

        /// <summary>
        /// Claims a daily task, a sign-in day or an ad-view milestone (ActiveTasksUpDateInfoResult).
        /// </summary>
        object ActiveTasksFinish(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            long taskId = m.Get<long>();
            BaseActiveTasks task = Data.ActiveTasks.Find(t => t.lId == taskId);
            if (task == null)
            {
                throw new Refuse("任务不存在");
            }
            bool signIn = task.taskType == BaseActiveTasks.TaskType.每日签到;
            UserActiveTasksReceiveCurrency currency = u.activeTaskReceiveCurrency.Find(t => t.taskType == task.taskType);
            List<long> received;
            long curTaskId = taskId;
            long done = task.finishCriteria;
            switch (task.taskType)
            {
                case BaseActiveTasks.TaskType.每日签到:
                    received = u.activeTasksSingnIn.receiveTasks;
                    curTaskId = u.activeTasksSingnIn.curTaskId;
                    break;
                case BaseActiveTasks.TaskType.累计在线:
                    received = u.activeTasksOnlineTime.receiveTasks;
                    curTaskId = u.activeTasksOnlineTime.curTaskId;
                    done = u.activeTasksOnlineTime.onlineTime + (TimeFunc.GetTimeStamp() - u.activeTasksOnlineTime.startTime) / 1000;
                    break;
                case BaseActiveTasks.TaskType.累计观看视频:
                    received = u.activeTaskWatchVideo.receiveTasks;
                    done = u.activeTaskWatchVideo.watchTimes;
                    break;
                default:
                    received = currency.receiveTasks;
                    curTaskId = currency.curTaskId;
                    break;
            }
            if (received.Contains(taskId))
            {
                throw new Refuse(signIn ? "这一天已经签到过了" : "奖励已经领取过了");
            }
            if (taskId != curTaskId || done < task.finishCriteria)
            {
                throw new Refuse(signIn ? "还没到这一天的签到时间" : "任务未完成");
            }
            received.Add(taskId);
            BaseActiveTasks next = NextActiveTask(task);
            long nextId = next == null ? taskId : next.lId;
            if (signIn)
            {
                u.activeTasksSingnIn.lastSignInTime = TimeFunc.GetTimeStamp();
                u.activeTasksSingnIn.signInTimes++;
            }
            else if (task.taskType == BaseActiveTasks.TaskType.累计在线)
            {
                u.activeTasksOnlineTime.curTaskId = nextId;
            }
            else if (currency != null)
            {
                currency.finishTimes++;
                currency.curTaskId = nextId;
            }
            string addSilver = "0";
            foreach (BaseSynthesisTaskReward r in task.propReward)
            {
                AddShelves(u, r.rewardId, r.rewardNumber);
            }
            foreach (CurrencyTypeAndCount r in task.currencyReward)
            {
                switch (r.type)
                {
                    case ConsumptionType.钻石:
                        u.nSeashellCurrency += r.nCount;
                        break;
                    case ConsumptionType.体力:
                        u.Stamina += r.nCount;
                        break;
                    case ConsumptionType.银币:
                        addSilver = LargeNumberHelper.StringIntAdd(addSilver, r.silverCount);
                        break;
                }
            }
            u.nSilverCurrency = LargeNumberHelper.StringIntAdd(u.nSilverCurrency, addSilver);
            return new ActiveTasksUpDateInfoResult
            {
                userSingnIn = u.activeTasksSingnIn,
                userOnlineTime = u.activeTasksOnlineTime,
                userReceiveCurrency = u.activeTaskReceiveCurrency,
                userWatchVideo = u.activeTaskWatchVideo,
                userListShelvesItem = u.listShelvesItem,
                userStamina = u.Stamina,
                userSeashell = u.nSeashellCurrency,
                addSilver = addSilver,
                isFinish = true,
            };
        }

        /// <summary>
        /// Claims a main task once its building has reached the need, as the task list counts it.
        /// </summary>
        object MainTaskFinish(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            long taskId = m.Get<long>();
            UserMainTasks tasks = u.mainTask;
            BaseMainTasks task = Data.MainTasks.Find(t => t.lId == taskId);
            if (task == null || !tasks.curMainTasksId.Contains(taskId))
            {
                throw new Refuse(tasks.finishTasksId.Contains(taskId) ? "奖励已经领取过了" : "任务不存在");
            }
            UserBuilderUnlock b = u.userBuilderUnlocks.Find(t => t.lId == task.buildingId);
            long value = 0;
            if (b != null)
            {
                switch (task.taskType)
                {
                    case BaseMainTasks.TaskType.建筑解锁:
                        value = 1;
                        break;
                    case BaseMainTasks.TaskType.建筑升级:
                        value = b.curBuildingLevel;
                        break;
                    case BaseMainTasks.TaskType.收益升级:
                        value = b.profitLevel;
                        break;
                    case BaseMainTasks.TaskType.生产升级:
                        value = b.productivityLevel;
                        break;
                    case BaseMainTasks.TaskType.出售升级:
                        value = b.salespersonLevel;
                        break;
                    case BaseMainTasks.TaskType.物品研发:
                        value = b.lockLevel;
                        break;
                    case BaseMainTasks.TaskType.出售位升级:
                        value = b.curSaleCount;
                        break;
                    case BaseMainTasks.TaskType.完成许愿任务:
                        value = u.listSynthesisTasks.FindAll(t => t.taskType == SynthesisTaskType.完成的许愿).Count;
                        break;
                }
            }
            if (value < (task.taskType == BaseMainTasks.TaskType.建筑解锁 ? 1 : task.finishNeed))
            {
                throw new Refuse("任务未完成");
            }
            tasks.curMainTasksId.Remove(taskId);
            tasks.finishTasksId.Add(taskId);
            if (Data.MainTasks.Exists(t => t.lId == tasks.nextMainTasksId))
            {
                tasks.curMainTasksId.Add(tasks.nextMainTasksId);
                int i = Data.MainTasks.FindIndex(t => t.lId == tasks.nextMainTasksId) + 1;
                tasks.nextMainTasksId = i < Data.MainTasks.Count ? Data.MainTasks[i].lId : 0;
            }
            u.nSilverCurrency = LargeNumberHelper.StringIntAdd(u.nSilverCurrency, task.sliverReward);
            return new MainTasksFinishResult { addSilver = task.sliverReward, userMainTasks = tasks };
        }

        /// <summary>
        /// On entering: the silver earned while away (the time capped at 7200 s plus the level's
        /// bonus, raised by offlineEarningsLevel percent), the online time so far today, and on a
        /// new day the daily tasks anew and the next sign-in day.
        /// </summary>
        public void OnEnter(Player p)
        {
            UserInfo u = p.User;
            long now = TimeFunc.GetTimeStamp();
            BaseUserUpGrade level = Data.UserLevels.Find(t => t.level == u.userLevel);
            long away = Math.Min((now - u.lLaseLineTmmeStamp) / 1000, 7200 + (level == null ? 0 : level.OfflineEarningsTimeAdd));
            string silver = LargeNumberHelper.StringPositiveMultiplication(LargeNumberHelper.StringPositiveMultiplication(u.eachMinSilver, (away / 60).ToString()), (100 + u.offlineEarningsLevel).ToString());
            if (silver.Length > 2)
            {
                u.OfflineEarnings = LargeNumberHelper.StringIntAdd(u.OfflineEarnings, silver.Substring(0, silver.Length - 2));
            }

            UserActiveTasksOnlineTime online = u.activeTasksOnlineTime;
            if (TimeFunc.CheckTimeDay(online.startTime))
            {
                online.onlineTime += Math.Max(0, u.lLaseLineTmmeStamp - online.startTime) / 1000;
            }
            else
            {
                online.onlineTime = 0;
                online.receiveTasks.Clear();
                online.curTaskId = FirstActiveTask(BaseActiveTasks.TaskType.累计在线);
                foreach (UserActiveTasksReceiveCurrency t in u.activeTaskReceiveCurrency)
                {
                    t.receiveTasks.Clear();
                    t.curTaskId = FirstActiveTask(t.taskType);
                    t.finishTimes = 0;
                    t.startTime = now;
                }
                u.activeTaskWatchVideo = new UserActiveTasksWatchVideo { startTime = now, receiveTasks = new List<long>() };
            }
            online.startTime = now;

            UserActiveTasksSingnIn signIn = u.activeTasksSingnIn;
            if (signIn.receiveTasks.Contains(signIn.curTaskId) && !TimeFunc.CheckTimeDay(signIn.lastSignInTime))
            {
                BaseActiveTasks next = NextActiveTask(Data.ActiveTasks.Find(t => t.lId == signIn.curTaskId));
                if (next == null)
                {
                    signIn.receiveTasks.Clear();
                }
                signIn.curTaskId = next == null ? FirstActiveTask(BaseActiveTasks.TaskType.每日签到) : next.lId;
            }
        }

        /// <summary>
        /// Pays the offline earnings (twice when doubled after an ad): the amount paid.
        /// </summary>
        object OfflineEarnings(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            if (u.OfflineEarnings == "0")
            {
                throw new Refuse("没有可领取的离线收益");
            }
            string silver = m.Get<bool>() ? LargeNumberHelper.StringPositiveMultiplication(u.OfflineEarnings, "2") : u.OfflineEarnings;
            u.nSilverCurrency = LargeNumberHelper.StringIntAdd(u.nSilverCurrency, silver);
            u.OfflineEarnings = "0";
            return silver;
        }

        /// <summary>
        /// A building at its first levels, with its config's times.
        /// </summary>
        UserBuilderUnlock FirstLevels(UserBuilderUnlock b)
        {
            BaseBuilderUnlock config = Data.Buildings.Find(t => t.lId == b.lId);
            b.curBuildingLevel = b.sellLevel = b.lockLevel = b.profitLevel = b.productivityLevel = b.salespersonLevel = b.curSaleCount = 1;
            b.fabricateTime = config.fabricateTime;
            b.sellTime = config.sellTime;
            return b;
        }

        /// <summary>
        /// The GM panel: the AdminPrefixCommand codes, or a merge item id put on the shelf.
        /// </summary>
        object AdminSet(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            int code = m.Get<int>();
            switch ((AdminPrefixCommand)code)
            {
                case AdminPrefixCommand.解锁所有建筑:
                    foreach (BaseBuilderUnlock b in Data.Buildings)
                    {
                        if (!u.userBuilderUnlocks.Exists(t => t.lId == b.lId))
                        {
                            AddBuilding(u, b.lId);
                        }
                    }
                    u.eachMinSilver = MinSilver(c.Player);
                    c.Push(GameCmd.Cmd_MinSilverInfo, u.eachMinSilver);
                    break;
                case AdminPrefixCommand.将所有建筑指向lId1:
                    u.userBuilderUnlocks.ForEach(b => FirstLevels(b));
                    u.attractVisitorsLevel = 1;
                    u.attractVisitorsBaseNum = 10;
                    u.buildingRating = 0;
                    u.eachMinSilver = MinSilver(c.Player);
                    c.Push(GameCmd.Cmd_MinSilverInfo, u.eachMinSilver);
                    break;
                case AdminPrefixCommand.将金币归零:
                    u.nSilverCurrency = "0";
                    break;
                case AdminPrefixCommand.接收钻石:
                    u.nSeashellCurrency += 1000;
                    break;
                case AdminPrefixCommand.接收3亿银币:
                    u.nSilverCurrency = LargeNumberHelper.StringIntAdd(u.nSilverCurrency, "999999999999");
                    break;
                case AdminPrefixCommand.所有材料加1:
                    u.Stamina += MaxStamina;
                    break;
                case AdminPrefixCommand.解锁所有地图:
                    u.stars += 100;
                    break;
                default:
                    if (!Data.Synthesis.Exists(t => t.lId == code))
                    {
                        throw new Refuse("无效id");
                    }
                    AddShelves(u, code, 1);
                    break;
            }
            return u;
        }
    }
}
