// Stand-in game server: the merge board. It keeps each player's board (63 cells, 9 rows of 7),
// stars, orders, shelves, backpack, store and collection in the UserInfo, checks every move the
// client reports against it and answers from the merge item (BaseSynthesis), order, and store rows.
using System;
using System.Collections.Generic;
using System.Linq;
using ClientProtocol;
using ET;
using Protocol;
using Kind = ClientProtocol.BaseSynthesis.SynthesisKind;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>
        /// Items sold since the last merge: the client sends a sale on its next action and keeps the
        /// sold item on its board until the sale's reply comes, so the merge it sends meanwhile still holds it.
        /// </summary>
        public List<UserSynthesis> Sold = new List<UserSynthesis>();
    }

    public partial class Server
    {
        const int Cells = 63;
        static readonly Random dice = new Random();

        partial void RegisterBoard()
        {
            On(GameCmd.Cmd_UnlockSynthesisListRequest, (c, m) => c.Player.User.unlockSynthesisList);
            On(GameCmd.Cmd_Synthesis, Merge);
            On(GameCmd.Cmd_SynthesisProduces, Produce);
            On(GameCmd.Cmd_SynthesisHasten, Hasten);
            On(GameCmd.Cmd_UseProps, UseProps);
            On(GameCmd.Cmd_SynthesisTaskRequest, (c, m) => c.Player.User.listSynthesisTasks);
            On(GameCmd.Cmd_SynthesisTaskResult, FinishTask);
            On(GameCmd.Cmd_SellSynthesis, Sell);
            On(GameCmd.Cmd_ShelvesOfthesis, (c, m) => c.Player.User.listShelvesItem);
            On(GameCmd.Cmd_AddSynthesisItem, AddItem);
            On(GameCmd.Cmd_IntoSynthesisBackPack, IntoBackpack);
            On(GameCmd.Cmd_SynthesisBackPackUnlockLattice, UnlockBackpackSlot);
            On(GameCmd.Cmd_SetSynthesisStore, Store);
            On(GameCmd.Cmd_RefreshSynthesisStore, RefreshStore);
            On(GameCmd.Cmd_SynthesisStoreBuy, Buy);
            On(GameCmd.Cmd_GetSynthesisUnlockReward, CollectionReward);
        }

        static UserSynthesis At(List<UserSynthesis> board, int lattice)
        {
            return board.Find(t => t.lattice == lattice);
        }

        static long Id(List<UserSynthesis> board, int lattice)
        {
            return At(board, lattice)?.lId ?? 0;
        }

        static bool Fixed(UserSynthesis item)
        {
            return item.isLock || item.isUnkonw;
        }

        BaseSynthesis Item(long id)
        {
            return Data.Synthesis.Find(t => t.lId == id) ?? throw new Refuse("无此物品");
        }

        /// <summary>
        /// A new board item; containers and chests start with all their clicks.
        /// </summary>
        UserSynthesis New(long id, int lattice)
        {
            BaseSynthesis b = Item(id);
            return new UserSynthesis { lId = id, lattice = lattice, curClickTimes = b.synthesisType == BaseSynthesis.SynthesisType.容器 ? b.maxValue : 0 };
        }

        /// <summary>
        /// One of the item's produces, chosen by their proportions.
        /// </summary>
        static long Pick(BaseSynthesis b)
        {
            int roll = dice.Next(b.produces.Sum(t => t.proportion));
            foreach (SynthesisProduces t in b.produces)
            {
                if ((roll -= t.proportion) < 0)
                {
                    return t.lId;
                }
            }
            throw new Refuse("该物品无法生产");
        }

        /// <summary>
        /// The empty cell nearest to lattice, or -1 on a full board.
        /// </summary>
        static int NearEmpty(List<UserSynthesis> board, int lattice)
        {
            return Enumerable.Range(0, Cells).Where(i => At(board, i) == null)
                .OrderBy(i => Math.Max(Math.Abs(i / 7 - lattice / 7), Math.Abs(i % 7 - lattice % 7))).DefaultIfEmpty(-1).First();
        }

        static void NeedEmpty(List<UserSynthesis> board, int lattice)
        {
            if (lattice < 0 || lattice >= Cells || At(board, lattice) != null)
            {
                throw new Refuse("格子已被占用");
            }
        }

        static void Pay(UserInfo u, int diamonds)
        {
            if (u.nSeashellCurrency < diamonds)
            {
                throw new Refuse("钻石不足");
            }
            u.nSeashellCurrency -= diamonds;
        }

        /// <summary>
        /// Takes the silver (a decimal string), refusing when there is less than cost.
        /// </summary>
        static void PaySilver(UserInfo u, string cost)
        {
            if (LargeNumberHelper.CompareStringLarge(u.nSilverCurrency, cost) == cost)
            {
                throw new Refuse("银币不足");
            }
            u.nSilverCurrency = LargeNumberHelper.StringIntSub(u.nSilverCurrency, cost);
        }

        /// <summary>
        /// Every item seen on the board is discovered for the collection.
        /// </summary>
        static void Discover(UserInfo u)
        {
            foreach (UserSynthesis t in u.listUserSyntheses)
            {
                if (!t.isUnkonw && !u.unlockSynthesisList.Contains(t.lId))
                {
                    u.unlockSynthesisList.Add(t.lId);
                }
            }
        }

        static void AddShelves(UserInfo u, long id, int count)
        {
            for (int i = 0; i < count; i++)
            {
                u.listShelvesItem.Add(new ShelvesItem { itemId = u.listShelvesItem.Select(t => t.itemId).DefaultIfEmpty(0).Max() + 1, lId = id });
            }
        }

        /// <summary>
        /// A container's clicks: one comes back every countdown/maxValue seconds after recoverTime,
        /// up to maxValue (the client counts them the same way).
        /// </summary>
        static void Recover(UserSynthesis item, BaseSynthesis b, long now)
        {
            long step = (long)(1000f * b.countdown / b.maxValue);
            long gained = (now - item.recoverTime) / step;
            if (item.curClickTimes + gained >= b.maxValue)
            {
                item.curClickTimes = b.maxValue;
                item.recoverTime = now;
            }
            else
            {
                item.curClickTimes += (int)gained;
                item.recoverTime += gained * step;
            }
        }

        /// <summary>
        /// The client merges, moves or swaps on its own board and sends the whole board: exactly two
        /// cells may differ, and the server applies the same rule to its board. As on the client, any
        /// item but a locked one may be dragged, a fogged one too.
        /// </summary>
        object Merge(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            List<UserSynthesis> board = u.listUserSyntheses, sent = m.Get<List<UserSynthesis>>();
            sent.RemoveAll(t => At(board, t.lattice) == null && c.Player.Sold.Exists(s => s.lattice == t.lattice && s.lId == t.lId));
            c.Player.Sold.Clear();
            List<int> changed = Enumerable.Range(0, Cells).Where(i => Id(board, i) != Id(sent, i)).ToList();
            if (changed.Count != 2)
            {
                throw new Refuse("棋盘数据有误");
            }
            UserSynthesis a = At(board, changed[0]), b = At(board, changed[1]);
            if (a == null || b == null)
            {
                UserSynthesis item = a ?? b;
                int to = a == null ? changed[0] : changed[1];
                if (item == null || item.isLock || Id(sent, to) != item.lId || Id(sent, item.lattice) != 0)
                {
                    throw new Refuse("无法移动该物品");
                }
                item.lattice = to;
            }
            else if (a.lId != b.lId)
            {
                if (Id(sent, a.lattice) != b.lId || Id(sent, b.lattice) != a.lId)
                {
                    throw new Refuse("物品不同,无法合成");
                }
                if (a.isLock || b.isLock)
                {
                    throw new Refuse("无法移动该物品");
                }
                (a.lattice, b.lattice) = (b.lattice, a.lattice);
            }
            else
            {
                BaseSynthesis from = Item(a.lId);
                if (from.nLevel >= from.nMaxLevel || from.synthesizedToId == 0)
                {
                    throw new Refuse("已达最高等级，无法继续合成");
                }
                BaseSynthesis to = Item(from.synthesizedToId);
                UserSynthesis target = Id(sent, b.lattice) == to.lId ? b : a, source = target == a ? b : a;
                // A merge into level 5 or more (not coins) drops a coin where the dragged item was.
                long coin = to.nLevel >= 5 && to.synthesisKind != Kind.金币 ? Data.Synthesis.Find(t => t.synthesisKind == Kind.金币).lId : 0;
                if (Id(sent, target.lattice) != to.lId || Id(sent, source.lattice) != coin || source.isLock || target.isUnkonw)
                {
                    throw new Refuse("无法合成");
                }
                board.Remove(a);
                board.Remove(b);
                UserSynthesis made = New(to.lId, target.lattice);
                made.isLock = to.synthesisKind == Kind.百宝袋 || to.synthesisKind == Kind.百宝箱;
                board.Add(made);
                if (coin != 0)
                {
                    board.Add(New(coin, source.lattice));
                }
                CountBulletinBoardTask(c, to.synthesisKind);
                // The merge reveals the 8 cells around it.
                foreach (UserSynthesis t in board.FindAll(t => Math.Abs(t.lattice / 7 - made.lattice / 7) <= 1 && Math.Abs(t.lattice % 7 - made.lattice % 7) <= 1))
                {
                    t.isUnkonw = false;
                }
            }
            Discover(u);
            return board;
        }

        /// <summary>
        /// A container spends a click and a stamina point (none while stamina is unlimited) and
        /// puts one of its produces on an empty cell.
        /// </summary>
        object Produce(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            SynthesisRequest r = m.Get<SynthesisRequest>();
            UserSynthesis item = At(u.listUserSyntheses, r.lastLattice);
            if (item == null || item.lId != r.lId || Fixed(item) || Item(item.lId).synthesisType != BaseSynthesis.SynthesisType.容器)
            {
                throw new Refuse("该物品无法生产");
            }
            NeedEmpty(u.listUserSyntheses, r.targetLattice);
            long now = TimeFunc.GetTimeStamp();
            bool free = u.unUseStaminaTime > now;
            if (!free && CheckStamina(u).curStamina <= 0)
            {
                throw new Refuse("体力不足");
            }
            BaseSynthesis b = Item(item.lId);
            Recover(item, b, now);
            if (item.curClickTimes <= 0)
            {
                throw new Refuse("容器冷却中");
            }
            item.curClickTimes--;
            item.countdownEndTime = item.curClickTimes > 0 ? 0 : item.recoverTime + (long)(1000f * b.countdown / b.maxValue);
            if (!free)
            {
                SpendStamina(u, 1);
            }
            u.listUserSyntheses.Add(New(Pick(b), r.targetLattice));
            Discover(u);
            return u.listUserSyntheses;
        }

        /// <summary>
        /// Diamonds skip a wait: a prop's unlock countdown, or a container's refill (1 per started
        /// minute left).
        /// </summary>
        object Hasten(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            UserSynthesis item = At(u.listUserSyntheses, m.Get<int>()) ?? throw new Refuse("无此物品");
            BaseSynthesis b = Item(item.lId);
            long now = TimeFunc.GetTimeStamp(), left;
            if (b.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具 || b.synthesisType != BaseSynthesis.SynthesisType.容器)
            {
                left = item.countdownEndTime - now;
            }
            else
            {
                Recover(item, b, now);
                left = (b.maxValue - item.curClickTimes) * (long)(1000f * b.countdown / b.maxValue) - (now - item.recoverTime);
            }
            if (left <= 0)
            {
                throw new Refuse("无需加速");
            }
            Pay(u, (int)(left / 60000) + 1);
            if (b.synthesisType == BaseSynthesis.SynthesisType.容器 && b.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具)
            {
                item.curClickTimes = b.maxValue;
                item.recoverTime = now;
            }
            item.countdownEndTime = 0;
            return new SynthesisHastenResult { curUserSynthesis = u.listUserSyntheses, curSeashell = u.nSeashellCurrency };
        }

        /// <summary>
        /// A locked prop is unlocked; chests give one of their produces per click and vanish after
        /// the last; tools act on the target cell; currency props pay their maxValue.
        /// </summary>
        object UseProps(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            UsePropsRequest r = m.Get<UsePropsRequest>();
            List<UserSynthesis> board = u.listUserSyntheses;
            UserSynthesis item = At(board, r.lattice);
            BaseSynthesis b = item == null ? null : Item(item.lId);
            if (b == null || b.synthesisKind != r.propsKind || item.isUnkonw)
            {
                throw new Refuse("道具不存在");
            }
            long now = TimeFunc.GetTimeStamp();
            var result = new UsePropsResult { curUserSynthesis = board, propsKind = r.propsKind, curUnUseStaminaTime = u.unUseStaminaTime };
            if (item.isLock)
            {
                item.isLock = false;
                item.countdownEndTime = b.countdown > 0 ? now + b.countdown * 1000L : 0;
                return result;
            }
            if (item.countdownEndTime > now)
            {
                throw new Refuse("道具解锁中");
            }
            UserSynthesis target = At(board, r.targetLattice);
            BaseSynthesis tb = target == null || target == item || Fixed(target) ? null : Item(target.lId);
            switch (r.propsKind)
            {
                case Kind.百宝袋:
                case Kind.百宝箱:
                case Kind.装满金币的袋子:
                case Kind.体力宝箱:
                case Kind.蒙尘的箱子:
                case Kind.神秘的箱子:
                    int clicks = item.curClickTimes > 0 ? item.curClickTimes : b.maxValue;
                    if (r.targetLattice != r.lattice || clicks != 1)
                    {
                        NeedEmpty(board, r.targetLattice);
                    }
                    item.curClickTimes = clicks - 1;
                    if (item.curClickTimes <= 0)
                    {
                        board.Remove(item);
                    }
                    board.Add(New(Pick(b), r.targetLattice));
                    break;
                case Kind.拆分器:
                case Kind.复制器:
                    if (tb == null || tb.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具 || tb.nLevel > b.maxValue || r.propsKind == Kind.拆分器 && tb.nLevel < 2)
                    {
                        throw new Refuse("无法对该物品使用");
                    }
                    int free = NearEmpty(board, r.targetLattice);
                    if (free < 0)
                    {
                        throw new Refuse("已达格子上限");
                    }
                    if (r.propsKind == Kind.拆分器)
                    {
                        target.lId = Data.Synthesis.Find(t => t.synthesizedToId == target.lId).lId;
                    }
                    board.Remove(item);
                    board.Add(New(target.lId, free));
                    break;
                case Kind.充能器:
                    if (tb == null || tb.synthesisType != BaseSynthesis.SynthesisType.容器 || tb.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具)
                    {
                        throw new Refuse("仅可对非道具的容器使用");
                    }
                    target.curClickTimes = tb.maxValue;
                    target.recoverTime = now;
                    target.countdownEndTime = 0;
                    board.Remove(item);
                    break;
                case Kind.加速器:
                    // Every waiting item on the board moves maxValue minutes on.
                    foreach (UserSynthesis t in board.Where(t => !Fixed(t)))
                    {
                        t.recoverTime -= b.maxValue * 60000L;
                        t.countdownEndTime = Math.Max(0, t.countdownEndTime - b.maxValue * 60000L);
                    }
                    board.Remove(item);
                    break;
                case Kind.金币:
                    u.stars += b.maxValue;
                    board.Remove(item);
                    break;
                case Kind.钻石:
                    u.nSeashellCurrency += b.maxValue;
                    board.Remove(item);
                    break;
                case Kind.体力:
                    u.Stamina += b.maxValue;
                    board.Remove(item);
                    break;
                case Kind.无限能量:
                    u.unUseStaminaTime = Math.Max(now, u.unUseStaminaTime) + b.maxValue * 60000L;
                    result.curUnUseStaminaTime = u.unUseStaminaTime;
                    board.Remove(item);
                    break;
                default:
                    throw new Refuse("无法使用该道具");
            }
            Discover(u);
            return result;
        }

        /// <summary>
        /// Delivers an order: the cells must hold exactly the needed items (unlocked, known). Stars
        /// and item rewards (to the shelves) are paid (a wish's at the statue); a building order also gives its experience,
        /// costs its silver and advances the building's stage. The next order of its kind follows.
        /// </summary>
        object FinishTask(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            SynthesisTaskFinish f = m.Get<SynthesisTaskFinish>();
            SynthesisTask task = u.listSynthesisTasks.Find(t => t.taskId == f.taskId) ?? throw new Refuse("任务已过时");
            List<UserSynthesis> items = f.lattices.Distinct().Select(l => At(u.listUserSyntheses, l)).ToList();
            if (items.Contains(null) || items.Count != f.lattices.Count || items.Any(Fixed) || items.Count != task.needList.Sum(t => t.count)
                || task.needList.Any(n => items.Count(t => t.lId == n.itemId) != n.count))
            {
                throw new Refuse("物品不足,无法完成订单");
            }
            long silver = 0;
            int exp = 0;
            SynthesisTask next = null;
            long nextId = u.listSynthesisTasks.Max(t => t.taskId) + 1;
            if (task.taskType == SynthesisTaskType.建筑)
            {
                BaseBuildingSynthesisTask row = Data.BuildingTasks.Find(t => t.lId == task.lBaseId);
                if (u.userLevel < Data.Buildings.Find(t => t.lId == row.buidlingId).unlockUserLevel)
                {
                    throw new Refuse("村庄等级不足");
                }
                PaySilver(u, row.needSilver.ToString());
                silver = row.needSilver;
                exp = row.addExperience;
                UserCurUnlockBuilder stage = u.userCurUnlockBuilder.Find(t => t.lId == row.buidlingId);
                stage.curStage += row.addStage;
                BaseBuildingSynthesisTask nextRow = Data.BuildingTasks.Find(t => t.buidlingId == row.buidlingId && t.stage == stage.curStage);
                if (nextRow != null)
                {
                    next = new SynthesisTask { taskId = nextId, lBaseId = nextRow.lId, taskType = SynthesisTaskType.建筑, needList = nextRow.taskNeed, rewards = nextRow.rewards };
                }
            }
            else if (task.taskType == SynthesisTaskType.村民)
            {
                int i = Data.VillagerTasks.FindIndex(t => t.lId == task.lBaseId);
                BaseVillagerSynthesisTask row = Data.VillagerTasks[(i + 1) % Data.VillagerTasks.Count];
                next = new SynthesisTask { taskId = nextId, lBaseId = row.lId, taskType = SynthesisTaskType.村民, needList = row.taskNeed, rewards = row.rewards, taskStars = row.stars };
            }
            else if (task.taskType == SynthesisTaskType.许愿)
            {
                BaseWishSynthesisTask row = Data.WishTasks.Find(t => t.lId == task.lBaseId);
                if (task.LimitTime < TimeFunc.GetTimeStamp())
                {
                    throw new Refuse("任务已过时");
                }
                // A wish asks for taskCount items of its kind, one at a time; the statue pays once all are in.
                if (++task.finishCount < row.taskCount)
                {
                    List<BaseSynthesis> fit = Data.Synthesis.FindAll(t => t.synthesisKind == row.needKind && t.nLevel >= row.minLevel && t.nLevel <= row.maxLevel);
                    task.needList = new List<SynthesisTaskNeed> { new SynthesisTaskNeed { itemId = fit[dice.Next(fit.Count)].lId, count = 1 } };
                }
            }
            u.listUserSyntheses.RemoveAll(items.Contains);
            u.stars += task.taskStars;
            u.userExperience += exp;
            if (task.taskType != SynthesisTaskType.许愿)
            {
                foreach (BaseSynthesisTaskReward t in task.rewards ?? new List<BaseSynthesisTaskReward>())
                {
                    AddShelves(u, t.rewardId, t.rewardNumber);
                }
                u.listSynthesisTasks.Remove(task);
            }
            if (next != null)
            {
                u.listSynthesisTasks.Add(next);
            }
            return new SynthesisTaskFinishResult
            {
                userSyntheses = u.listUserSyntheses, synthesisTasks = u.listSynthesisTasks, userBuilderUnlocks = u.userBuilderUnlocks,
                userCurUnlockBuilder = u.userCurUnlockBuilder, curStart = u.stars, needSilver = silver, curShelves = u.listShelvesItem, curExperience = u.userExperience,
            };
        }

        /// <summary>
        /// Selling pays the item's price in silver (the client shows it at once).
        /// </summary>
        object Sell(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            SynthesisSellRequest r = m.Get<SynthesisSellRequest>();
            UserSynthesis item = At(u.listUserSyntheses, r.lattice);
            BaseSynthesis b = item == null || item.lId != r.lId ? null : Item(item.lId);
            if (b == null || Fixed(item) || b.synthesisKind == Kind.背包 || b.synthesisType == BaseSynthesis.SynthesisType.容器 && b.synthesisDistrict != BaseSynthesis.SynthesisDistrict.道具)
            {
                throw new Refuse("该物品无法出售");
            }
            u.listUserSyntheses.Remove(item);
            c.Player.Sold.Add(item);
            u.nSilverCurrency = LargeNumberHelper.StringIntAdd(u.nSilverCurrency, b.szPrice.ToString());
            return new SynthesisSellResult { userSyntheses = u.listUserSyntheses };
        }

        /// <summary>
        /// Puts an item on an empty cell: from the shelves, from the backpack, out of a bubble
        /// (nLevel*10 diamonds), or frees a cobweb-locked item (12^nLevel diamonds).
        /// </summary>
        object AddItem(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            AddSynthesisItemRequest r = m.Get<AddSynthesisItemRequest>();
            List<UserSynthesis> board = u.listUserSyntheses;
            switch (r.addType)
            {
                case AddSynthesisItemType.货架:
                    ShelvesItem shelf = u.listShelvesItem.Find(t => t.itemId == r.lId && !t.isUsed) ?? throw new Refuse("货架上没有该物品");
                    NeedEmpty(board, r.targetLattice);
                    u.listShelvesItem.Remove(shelf);
                    board.Add(New(shelf.lId, r.targetLattice));
                    break;
                case AddSynthesisItemType.背包:
                    UserSynthesis stored = u.userBackpackItems.Find(t => t.lattice == r.lId) ?? throw new Refuse("背包中没有该物品");
                    NeedEmpty(board, r.targetLattice);
                    u.userBackpackItems.Remove(stored);
                    stored.lattice = r.targetLattice;
                    board.Add(stored);
                    break;
                case AddSynthesisItemType.泡泡:
                    BaseSynthesis bubble = Item(r.lId);
                    if (bubble.synthesisType != BaseSynthesis.SynthesisType.掉落 || bubble.synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具)
                    {
                        throw new Refuse("泡泡不存在");
                    }
                    NeedEmpty(board, r.targetLattice);
                    Pay(u, bubble.nLevel * 10);
                    board.Add(New(bubble.lId, r.targetLattice));
                    break;
                case AddSynthesisItemType.去蜘蛛网:
                    UserSynthesis web = At(board, (int)r.lId);
                    if (web == null || !web.isLock || web.isUnkonw || Item(web.lId).synthesisDistrict == BaseSynthesis.SynthesisDistrict.道具)
                    {
                        throw new Refuse("没有蜘蛛网");
                    }
                    Pay(u, (int)Math.Pow(12, Item(web.lId).nLevel));
                    web.isLock = false;
                    break;
            }
            Discover(u);
            return new AddSynthesisItemResult { listUserSyntheses = board, curSeashell = u.nSeashellCurrency };
        }

        /// <summary>
        /// The item leaves the board for a backpack slot (userBackpackCount slots); the slot number
        /// (1, 2...) stands in its lattice.
        /// </summary>
        object IntoBackpack(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            UserSynthesis item = At(u.listUserSyntheses, m.Get<int>());
            if (item == null || Fixed(item) || Item(item.lId).synthesisKind == Kind.背包)
            {
                throw new Refuse("该物品无法放入背包");
            }
            if (u.userBackpackItems.Count >= u.userBackpackCount)
            {
                throw new Refuse("背包已满");
            }
            u.listUserSyntheses.Remove(item);
            item.lattice = Enumerable.Range(1, u.userBackpackCount).First(i => u.userBackpackItems.All(t => t.lattice != i));
            u.userBackpackItems.Add(item);
            return u.userBackpackItems;
        }

        /// <summary>
        /// A backpack slot more, for the price sent (none after an ad), a few times a day.
        /// </summary>
        object UnlockBackpackSlot(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            SynthesisBackpackUnlockLattice r = m.Get<SynthesisBackpackUnlockLattice>();
            if (u.userUnlockBackpackCount <= 0)
            {
                throw new Refuse("今日可解锁次数已用完");
            }
            Pay(u, r.curSeashell);
            u.userUnlockBackpackCount--;
            u.userBackpackCount++;
            return new SynthesisBackpackUnlockLattice { curSeashell = u.nSeashellCurrency, userUnlockBackpackCount = u.userUnlockBackpackCount, curLatticeCount = u.userBackpackCount };
        }

        /// <summary>
        /// The store's sections, made from the commodity rows on the first visit. PurchaseTimes is
        /// what is left to buy; a row without a limit keeps 1.
        /// </summary>
        object Store(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            if (u.userSynthesisStore.Count == 0)
            {
                foreach (var type in Data.Commodities.Select(t => t.commodityType).Distinct())
                {
                    u.userSynthesisStore.Add(new UserSynthesisStore { commodityType = type, commodities = Stock(type), createTime = TimeFunc.GetTimeStamp() });
                }
            }
            return u.userSynthesisStore;
        }

        List<UserSynthesisCommodity> Stock(BaseSynthesisCommodity.SynthesisCommodityType type)
        {
            return Data.Commodities.Where(t => t.commodityType == type)
                .Select(t => new UserSynthesisCommodity { lId = t.lId, limitedPurchaseType = t.limitedPurchaseType, PurchaseTimes = Math.Max(t.PurchaseTimes, 1) }).ToList();
        }

        object RefreshStore(Conn c, SocketModel m)
        {
            Store(c, m);
            int type = m.Get<int>();
            UserSynthesisStore section = c.Player.User.userSynthesisStore.Find(t => (int)t.commodityType == type) ?? throw new Refuse("无此商店");
            section.commodities = Stock(section.commodityType);
            section.createTime = TimeFunc.GetTimeStamp();
            return section.commodities;
        }

        /// <summary>
        /// A purchase for diamonds (the price rises with each buy in sections without a limit):
        /// items go to the shelves, stamina packs to the stamina.
        /// </summary>
        object Buy(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            Store(c, m);
            long id = m.Get<long>();
            BaseSynthesisCommodity row = Data.Commodities.Find(t => t.lId == id) ?? throw new Refuse("无此商品");
            UserSynthesisCommodity mine = u.userSynthesisStore.Find(t => t.commodityType == row.commodityType).commodities.Find(t => t.lId == id) ?? throw new Refuse("无此商品");
            if (mine.PurchaseTimes <= 0)
            {
                throw new Refuse("已达购买上限");
            }
            bool rising = row.limitedPurchaseType == BaseSynthesisCommodity.LimitedPurchaseType.不限购 || row.limitedPurchaseType == BaseSynthesisCommodity.LimitedPurchaseType.每日价格重置;
            Pay(u, rising ? row.price * (1 + mine.curBuyTimes) : row.price);
            mine.curBuyTimes++;
            if (row.PurchaseTimes > 0)
            {
                mine.PurchaseTimes--;
            }
            if (row.commodityId != 0)
            {
                AddShelves(u, row.commodityId, row.count);
            }
            else
            {
                u.Stamina += row.count;
            }
            return new SynthesisStoreBuyResult { curSeashell = u.nSeashellCurrency, curStamina = u.Stamina, curListShelvesItem = u.listShelvesItem, curUserCommodity = mine };
        }

        /// <summary>
        /// A discovered item's diamonds (its seashellReward), once.
        /// </summary>
        object CollectionReward(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            long id = m.Get<long>();
            if (!u.unlockSynthesisList.Contains(id))
            {
                throw new Refuse("尚未发现该物品");
            }
            if (u.getenUnlockSynthesisRewardList.Contains(id))
            {
                throw new Refuse("奖励已领取");
            }
            u.nSeashellCurrency += Item(id).seashellReward;
            u.getenUnlockSynthesisRewardList.Add(id);
            return new GetSynthesisUnlcokRewardResult { curSeashell = u.nSeashellCurrency, getenUnlockSynthesisRewardList = u.getenUnlockSynthesisRewardList };
        }
    }
}
