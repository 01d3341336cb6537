// Stand-in game server: the screens' commands: the village level-up, the mailbox, the bulletin
// board and the leaderboard. The first entry puts the data file's "WelcomeMail" into the
// player's mailbox; each entry pushes the mailbox (Cmd_EmailPush on the chat channel).
using System;
using System.Collections.Generic;
using System.Linq;
using ClientProtocol;
using ET;
using Protocol;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>
        /// The mailbox; null until the player first enters the game.
        /// </summary>
        public List<EmailPush> Mail;
    }

    public partial class Server
    {
        static long lastMailId;

        partial void RegisterScreens()
        {
            Handle enter = game[(int)GameCmd.Cmd_EnterGame];
            On(GameCmd.Cmd_EnterGame, (c, m) =>
            {
                object user = enter(c, m);
                if (c.Player.Mail == null)
                {
                    SendMail(c.Player, Data.Get<EmailPush>("WelcomeMail"));
                }
                else
                {
                    c.Player.Mail.ForEach(t => c.Send(MailFrame(t)));
                }
                return user;
            });
            On(GameCmd.Cmd_UserUpGrade, UserUpGrade);
            On(GameCmd.Cmd_DelEmailRequest, DelEmail);
            On(GameCmd.Cmd_TakeEmailForGoods, TakeEmail);
            On(GameCmd.Cmd_BulletinBoardTaskFinish, BulletinBoardTaskFinish);
            On(GameCmd.Cmd_LeaderboardInfo, Leaderboard);
        }

        /// <summary>
        /// Puts a mail into the player's mailbox and pushes it if the player is in the game (hold Gate).
        /// </summary>
        public void SendMail(Player p, EmailPush mail)
        {
            mail.lId = ++lastMailId;
            mail.lTime = TimeFunc.GetTimeStamp();
            (p.Mail ??= new List<EmailPush>()).Add(mail);
            p.Game?.Send(MailFrame(mail));
        }

        static SocketModel MailFrame(EmailPush mail)
        {
            return new SocketModel(Convert.ToByte(MsgType.CharServer), (int)GameCmd.Cmd_EmailPush, 200, mail);
        }

        /// <summary>
        /// The next level's experience is spent; its rewards go onto the shelf.
        /// </summary>
        object UserUpGrade(Conn c, SocketModel m)
        {
            UserInfo u = c.Player.User;
            BaseUserUpGrade next = Data.UserLevels.Find(t => t.level == u.userLevel + 1);
            if (next == null)
            {
                throw new Refuse("村庄已达到最高等级");
            }
            if (u.userExperience < next.needExperience)
            {
                throw new Refuse("经验不足,无法升级");
            }
            u.userLevel++;
            u.userExperience -= next.needExperience;
            next.rewards.ForEach(r => AddShelves(u, r.rewardId, r.rewardNumber));
            return new UserUpGradeResult { curLevel = u.userLevel, curExperience = u.userExperience, curShelves = u.listShelvesItem };
        }

        /// <summary>
        /// Deletes the asked mails whose goods are taken (or that have none); replies with their ids.
        /// </summary>
        object DelEmail(Conn c, SocketModel m)
        {
            List<long> ids = m.Get<DelEmail>().listEmailId;
            List<EmailPush> gone = c.Player.Mail.FindAll(t => ids.Contains(t.lId) && (t.isTake || t.listGoods == null || t.listGoods.Count == 0));
            if (gone.Count == 0)
            {
                throw new Refuse("没有可删除的邮件,请先领取附件");
            }
            c.Player.Mail.RemoveAll(gone.Contains);
            return new DelEmail { listEmailId = gone.ConvertAll(t => t.lId) };
        }

        /// <summary>
        /// Takes the goods of the asked mails; the game's mail goods are diamonds.
        /// </summary>
        object TakeEmail(Conn c, SocketModel m)
        {
            List<long> ids = m.Get<TakeEmailGoodsRequest>().listEmailId;
            List<EmailPush> mails = c.Player.Mail.FindAll(t => ids.Contains(t.lId) && !t.isTake);
            if (mails.Count == 0)
            {
                throw new Refuse("没有可领取的附件");
            }
            UserInfo u = c.Player.User;
            TakeEmailGoodsResult result = new TakeEmailGoodsResult();
            foreach (EmailPush mail in mails)
            {
                mail.isTake = true;
                result.nAddSeashellCurrency += (mail.listGoods ?? new List<EmailGoods>()).Where(g => g.eType == BackPack.ItemType.钻石).Sum(g => g.nCount);
            }
            u.nSeashellCurrency += result.nAddSeashellCurrency;
            result.nCurSeashellCurrency = u.nSeashellCurrency;
            return result;
        }

        /// <summary>
        /// Claims the current step (its BaseBulletinBoardTaskItem.lId) of a task once the merges of
        /// its kind reach the step's needTimes: the reward goes onto the shelf, the next step follows.
        /// </summary>
        object BulletinBoardTaskFinish(Conn c, SocketModel m)
        {
            long id = m.Get<long>();
            UserInfo u = c.Player.User;
            foreach (UserBulletinBoardTask task in u.userBulletinBoardTasks)
            {
                List<BaseBulletinBoardTaskItem> steps = Data.BulletinTasks.Find(t => t.szKind == task.synthesisKind).taskItems;
                BaseBulletinBoardTaskItem step = steps.Find(t => t.sort == task.taskSort);
                if (step.lId != id)
                {
                    continue;
                }
                if (task.receiveSort.Contains(task.taskSort))
                {
                    throw new Refuse("奖励已经领取过了");
                }
                if (task.curUserTimes < step.needTimes)
                {
                    throw new Refuse("公告任务还没有完成");
                }
                task.receiveSort.Add(task.taskSort);
                AddShelves(u, step.reward.rewardId, step.reward.rewardNumber);
                task.taskSort = steps.Find(t => t.sort > task.taskSort)?.sort ?? task.taskSort;
                return u.userBulletinBoardTasks;
            }
            throw new Refuse("没有这个公告任务");
        }

        /// <summary>
        /// Counts one merge that made an item of this kind for the bulletin-board task of that kind
        /// and pushes the tasks (for the merge command's handler).
        /// </summary>
        public void CountBulletinBoardTask(Conn c, BaseSynthesis.SynthesisKind kind)
        {
            UserBulletinBoardTask task = c.Player.User.userBulletinBoardTasks.Find(t => t.synthesisKind == kind);
            if (task != null)
            {
                task.curUserTimes++;
                c.Push(GameCmd.Cmd_SendBulletinBoardTask, c.Player.User.userBulletinBoardTasks);
            }
        }

        /// <summary>
        /// Every player of this server, best first by the type asked (silver per minute).
        /// </summary>
        object Leaderboard(Conn c, SocketModel m)
        {
            if (m.Get<LeaderboardType>() != LeaderboardType.分钟收益)
            {
                throw new Refuse("没有这个排行榜");
            }
            List<LeaderboardItem> rows = Players.Values.Where(p => p.User != null).Select(p => new LeaderboardItem { szName = p.Account, value = MinSilver(p) }).ToList();
            rows.Sort((a, b) => a.value == b.value ? 0 : LargeNumberHelper.CompareStringLarge(a.value, b.value) == a.value ? -1 : 1);
            return rows;
        }
    }
}
