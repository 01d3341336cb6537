// Stand-in game server: entering the game port. A new player starts from the data file's
// "UserInfo"; after the reply the server pushes the silver per minute and the sign-in, task and
// guide-task state.
using System;
using System.Collections.Generic;
using ClientProtocol;
using ET;
using Protocol;

namespace GameServer
{
    public partial class Server
    {
        void RegisterEnter()
        {
            On(GameCmd.Cmd_EnterGame, Enter);
            On(GameCmd.Cmd_Reconnect, Reconnect);
        }

        object Enter(Conn c, SocketModel m)
        {
            Player p = Attach(c, m);
            p.User.eachMinSilver = MinSilver(p);
            OnEnter(p);
            c.Push(GameCmd.Cmd_MinSilverInfo, p.User.eachMinSilver);
            c.Push(GameCmd.Cmd_SignInInfo, p.SignIn);
            c.Push(GameCmd.Cmd_TaskInfo, p.TaskRecord);
            c.Push(GameCmd.Cmd_GuideTaskState, p.GuideTask);
            return p.User;
        }

        object Reconnect(Conn c, SocketModel m)
        {
            return Attach(c, m).Id;
        }

        /// <summary>
        /// Binds the connection to the logged-in player named by the request (ClientProtocol.EnterGame).
        /// </summary>
        Player Attach(Conn c, SocketModel m)
        {
            Player p;
            if (!Players.TryGetValue(m.Get<ClientProtocol.EnterGame>().lUserId, out p))
            {
                throw new Refuse("账号不存在,请重新登录");
            }
            if (p.User == null)
            {
                NewPlayer(p);
            }
            c.Player = p;
            p.Game = c;
            return p;
        }

        public void NewPlayer(Player p)
        {
            long now = TimeFunc.GetTimeStamp();
            UserInfo u = Data.Get<UserInfo>("UserInfo");
            u._id = p.Id;
            u.lLaseLineTmmeStamp = now;
            u.starRestoreStaminaTime = now;
            u.worldHastenSaveTime = now;
            u.activeTasksOnlineTime.startTime = now;
            u.activeTaskWatchVideo.startTime = now;
            foreach (UserActiveTasksReceiveCurrency t in u.activeTaskReceiveCurrency)
            {
                t.startTime = now;
            }
            p.User = u;
            p.SignIn = Data.Get<SignInInfo>("SignInInfo");
            p.TaskRecord = Data.Get<AllTaskRecord>("AllTaskRecord");
            p.GuideTask = Data.Get<GuideTaskState>("GuideTaskState");
        }

        /// <summary>
        /// Silver per minute of the player's shops, as the building list computes it: each shop
        /// sells the lesser of its share of the visitors and what it can make and sell in a minute.
        /// </summary>
        public string MinSilver(Player p)
        {
            UserInfo u = p.User;
            List<UserBuilderUnlock> shops = u.userBuilderUnlocks.FindAll(b => Data.Buildings.Find(t => t.lId == b.lId).isHaveSynthesis);
            string sum = "0";
            foreach (UserBuilderUnlock b in shops)
            {
                float visitors = u.attractVisitorsBaseNum * (1 + u.popularity * 0.01f) / shops.Count;
                float sales = 60000f / Math.Max(b.sellTime / Math.Max(b.curSaleCount, 1), b.fabricateTime);
                long count = (long)Math.Round(Math.Min(visitors, sales));
                sum = LargeNumberHelper.StringIntAdd(sum, LargeNumberHelper.StringPositiveMultiplication(Data.Price(b.lId, b.sellLevel, b.profitLevel), count.ToString()));
            }
            return sum;
        }
    }
}
