// Stand-in game server: the buildings' commands: unlocking a building from its plot, upgrading
// profit, production and selling (and the facilities 8 and 15), researching goods, the statue's
// wish tasks and the management office's sales slots.
// Rules beyond the config rows: every upgrade adds 1 to the total building rating and, for a shop,
// BuildingExp to its experience (a level is passed at the upgrade row's experience); a level of
// the inn (8) adds 10% offline earnings, a level of the pond (15) 10 visitors a minute.
using System;
using System.Collections.Generic;
using ClientProtocol;
using ET;
using Protocol;

namespace GameServer
{
    public partial class Server
    {
        const int BuildingExp = 10;

        partial void RegisterBuildings()
        {
            On(GameCmd.Cmd_UnlockOperationBuilding, UnlockBuilding);
            On(GameCmd.Cmd_OperationBuildingUpGrade, UpgradeBuilding);
            On(GameCmd.Cmd_UnlockSellItem, UnlockSellItem);
            On(GameCmd.Cmd_UpdateStatueWishTaskInfo, UpdateWishes);
            On(GameCmd.Cmd_WishTaskReceive, ReceiveWish);
            On(GameCmd.Cmd_WishTaskFinish, FinishWish);
            On(GameCmd.Cmd_BuildingManageAddSaleCount, AddSaleCount);
        }

        UserBuilderUnlock OwnBuilding(UserInfo u, long id)
        {
            return u.userBuilderUnlocks.Find(t => t.lId == id) ?? throw new Refuse("建筑未解锁");
        }

        /// <summary>
        /// The building at its first levels with its level-1 goods researched; the guard tower (22)
        /// comes with the config's first attacks (Constant.GuardInitAttackTimes).
        /// </summary>
        void AddBuilding(UserInfo u, long id)
        {
            u.userBuilderUnlocks.Add(FirstLevels(new UserBuilderUnlock { lId = id }));
            BaseOperationSellGoods goods = Data.SellGoods.Find(t => t.buildinId == id);
            goods?.sellGoods.FindAll(t => t.nLevel == 1).ForEach(t => u.userUnlockBuildingSellGoods.Add(t.lId));
            if (id == 22)
            {
                u.guardAttackTimes += Data.Constant.GuardInitAttackTimes;
            }
        }

        object UnlockBuilding(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            long id = m.Get<long>();
            BaseBuilderUnlock b = Data.Buildings.Find(t => t.lId == id) ?? throw new Refuse("建筑信息错误");
            if (u.userBuilderUnlocks.Exists(t => t.lId == id))
            {
                throw new Refuse("建筑已解锁");
            }
            if (u.userLevel < b.unlockUserLevel)
            {
                throw new Refuse("村庄等级不足");
            }
            if (u.buildingRating < b.unlockLastBuildingLevel)
            {
                throw new Refuse("建筑评分不足");
            }
            PaySilver(u, b.needSilver);
            // The rice field comes with its shelf (3), the beehive with the brewery (7).
            foreach (long unlock in id == 2 ? new long[] { 2, 3 } : id == 6 ? new long[] { 6, 7 } : new[] { id })
            {
                AddBuilding(u, unlock);
            }
            b.rewards.ForEach(r => AddShelves(u, r.rewardId, r.rewardNumber));
            if (b.isHaveSynthesis || id == 1)
            {
                TaskType type = id == 1 ? TaskType.建造篝火 : TaskType.建造商店;
                TaskRecord record = c.Player.TaskRecord.listTaskRecord.Find(t => t.eType == type);
                if (record == null)
                {
                    c.Player.TaskRecord.listTaskRecord.Add(record = new TaskRecord { eType = type });
                }
                record.nCount++;
                c.Push(GameCmd.Cmd_TaskInfo, c.Player.TaskRecord);
            }
            c.Push(GameCmd.Cmd_MinSilverInfo, u.eachMinSilver = MinSilver(c.Player));
            return new OperationBuildingUnlockResult { needSilver = b.needSilver, userBuildingUnlockList = u.userBuilderUnlocks, userUnlockBuildingSellGoods = u.userUnlockBuildingSellGoods, curShelvesList = u.listShelvesItem };
        }

