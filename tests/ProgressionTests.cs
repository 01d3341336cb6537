/*
 * Drives the real client through stamina, daily tasks, sign-in, main tasks, offline earnings, the
 * tutorial, ads and the GM panel against the game server running in this process. Each test checks
 * both the UI text and the server's saved UserInfo. Each test calls Start, which ends the previous
 * session and logs in a new account whose server state the lambda shapes first. The helpers click
 * by scene path, poll with RunUntil and advance game time with Run. Shop and OpenRefill give
 * several tests the same starting shop and the same route into the stamina panel.
 */
using System.Collections.Generic;
using ClientProtocol;
using UnityEngine;
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    /// <summary>
    /// The status bar, stamina, daily tasks, sign-in, main tasks, offline earnings, the tutorial,
    /// rewarded ads and the GM panel, from the start, against the stand-in server.
    /// </summary>
    public class ProgressionTests
    {
        private const string Buttons = Layer + "UIMain/ButtonsList/";
        private const string Refill = Layer + "UIAddCurrency/addStamina/";
        private const string Guide = Layer + "UIGuide/";
        /// <summary>
        /// One day in milliseconds (24 × 3600 × 1000 = 86,400,000), the unit of TimeFunc's
        /// timestamps as the stamina test shows: 120000 ms per point.
        /// </summary>
        private const long Day = 24 * 3600 * 1000;

        /// <summary>
        /// Polls the engine's full scene dump until the text appears anywhere in it; callers add
        /// the surrounding quotes themselves when they expect a toast string.
        /// </summary>
        private static void Shows(string text)
        {
            RunUntil(() => Engine.Print(null).Contains(text));
        }

        /// <summary>
        /// Shop 2 (and its shelf 3) unlocked at the first levels, as the unlock leaves them: 100
        /// silver a minute.
        /// </summary>
        private static void Shop(UserInfo u)
        {
            foreach (long id in new long[] { 2, 3 })
            {
                u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = id, curBuildingLevel = 1, sellLevel = 1, lockLevel = 1, profitLevel = 1, productivityLevel = 1, salespersonLevel = 1, curSaleCount = 1, fabricateTime = 5000, sellTime = 5000 });
            }
            // The sell good and both unlocks give 100 silver a minute, which the offline-earnings
            // tests multiply by the minutes away.
            u.userUnlockBuildingSellGoods.Add(1);
        }

        private static void OpenRefill()
        {
            // The stamina plus button is reached from the merge board's status bar, so the board
            // is opened first.
            Click(Buttons + "bottomBtnList/SynthesisBtn");
            RunUntil(() => UI("UISynthesis") != null);
            Run(1.5f);
            Click(Bar + "StaminaBgImg/StaminaPlusBtn");
            // The price text reading ×10 marks the refill panel as filled in; the ?. keeps polling
            // while the object does not exist yet.
            RunUntil(() => GameObject.Find(Refill + "diamondBuy/buyBtn/value")?.GetComponent<UnityEngine.UI.Text>().text == "×10");
            Run(1);
        }

        [Fact]
        public void StatusBarShowsThePlayerAndTheSettingsSwitchSound()
        {
            Start(u =>
            {
                u.nSeashellCurrency = 35;
                u.nSilverCurrency = "12345";
                u.buildingRating = 7;
                u.userLevel = 2;
                u.userExperience = 30;
            });
            Assert.Equal("35", Text(Bar + "SeashellCurrencyBgImg/SeashellTxt"));
            // 12345 silver goes through the large-number formatting and shows as 12.3K.
            Assert.Equal("12.3K", Text(Bar + "SilverCurrencyBgImg/SilverTxt"));
            Assert.Equal("7", Text(Bar + "BuildingRatingBgImg/BuildingRatingTxt"));
            Assert.Equal("2", Text(Bar + "LevelAndExperience/LevelBg/value"));
            Assert.Equal("30/50", Text(Bar + "LevelAndExperience/ExpTxt"));

            // RemoveBGMAction is set while background music plays and cleared when it stops, so it
            // serves as the music switch's observable state.
            MusicManager music = SingleInstance<MusicManager>.Instance;
            Assert.NotNull(music.RemoveBGMAction);
            Click(Bar + "gameSetBtn");
            const string Set = Layer + "UIStatusBar/GameSet/planel/bg/value/";
            Click(Set + "BGMSet");
            Click(Set + "AcousticeSet");
            Run(1);
            Assert.Null(music.RemoveBGMAction);
            Assert.False(music.isPlayAcoustice);
            // The OFF and ON labels carry different padding, so the asserted strings must keep
            // their spaces exactly.
            Assert.Equal("      OFF", Text(Set + "BGMSet/Toggle/Text"));
            Assert.Equal("      OFF", Text(Set + "AcousticeSet/Toggle/Text"));
            Click(Set + "BGMSet");
            Run(1);
            Assert.NotNull(music.RemoveBGMAction);
            Assert.Equal("ON        ", Text(Set + "BGMSet/Toggle/Text"));
            // Clicking PrivacySet only proves something there is clickable; Click asserts that.
            Click(Set + "PrivacySet");
            Click(Layer + "UIStatusBar/GameSet/planel/closeBtn");
            Assert.Null(GameObject.Find(Layer + "UIStatusBar/GameSet"));
        }

        [Fact]
        public void StaminaComesBackEveryTwoMinutesAndDiamondsBuyMore()
        {
            // 250 s ago: two full 120 s periods give 2 stamina (50 to 52), and the restore time
            // moves forward by 240000 ms, not to now, so the leftover 10 s still count toward the
            // next point.
            long restore = TimeFunc.GetTimeStamp() - 250000;
            string account = Start(u =>
            {
                u.Stamina = 50;
                u.starRestoreStaminaTime = restore;
            });
            RunUntil(() => UIStatusbarCompent.Instance.StaminaTxt.text == "52");
            Assert.Equal(restore + 240000, User(account).starRestoreStaminaTime);

            OpenRefill();
            Assert.Equal("+50", Text(Refill + "diamondBuy/addCount"));
            Click(Refill + "diamondBuy/buyBtn");
            RunUntil(() => Text(Bar + "StaminaBgImg/StaminaTxt") == "102");
            // The new player's 20 seashells minus the price of 10.
            Assert.Equal("10", Text(Bar + "SeashellCurrencyBgImg/SeashellTxt"));
            Assert.Equal(10, User(account).nSeashellCurrency);
        }

        [Fact]
        public void DailyTasksPayTheirRewardOnce()
        {
            string account = Start(u =>
            {
                // Five views and 300 of online time make the first online task and the diamond
                // task claimable, but not the second ad milestone.
                u.activeTaskWatchVideo.watchTimes = 5;
                u.activeTasksOnlineTime.onlineTime = 300;
            });
            Click(Buttons + "rightSideBtns/activeTaskBtn");
            const string View = Layer + "UIActiveTask/view/";
            const string Diamonds = View + "task/mask/content/UIActiveTaskItem[1]/Bg/";
            RunUntil(() => GameObject.Find(Diamonds + "name") != null);
            Run(1);
            Assert.Equal("免费领钻石", Text(Diamonds + "name"));
            Assert.Equal("累计观看视频（已观看5次）", Text(View + "watchAdVideoTimes/Progress/watchTimes"));

            const string Online = View + "task/mask/content/UIActiveTaskItem[0]/Bg/";
            Click(Online + "TaskBtn");
            RunUntil(() => GameObject.Find(Online + "name")?.GetComponent<UnityEngine.UI.Text>().text == "在线30分钟");
            // After a claim the row moves on to the next online task, whose button stays disabled
            // until it is earned.
            Assert.False(Find(Online + "TaskBtn").GetComponent<UnityEngine.UI.Button>().interactable);
            Run(1);
            Click(Diamonds + "TaskBtn");
            // The diamond task's reward takes the seashells from 20 to 35.
            RunUntil(() => Text(Bar + "SeashellCurrencyBgImg/SeashellTxt") == "35");
            RunUntil(() => GameObject.Find(Diamonds + "TaskBtn/Text")?.GetComponent<UnityEngine.UI.Text>().text == "已领取");
            Assert.False(Find(Diamonds + "TaskBtn").GetComponent<UnityEngine.UI.Button>().interactable);

            const string Milestone = View + "watchAdVideoTimes/Progress/taskParent/UIAdVideoTimesItem";
            // Engine.Click returns false here because the second milestone is not reached at five
            // views.
            Assert.False(Engine.Click(Find(Milestone + "[1]/icon")));
            Click(Milestone + "[0]/icon");
            RunUntil(() => GameObject.Find(Milestone + "[0]/finish") != null);
            // The lock keeps the server from changing the account while these four checks read it.
            lock (Server.Gate)
            {
                Assert.Equal(new List<long> { 11 }, User(account).activeTasksOnlineTime.receiveTasks);
                Assert.Equal(new List<long> { 21 }, User(account).activeTaskReceiveCurrency[0].receiveTasks);
                Assert.Equal(new List<long> { 51 }, User(account).activeTaskWatchVideo.receiveTasks);
                Assert.Contains(User(account).listShelvesItem, t => t.lId == 231);
            }
        }

        [Fact]
        public void SignInStampsTodayAndRefusesItTwice()
        {
            string account = Start();
            Click(Buttons + "rightSideBtns/signInBtn");
            const string Days = Layer + "UISignIn/view/signInParent/";
            RunUntil(() => GameObject.Find(Layer + "UISignIn/view/SignInTip/signInTip") != null);
            Run(1);
            Click(Days + "0");
            RunUntil(() => Text(Bar + "SeashellCurrencyBgImg/SeashellTxt") == "25");
            Assert.NotNull(GameObject.Find(Days + "0/finishAnim"));
            Assert.Null(GameObject.Find(Layer + "UISignIn/view/SignInTip/signInTip"));

            Click(Days + "0");
            Shows("\"这一天已经签到过了\"");
            Click(Days + "1");
            Shows("\"还没到这一天的签到时间\"");
            Assert.Equal(25, User(account).nSeashellCurrency);
            Assert.Equal(1, User(account).activeTasksSingnIn.signInTimes);
        }

        [Fact]
        public void MainTaskPaysSilverAndGoOpensTheBuilding()
        {
            string account = Start(u => u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 1, curBuildingLevel = 1 }));
            // The GM panel's reward-animation toggle off (on, then off: it starts off here).
            Click(Bar + "setBtn");
            Click(Bar + "setPlanel/receive");
            Click(Bar + "setPlanel/receive");
            // Clicking the panel itself closes the GM panel, as the GM test checks.
            Click(Bar + "setPlanel");
            Click(Buttons + "bottomBtnList/mainTaskBtn");
            const string Rows = Layer + "UIMainTask/view/task/mask/content/UIMainTaskItem";
            RunUntil(() => GameObject.Find(Rows + "[2]") != null);
            Run(1);
            Assert.Equal("领取奖励", Text(Rows + "[1]/Bg/TaskBtn/Text"));
            Click(Rows + "[1]/Bg/TaskBtn");
            // Silver starts at 0, so the claimed task's reward is the 100 shown.
            RunUntil(() => Text(Bar + "SilverCurrencyBgImg/SilverTxt") == "100");
            RunUntil(() => GameObject.Find(Rows + "[2]/Bg/name")?.GetComponent<UnityEngine.UI.Text>().text == "建造猪圈");
            // The claimed task's id leaves the list and the next one joins it.
            Assert.Equal(new List<long> { 1, 3, 4 }, User(account).mainTask.curMainTasksId);

            Assert.Equal("前往", Text(Rows + "[0]/Bg/TaskBtn/Text"));
            Click(Rows + "[0]/Bg/TaskBtn");
            // The go button opens the building screen on building 2 and closes the task list.
            RunUntil(() => UI("UIOperationBuilding")?.GetComponent<UIOperationBuildingComponent>().curBuildingId == 2);
            Assert.Null(GameObject.Find(Layer + "UIMainTask"));
        }

        [Fact]
        public void OfflineEarningsArePaidTwiceAfterAnAd()
        {
            string account = Start(u =>
            {
                Shop(u);
                // Five hours away, but the panel shows two: the time is capped at 7200 s for this
                // level, so 120 minutes × 100 silver = 12000, shown as 12.0K.
                u.lLaseLineTmmeStamp = TimeFunc.GetTimeStamp() - 5 * 3600 * 1000;
            });
            const string Panel = Layer + "UIOfflineEarnings/bg/";
            RunUntil(() => GameObject.Find(Panel + "valueBg/value") != null);
            Run(1);
            Assert.Equal("2小时", Text(Panel + "offlineTimeIcon/bg/value"));
            Assert.Equal("12.0K", Text(Panel + "valueBg/value"));
            Click(Panel + "DoubleReceiveBtn");
            // Doubling after the ad pays 24000, and the server's pending earnings drop to 0.
            RunUntil(() => Text(Bar + "SilverCurrencyBgImg/SilverTxt") == "24.0K");
            RunUntil(() => GameObject.Find(Layer + "UIOfflineEarnings") == null);
            Assert.Equal("0", User(account).OfflineEarnings);
        }

        [Fact]
        public void TutorialLeadsToTheShopAndSavesTheStep()
        {
            // The guide step comes from the unmodified data file, so this player starts the
            // tutorial that players built from PastTutorial skip.
            string account = Start(u => u.guideStep = new GameServer.Data(GameData).Get<UserInfo>("UserInfo").guideStep);
            Shows("太平洋海底的地壳变动");
            Click(Guide + "bg");
            Shows("村长委托我帮忙带领岛上的居民重建家园");
            Click(Guide + "bg");
            Shows("为恢复海岛往日的繁荣");
            // The build button stays hidden until the guide reaches the step that reveals it.
            Assert.Null(GameObject.Find(Buttons + "bottomBtnList/buidlingBtn"));
            Click(Guide + "btn");
            Shows("\"点击建造\"");
            Assert.NotNull(GameObject.Find(Buttons + "bottomBtnList/buidlingBtn"));
            Assert.NotNull(GameObject.Find(Layer + "UIStatusBar/GuideMask"));
            Click(Guide + "btn");
            Shows("\"点击前往解锁\"");
            Click(Guide + "btn");
            Shows("\"点击解锁\"");
            Click(Guide + "btn");
            // The server saves guide step 1001 after the shop is unlocked.
            RunUntil(() => User(account).guideStep == 1001);
            Shows("店铺终于开起来了");

            // On the board the guide merges 101, 102 and 103, taps the 104 for a 111 to merge,
            // then hands in the order it points at: the new player's villager order, worth 2 stars.
            Click(Guide + "btn");
            Shows("完成订单");
            Click(Guide + "bg");
            Shows("相同的物品可以合成");
            foreach (int from in new[] { 30, 32, 39 })
            {
                Drag(Item(from), Cell(31));
                Run(1);
            }
            // The 104 makes one of its goods at random: the guide asks for taps until a 111 is made.
            while (Text(Guide + "dialog/text") != "又有可合成的物品了")
            {
                Click(Guide + "btn");
                Run(1);
            }
            // Reads the client cache for the 111 that is not already on cell 40, the one the taps
            // just made, wherever it landed.
            int made = Cache.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lId == 111 && t.lattice != 40).lattice;
            Drag(Item(made), Cell(40));
            Shows("可以完成任务了，点击提交");
            Click(Guide + "btn");
            RunUntil(() => Text(Bar + "StarsBgImg/StarsTxt") == "2");
            Shows("有星星就可以");
        }

        [Fact]
        public void RewardedAdRefillsStaminaAndCountsTheView()
        {
            string account = Start();
            OpenRefill();
            // The count of ad views left today, read before the first view.
            Assert.Equal("剩余3次", Text(Refill + "watchVideo/videoBtn/times"));
            Click(Refill + "watchVideo/videoBtn");
            RunUntil(() => Text(Bar + "StaminaBgImg/StaminaTxt") == "130");
            // The client cache counts the view first; the server copy is then read under the lock.
            RunUntil(() => Cache.Instance.userInfoCache.userInfo.activeTaskWatchVideo.watchTimes == 1);
            lock (Server.Gate)
            {
                Assert.Equal(1, User(account).activeTaskWatchVideo.watchTimes);
                // The view completes currency task 31 and moves the task line on to 32.
                Assert.Equal(new List<long> { 31 }, User(account).activeTaskReceiveCurrency[1].receiveTasks);
                Assert.Equal(32, User(account).activeTaskReceiveCurrency[1].curTaskId);
            }
        }

        [Fact]
        public void GmPanelUnlocksBuildingsAndGivesItems()
        {
            string account = Start();
            Click(Bar + "setBtn");
            Click(Bar + "setPlanel/buildingUnlock");
            // The GM unlock brings the account to 22 building unlocks in the client cache.
            RunUntil(() => Cache.Instance.userInfoCache.userInfo.userBuilderUnlocks.Count == 22);
            Click(Bar + "setPlanel/addStar");
            RunUntil(() => UIStatusbarCompent.Instance.StarsTxt.text == "100");
            Find(Bar + "setPlanel/InputField").GetComponent<UnityEngine.UI.InputField>().text = "231";
            Click(Bar + "setPlanel/getInput");
            RunUntil(() => Cache.Instance.userInfoCache.userInfo.listShelvesItem.Exists(t => t.lId == 231));
            Find(Bar + "setPlanel/InputField").GetComponent<UnityEngine.UI.InputField>().text = "9";
            Click(Bar + "setPlanel/getInput");
            // Id 9 is refused with a toast instead of an item.
            Shows("\"无效id\"");
            Click(Bar + "setPlanel");
            Assert.Null(GameObject.Find(Bar + "setPlanel"));
            lock (Server.Gate)
            {
                Assert.Equal(22, User(account).userBuilderUnlocks.Count);
                // Besides the unlocks, the GM action sets the sell goods, 10 guard attacks and 300
                // silver a minute on the server.
                Assert.Equal(new List<long> { 1, 10, 4, 7 }, User(account).userUnlockBuildingSellGoods);
                Assert.Equal(10, User(account).guardAttackTimes);
                Assert.Equal(100, User(account).stars);
                Assert.Equal("300", User(account).eachMinSilver);
            }
        }

        // Rules: the day check (the sign-in moves to the next day only on a new day) and MiaoToValue.
        [Fact]
        public void DayCheckAndDurationText()
        {
            long now = TimeFunc.GetTimeStamp();
            Assert.True(TimeFunc.CheckTimeDay(now));
            // Exactly one day ago is not today, so the check fails.
            Assert.False(TimeFunc.CheckTimeDay(now - Day));
            // 90061 s = 86400 (1 day) + 3600 + 60 + 1; with a day present the smaller units are
            // padded to two digits.
            Assert.Equal("1天01小时01分钟01秒", TimeFunc.MiaoToValue(90061));
            // 7800 s = 7200 + 600: two hours ten minutes, and the zero seconds are left out.
            Assert.Equal("2小时10分钟", TimeFunc.MiaoToValue(7800));
            Assert.Equal("59秒", TimeFunc.MiaoToValue(59));
        }

        // Rules: the offline time is capped at 7200 s plus the level's bonus and raised by
        // offlineEarningsLevel percent; less than a minute away earns nothing.
        [Fact]
        public void OfflineTimeIsCappedByTheLevel()
        {
            string account = Start(u =>
            {
                Shop(u);
                u.userLevel = 3;
                u.offlineEarningsLevel = 10;
                // A day away is far past the cap: level 3 allows 8400 s (shown as 2小时20分钟), 140
                // minutes × 100 silver = 14000, raised by 10 percent to 15400.
                u.lLaseLineTmmeStamp = TimeFunc.GetTimeStamp() - Day;
            });
            const string Panel = Layer + "UIOfflineEarnings/bg/";
            RunUntil(() => GameObject.Find(Panel + "valueBg/value") != null);
            Run(1);
            Assert.Equal("2小时20分钟", Text(Panel + "offlineTimeIcon/bg/value"));
            Assert.Equal("15400", User(account).OfflineEarnings);
            Click(Panel + "ReceiveBtn");
            RunUntil(() => User(account).nSilverCurrency == "15400");

            // A second Start ends this session and logs in a new account 59 s after its last login
            // time.
            string back = Start(u =>
            {
                Shop(u);
                u.lLaseLineTmmeStamp = TimeFunc.GetTimeStamp() - 59000;
            });
            Run(1);
            // Under a minute away nothing is credited and the panel never opens.
            Assert.Equal("0", User(back).OfflineEarnings);
            Assert.Null(UI("UIOfflineEarnings"));
        }

        // Rules: a second ad within 30 s only shows the cool-down; once the 30 s are over it plays.
        [Fact]
        public void AdsCoolDownForThirtySeconds()
        {
            string account = Start();
            int rewards = 0;
            // Start reset lastShowAdTime to 0, so this first ad plays without a cool-down.
            MelravanGameHelper.ShowRewardAd(() => rewards++);
            RunUntil(() => rewards == 1);
            MelravanGameHelper.ShowRewardAd(() => rewards++);
            Shows("广告冷却中,请在");
            Run(1);
            Assert.Equal(1, rewards);
            // Moving the last ad time back 30 s passes the cool-down without waiting.
            MelravanGameHelper.lastShowAdTime -= 30000;
            MelravanGameHelper.ShowRewardAd(() => rewards++);
            RunUntil(() => rewards == 2);
            // Both played ads reach the server's view count; the refused one does not.
            RunUntil(() => User(account).activeTaskWatchVideo.watchTimes == 2);
        }
    }
}
