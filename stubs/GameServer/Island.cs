// Stand-in game server: the island. Currencies the map adds and spends (sales, twigs, raids, the
// bonfire, the speed-up bonus, the guard's attacks), the visitors, the speed-up energy, the
// mysterious caravan, and the pushes from the server's clock: the caravan and an announcement.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ClientProtocol;
using ET;
using Protocol;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>
        /// Server clock (Unix ms) of the next caravan and of the next announcement; 0 until the
        /// clock first sees the player in the game.
        /// </summary>
        public long NextCaravan;
        public long NextAnnouncement;
        /// <summary>
        /// The connection the announcement was scheduled for: a new entry schedules it again.
        /// </summary>
        public Conn Announced;
    }

    public partial class Server
    {
        static long visitorId = 1000000000;
        readonly Random random = new Random();

        partial void RegisterIsland()
        {
            On(GameCmd.Cmd_AddCurrency, AddCurrency);
            On(GameCmd.Cmd_UseCurrency, UseCurrency);
            On(GameCmd.Cmd_VisitorUpdate, VisitorUpdate);
            On(GameCmd.Cmd_SaveWorldHastenSaveTime, (c, m) => c.Player.User.worldHastenSaveTime = m.Get<long>());
            On(GameCmd.Cmd_MysteriousCaravanserai, Caravanserai);
            new Thread(Clock) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The client computes the silver (sale price, twig, raid, bonfire, bonus) and the guard's
        /// bought attacks; the reply is the amount added.
        /// </summary>
        object AddCurrency(Conn c, SocketModel m)
        {
            CurrencyTypeAndCount a = m.Get<CurrencyTypeAndCount>();
            UserInfo u = c.Player.User;
            switch (a.type)
            {
                case ConsumptionType.银币:
                    if (string.IsNullOrEmpty(a.silverCount) || !a.silverCount.All(char.IsDigit))
                    {
                        throw new Refuse("银币数量不对");
                    }
                    u.nSilverCurrency = LargeNumberHelper.StringIntAdd(u.nSilverCurrency, a.silverCount);
                    break;
                case ConsumptionType.自动攻击次数:
                    if (a.nCount <= 0)
                    {
                        throw new Refuse("数量不对");
                    }
                    u.guardAttackTimes += a.nCount;
                    break;
                default:
                    throw new Refuse("未定义的货币类型");
            }
            return a;
        }

        object UseCurrency(Conn c, SocketModel m)
        {
            CurrencyTypeAndCount a = m.Get<CurrencyTypeAndCount>();
            UserInfo u = c.Player.User;
            if (a.nCount < 0)
            {
                throw new Refuse("数量不对");
            }
            switch (a.type)
            {
                case ConsumptionType.钻石:
                    Pay(u, a.nCount);
                    break;
                case ConsumptionType.自动攻击次数:
                    if (u.guardAttackTimes < a.nCount)
                    {
                        throw new Refuse("攻击次数不足");
                    }
                    u.guardAttackTimes -= a.nCount;
                    break;
                default:
                    throw new Refuse("未定义的消耗货币类型");
            }
            return a;
        }

        /// <summary>
        /// Keeps the visitors the client still has and tops them up to the visitors per minute
        /// (attractVisitorsBaseNum raised by popularity %); each new one buys at one or two of the
        /// unlocked shops. Caravan visitors go when their time is over.
        /// </summary>
        object VisitorUpdate(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            List<UserVisitor> kept = m.Get<VisitorUpdateResult>().userVisitors ?? new List<UserVisitor>();
            u.userVisitors = u.userVisitors.FindAll(v => kept.Exists(k => k.lId == v.lId));
            if (u.mysteriousCaravanserai.receiveTime + Data.Constant.MysteriousCaravanseraiVisitorTime < TimeFunc.GetTimeStamp())
            {
                u.userCaravanseraiVisitors.Clear();
            }
            List<long> shops = u.userBuilderUnlocks.Where(b => Data.Buildings.Find(t => t.lId == b.lId).isHaveSynthesis).Select(b => b.lId).ToList();
            int count = (int)Math.Round(u.attractVisitorsBaseNum * (1 + u.popularity * 0.01));
            while (u.userVisitors.Count < count)
            {
                UserVisitor v = NewVisitor(shops.Count > 0 ? VisitorType.完成桌面任务 : VisitorType.无任务);
                v.targetBuilding = shops.OrderBy(s => random.Next()).Take(random.Next(1, 3)).ToList();
                u.userVisitors.Add(v);
            }
            return new VisitorUpdateResult { userVisitors = u.userVisitors };
        }

        UserVisitor NewVisitor(VisitorType type)
        {
            return new UserVisitor { lId = Interlocked.Increment(ref visitorId), visitorType = type, visitorName = "游客", needProducts = new List<VisitorNeed>(), targetBuilding = new List<long>() };
        }

        /// <summary>
        /// Claims the caravan that is here and not yet claimed: its visitors come.
        /// </summary>
        object Caravanserai(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            MysteriousCaravanserai cv = u.mysteriousCaravanserai;
            if (cv.receiveTime > cv.createTime)
            {
                throw new Refuse("已接取商队的游客");
            }
            if (cv.residenceTime < TimeFunc.GetTimeStamp())
            {
                throw new Refuse("商队已经离开了");
            }
            cv.receiveTime = TimeFunc.GetTimeStamp();
            u.userCaravanseraiVisitors = new List<UserVisitor>();
            for (int i = 0; i < Data.Constant.MysteriousCaravanseraiVisitorCount; i++)
            {
                u.userCaravanseraiVisitors.Add(NewVisitor(VisitorType.神秘商队));
            }
            return new CaravanseraiResult { userCaravanserai = cv, userCaravanseraiVisitors = u.userCaravanseraiVisitors };
        }

        /// <summary>
        /// Every half second, for the players in the game: a player still connected is stamped as seen
        /// (lLaseLineTmmeStamp), so the time away is known when it comes back; a caravan arrives every
        /// MysteriousCaravanseraiMin..MaxIntervalTime and stays ResidenceTime; an announcement comes
        /// 5 s after each entry and every 10 minutes. A caravan push waits while a caravan request
        /// of the client is unanswered or any request is still unread.
        /// </summary>
        void Clock()
        {
            while (true)
            {
                Thread.Sleep(500);
                lock (Gate)
                {
                    long now = TimeFunc.GetTimeStamp();
                    foreach (Player p in Players.Values.Where(x => x.Game != null))
                    {
                        if (p.Game.Stream.CanRead)
                        {
                            p.User.lLaseLineTmmeStamp = now;
                        }
                        if (p.Announced != p.Game)
                        {
                            p.Announced = p.Game;
                            p.NextAnnouncement = now + 5000;
                        }
                        if (now >= p.NextAnnouncement)
                        {
                            p.NextAnnouncement = now + 600000;
                            p.Game.Send(new SocketModel(Convert.ToByte(MsgType.CharServer), (int)GameCmd.Cmd_SystemAnnouncementPush, 200, "欢迎来到小岛,经营好你的店铺吧!"));
                        }
                        if (p.NextCaravan == 0)
                        {
                            p.NextCaravan = now + CaravanInterval();
                        }
                        else if (now >= p.NextCaravan && p.Game.Serving != (int)GameCmd.Cmd_MysteriousCaravanserai && !(p.Game.Stream is NetworkStream s && s.DataAvailable))
                        {
                            MysteriousCaravanserai cv = p.User.mysteriousCaravanserai;
                            cv.createTime = now;
                            cv.residenceTime = now + Data.Constant.MysteriousCaravanseraiResidenceTime;
                            p.NextCaravan = now + CaravanInterval();
                            p.Game.Send(new SocketModel(Convert.ToByte(MsgType.GameServer), (int)GameCmd.Cmd_MysteriousCaravanserai, 200, cv));
                        }
                    }
                }
            }
        }

        long CaravanInterval()
        {
            return Data.Constant.MysteriousCaravanseraiMinIntervalTime + (long)(random.NextDouble() * (Data.Constant.MysteriousCaravanseraiMaxIntervalTime - Data.Constant.MysteriousCaravanseraiMinIntervalTime));
        }
    }
}