        object UpgradeBuilding(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            OperationBuildingUpGradeRequest request = m.Get<OperationBuildingUpGradeRequest>();
            UserBuilderUnlock ub = OwnBuilding(u, request.lid);
            BaseBuilderUnlock b = Data.Buildings.Find(t => t.lId == ub.lId);
            BaseOperationUpgradeDate row;
            long need;
            if (!b.isHaveSynthesis)
            {
                // The inn and the pond have one upgrade, priced by their profit level's row.
                row = Data.Upgrades.Find(t => t.nLevel == ub.profitLevel);
                need = ub.lId != 8 && ub.lId != 15 || row == null || ub.curBuildingLevel >= b.maxLevel ? 0 : row.attractVisitorsUpgradeNeed;
            }
            else
            {
                int level = request.upGradeKind == OperationBuildingUpGradeKind.利润 ? ub.profitLevel : request.upGradeKind == OperationBuildingUpGradeKind.生产 ? ub.productivityLevel : ub.salespersonLevel;
                row = Data.Upgrades.Find(t => t.nLevel == level);
                need = row == null ? 0
                    : request.upGradeKind == OperationBuildingUpGradeKind.利润 ? (level < Data.SellDates.Find(t => t.buildingId == ub.lId).buidlingSellDates.Find(t => t.goodsLevel == ub.sellLevel).profitMaxLevel ? row.profitUpgradeNeed : 0)
                    : request.upGradeKind == OperationBuildingUpGradeKind.生产 ? (row.fabricateNeedTime > 0 ? row.produceSpeedUpgradeNeed : 0)
                    : row.sellNeedTime > 0 ? row.sellSpeedUpgradeNeed : 0;
            }
            if (need == 0)
            {
                throw new Refuse("已达最大等级");
            }
            string cost = LargeNumberHelper.StringPositiveMultiplication(need.ToString(), b.needMoreTimes.ToString());
            PaySilver(u, cost);
            u.buildingRating++;
            if (!b.isHaveSynthesis)
            {
                ub.profitLevel++;
                ub.curBuildingLevel++;
                if (ub.lId == 15)
                {
                    u.attractVisitorsLevel++;
                    u.attractVisitorsBaseNum += 10;
                }
                else
                {
                    u.offlineEarningsLevel += 10;
                }
            }
            else
            {
                switch (request.upGradeKind)
                {
                    case OperationBuildingUpGradeKind.利润:
                        ub.profitLevel++;
                        break;
                    case OperationBuildingUpGradeKind.生产:
                        int p = ++ub.productivityLevel;
                        ub.fabricateTime = Data.Upgrades.Find(t => t.nLevel == p)?.fabricateNeedTime ?? ub.fabricateTime;
                        break;
                    default:
                        int s = ++ub.salespersonLevel;
                        ub.sellTime = Data.Upgrades.Find(t => t.nLevel == s)?.sellNeedTime ?? ub.sellTime;
                        break;
                }
                ub.curExperiece += BuildingExp;
                BaseOperationUpgradeDate levelRow;
                while (ub.curBuildingLevel < b.maxLevel && (levelRow = Data.Upgrades.Find(t => t.nLevel == ub.curBuildingLevel)) != null && ub.curExperiece >= levelRow.experience)
                {
                    ub.curExperiece -= levelRow.experience;
                    ub.curBuildingLevel++;
                }
            }
            c.Push(GameCmd.Cmd_MinSilverInfo, u.eachMinSilver = MinSilver(c.Player));
            return new OperationBuildingUpGradeResult
            {
                lid = ub.lId, curBuildingLevel = ub.curBuildingLevel, curExperiece = ub.curExperiece, sellLevel = ub.sellLevel, profitLevel = ub.profitLevel,
                productivityLevel = ub.productivityLevel, salespersonLevel = ub.salespersonLevel, fabricateTime = ub.fabricateTime, sellTime = ub.sellTime,
                spendSilver = cost, buildingRating = u.buildingRating, attractVisitorsBaseNum = u.attractVisitorsBaseNum, offlineEarningsLevel = u.offlineEarningsLevel,
            };
        }

        object UnlockSellItem(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            OperationBuildingSellItemUnlockRequest request = m.Get<OperationBuildingSellItemUnlockRequest>();
            UserBuilderUnlock ub = OwnBuilding(u, request.buildingId);
            BaseOperationEachBuildingSellGoods goods = Data.SellGoods.Find(t => t.buildinId == ub.lId)?.sellGoods.Find(t => t.lId == request.sellItemId) ?? throw new Refuse("物品数据错误");
            if (u.userUnlockBuildingSellGoods.Contains(goods.lId))
            {
                throw new Refuse("已研发");
            }
            // Goods are researched in their level order.
            if (goods.nLevel != ub.lockLevel + 1)
            {
                throw new Refuse("请先研发上一个商品");
            }
            if (u.stars < goods.needStars)
            {
                throw new Refuse("星星不足");
            }
            u.stars -= goods.needStars;
            u.userUnlockBuildingSellGoods.Add(goods.lId);
            u.userExperience += goods.rewardExperience;
            ub.lockLevel++;
            return new OperationBuildingSellItemUnlockResult { unlockSellItem = u.userUnlockBuildingSellGoods, curBuildingLockLevel = ub.lockLevel, userStars = u.stars, userExperience = u.userExperience };
        }

