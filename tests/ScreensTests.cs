/*
 * Checks the screens opened from the island hub: the handoff overlay before the merge board, the
 * level upgrade, mail, the bulletin board, the leaderboard and the shooting range. Each test
 * starts a new account on the in-process server, opens a screen with Open, which waits for the
 * named UI and half a second more, and checks both its text and the saved server state. The
 * leaderboard test also registers a second player under the server lock, so it depends on the
 * whole server's player list, which earlier tests in the same process add to.
 */
using System.Collections.Generic;
using System.IO;
using ClientProtocol;
using UnityEngine;
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    public class ScreensTests
    {
        private const string Hub = Layer + "UIMain/ButtonsList/";
        private const string World = Layer + "UIWorld/Viewport/Content/World/";

        private static void Open(string button, string screen)
        {
            Click(button);
            RunUntil(() => UI(screen) != null);
            // Half a second of game time lets the opening animation settle before paths are read.
            Run(0.5f);
        }

        private static void Shows(string text)
        {
            // Matches only a whole quoted string in the dump, as toast texts appear there.
            RunUntil(() => Engine.Print(null).Contains("\"" + text + "\""));
        }

        [Fact]
        public void HandoffCoversTheIslandWhileTheBoardOpens()
        {
            Start();
            Click(Hub + "bottomBtnList/SynthesisBtn");
            // The handoff overlay is already up on the top layer while the board does not exist
            // yet.
            Assert.NotNull(GameObject.Find("/Global/UI/Top/UIHandoff"));
            Assert.Null(UI("UISynthesis"));
            RunUntil(() => UI("UISynthesis") != null);
            Run(1);
            Assert.Null(GameObject.Find("/Global/UI/Top/UIHandoff"));
            Assert.NotNull(GameObject.Find(Bar + "StarsBgImg"));
            // On the board the status bar shows stars and hides silver.
            Assert.Null(GameObject.Find(Bar + "SilverCurrencyBgImg"));
        }

        [Fact]
        public void LevelButtonUpgradesTheVillage()
        {
            string account = Start(u =>
            {
                u.userExperience = 25;
                u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 1 });
            });
            Open(Bar + "LevelAndExperience", "UIUserLevelInfo");
            // 25 experience against the 20 needed at level 1; the upgrade keeps the surplus: 25 −
            // 20 = 5 of the 50 needed at level 2.
            Assert.Equal("25/20", Text(Layer + "UIUserLevelInfo/view/exp"));
            Click(Layer + "UIUserLevelInfo/view/upGradeBtn");
            RunUntil(() => Text(Bar + "LevelAndExperience/LevelBg/value") == "2");
            Assert.Equal("5/50", Text(Bar + "LevelAndExperience/ExpTxt"));
            Assert.Equal(2, User(account).userLevel);
            Assert.Contains(User(account).listShelvesItem, t => t.lId == 211);
        }

        [Fact]
        public void WelcomeMailIsTakenThenDeleted()
        {
            const string Mail = Layer + "UIEmail/mask/view/";
            string account = Start();
            Open(Hub + "rightSideBtns/emailBtn", "UIEmail");
            Assert.Equal("欢迎来到小岛,送你10颗钻石", Text(Mail + "ScrollView/Viewport/Content/UIEmaiItem/value"));
            Click(Mail + "Bottom/OnekeyDelBtn");
            // Delete refuses mail whose attachment is untaken, so the server keeps the one mail.
            Shows("没有可删除的邮件,请先领取附件");
            Assert.Single(Server.Accounts[account].Mail);

            Click(Mail + "Bottom/OnekeyTakeBtn");
            // The attachment's 10 seashells on top of the starting 20.
            RunUntil(() => Text(Bar + "SeashellCurrencyBgImg/SeashellTxt") == "30");
            Assert.Equal(30, User(account).nSeashellCurrency);
            Assert.NotNull(GameObject.Find(Mail + "ScrollView/Viewport/Content/UIEmaiItem/take"));

            Click(Mail + "Bottom/OnekeyDelBtn");
            RunUntil(() => GameObject.Find(Layer + "UIEmail") == null);
            Assert.Empty(Server.Accounts[account].Mail);
            // The list is empty now, so the screen shows its placeholder instead.
            Click(Hub + "rightSideBtns/emailBtn");
            Run(1);
            Assert.NotNull(GameObject.Find(Mail + "DefaultHolder"));
        }

        [Fact]
        public void BulletinBoardStepIsClaimedOnceItsMergesAreDone()
        {
            const string Item = Layer + "UIBulletinBoard/view/list/content/UIBulletinBoardItem/";
            string account = Start(u => u.userBulletinBoardTasks[0].curUserTimes = 6);
            Open(World + "BulletinBoard/Icon", "UIBulletinBoard");
            // Six merges done against five needed make the step claimable.
            Assert.Equal("6/5", Text(Item + "progress"));
            Click(Item + "finishBtn");
            RunUntil(() => GameObject.Find(Item + "finishBtn") == null && GameObject.Find(Item + "name") != null);
            Assert.Equal(new List<int> { 1 }, User(account).userBulletinBoardTasks[0].receiveSort);
            Assert.Contains(User(account).listShelvesItem, t => t.lId == 211);
        }

        [Fact]
        public void LeaderboardRanksPlayersBySilverPerMinute()
        {
            GameServer.Player rich;
            lock (Server.Gate)
            {
                // A unique account name keeps repeated runs on the same server from clashing.
                rich = Server.Register("rich" + System.Guid.NewGuid(), "1");
                Server.NewPlayer(rich);
                rich.User.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 2, sellLevel = 1, profitLevel = 1, curSaleCount = 1, fabricateTime = 5000, sellTime = 5000 });
            }
            string account = Start();
            Open(Hub + "rightSideBtns/leaderboardBtn", "UILeaderboard");
            Transform content = Find(Layer + "UILeaderboard/view/list/content").transform;
            // Every player with a state gets a row, including those from earlier tests.
            RunUntil(() => content.childCount == System.Linq.Enumerable.Count(Server.Players.Values, p => p.User != null));
            List<string> names = new List<string>();
            for (int i = 0; i < content.childCount; i++)
            {
                names.Add(content.GetChild(i).Find("name").GetComponent<UnityEngine.UI.Text>().text);
            }
            int r = names.IndexOf(rich.Account);
            // The rich player's shop earns silver a minute, so it must rank above the new account.
            Assert.True(r >= 0 && r < names.IndexOf(account));
            Assert.Equal((r + 1).ToString(), content.GetChild(r).Find("rank").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(LargeNumberHelper.LargeNumberTransformed(Server.MinSilver(rich)), content.GetChild(r).Find("value").GetComponent<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void ShootingRangeBuysGuardAttacks()
        {
            const string Panel = Layer + "UIShootingRange/view/";
            string account = Start(u => u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 22 }));
            Open(World + "building/Place_22/UnlockBuilding/buildingCanvas/Button", "UIShootingRange");
            Assert.Equal("0", Text(Panel + "attackTimes"));
            Click(Panel + "buyBtn");
            // One purchase adds 5 guard attacks, both on screen and on the server.
            RunUntil(() => Text(Panel + "attackTimes") == "5");
            Assert.Equal(5, User(account).guardAttackTimes);
        }
    }
}