        /// <summary>
        /// The statue's offer: up to 3 wish rows. A refresh (true) keeps only the wish being done
        /// and restarts the day's refresh time; both fill the offer with rows the player holds no
        /// wish task of.
        /// </summary>
        object UpdateWishes(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            OwnBuilding(u, 16);
            UserStatueWishTask w = u.userStatueWishTask;
            if (m.Get<bool>())
            {
                w.taskBaseId.RemoveAll(id => !u.listSynthesisTasks.Exists(t => t.lBaseId == id && t.taskType == SynthesisTaskType.许愿));
                w.updateTime = TimeFunc.GetTimeStamp();
            }
            List<BaseWishSynthesisTask> free = Data.WishTasks.FindAll(r => !w.taskBaseId.Contains(r.lId) && !u.listSynthesisTasks.Exists(t => t.lBaseId == r.lId && t.taskType >= SynthesisTaskType.许愿));
            while (w.taskBaseId.Count < 3 && free.Count > 0)
            {
                BaseWishSynthesisTask r = free[Random.Shared.Next(free.Count)];
                free.Remove(r);
                w.taskBaseId.Add(r.lId);
            }
            return w;
        }

        /// <summary>
        /// Takes an offered wish as a timed 许愿 order for the merge board: one item of the wished
        /// kind within its level range.
        /// </summary>
        object ReceiveWish(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            long baseId = m.Get<long>();
            if (!u.userStatueWishTask.taskBaseId.Contains(baseId))
            {
                throw new Refuse("许愿任务不存在");
            }
            if (u.listSynthesisTasks.Exists(t => t.taskType == SynthesisTaskType.许愿))
            {
                throw new Refuse("存在未完成或未领取奖励的许愿任务");
            }
            BaseWishSynthesisTask r = Data.WishTasks.Find(t => t.lId == baseId);
            List<BaseSynthesis> items = Data.Synthesis.FindAll(t => t.synthesisKind == r.needKind && t.nLevel >= r.minLevel && t.nLevel <= r.maxLevel);
            long taskId = 0;
            u.listSynthesisTasks.ForEach(t => taskId = Math.Max(taskId, t.taskId));
            SynthesisTask task = new SynthesisTask
            {
                taskId = taskId + 1, lBaseId = baseId, taskType = SynthesisTaskType.许愿, rewards = r.rewards,
                needList = new List<SynthesisTaskNeed> { new SynthesisTaskNeed { itemId = items[Random.Shared.Next(items.Count)].lId, count = 1 } },
                LimitTime = TimeFunc.GetTimeStamp() + r.time,
            };
            u.listSynthesisTasks.Add(task);
            return task;
        }

        /// <summary>
        /// Claims a fulfilled wish: its boxes go to the shelves and its diamonds to the player; the
        /// task stays as 完成的许愿 and leaves the statue's offer.
        /// </summary>
        object FinishWish(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            long taskId = m.Get<long>();
            SynthesisTask task = u.listSynthesisTasks.Find(t => t.taskId == taskId && t.taskType == SynthesisTaskType.许愿) ?? throw new Refuse("任务不存在或已完成");
            BaseWishSynthesisTask r = Data.WishTasks.Find(t => t.lId == task.lBaseId);
            if (task.finishCount < r.taskCount)
            {
                throw new Refuse("未完成");
            }
            task.taskType = SynthesisTaskType.完成的许愿;
            u.userStatueWishTask.taskBaseId.Remove(task.lBaseId);
            r.rewards.ForEach(t => AddShelves(u, t.rewardId, t.rewardNumber));
            r.currencyReward.FindAll(t => t.type == ConsumptionType.钻石).ForEach(t => u.nSeashellCurrency += t.nCount);
            return new WishTaskFinishResult { synthesisTasks = u.listSynthesisTasks, statueWishTaskId = u.userStatueWishTask.taskBaseId, curShelves = u.listShelvesItem, userSeashell = u.nSeashellCurrency };
        }

        /// <summary>
        /// One more sales slot for a shop, paid in diamonds (the guided first one, before guide
        /// step 1011, is free).
        /// </summary>
        object AddSaleCount(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            UserBuilderUnlock ub = OwnBuilding(u, m.Get<long>());
            BaseBuilderUnlock b = Data.Buildings.Find(t => t.lId == ub.lId);
            if (!b.isHaveSynthesis || ub.curSaleCount > b.addSaleCountNeed.Count)
            {
                throw new Refuse("已达最大购买次数");
            }
            int cost = u.guideStep <= 1010 ? 0 : b.addSaleCountNeed[ub.curSaleCount - 1];
            Pay(u, cost);
            ub.curSaleCount++;
            c.Push(GameCmd.Cmd_MinSilverInfo, u.eachMinSilver = MinSilver(c.Player));
            return new OperationBuildingManageAddSaleCountResult { curBuildingSaleCount = ub.curSaleCount, curUserSeashell = u.nSeashellCurrency };
        }
    }
}
