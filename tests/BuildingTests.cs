/*
 * Drives the game client through its building screens by clicking UI paths and waiting on frames,
 * then checks both the texts on screen and the user record that Server keeps. Each test begins
 * with Start, which can take a setup action that seeds the user (silver, buildings from Built,
 * goods, stars) and returns the account key later passed to User(account). The private helpers
 * build hierarchy paths from the panel constants and wrap Session's RunUntil, so every click or
 * check waits until the UI can answer. A sequence usually waits on one text with TextIs or Shows,
 * then asserts the neighbouring texts directly once the panel is known to be filled.
 */
using System.Collections.Generic;
using ClientProtocol;
using UnityEngine;
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    /// <summary>
    /// The buildings, from the start, against the stand-in server: unlocking from the
    /// plot, upgrades, goods research, the statue's wishes, sales slots and the building list.
    /// </summary>
    public class BuildingTests
    {
        /// <summary>
        /// Root of the building panel; Lock, Shop and Facility below it are the locked-plot view,
        /// the goods shop view and the view used for the inn and pond, which sell nothing.
        /// </summary>
        private const string Panel = Layer + "UIOperationBuilding/Bg/";
        private const string Lock = Panel + "lockContent/";
        private const string Shop = Panel + "ContentBg/bg/";
        private const string Facility = Panel + "unsellContent/bg/date/profit/";
        private const string Wishes = Panel + "StatueContent/bg/taskPanel/taskParent/mask/content";
        private const string Slots = Layer + "UIOperationBuildingManage/Bg/ContentBg/buildingManage/AddSaleCount/mask/content";
        /// <summary>
        /// The reward card sits under UIMax, not under Layer, so it has a full path of its own.
        /// </summary>
        private const string Card = "/Global/UI/UIMax/MessageAnimBox/view/";

        private static string Plot(long id)
        {
            // The id is padded to two digits, so Plot(2) gives ".../Place_02/..." and Plot(15)
            // gives ".../Place_15/..."; the path ends at that plot's unlock button.
            return Layer + "UIWorld/Viewport/Content/World/building/Place_" + id.ToString("00") + "/UnlockBuilding/buildingCanvas/Button";
        }

        /// <summary>
        /// An unlocked building at its first levels, as the server unlocks it.
        /// </summary>
        private static UserBuilderUnlock Built(long id)
        {
            // Times are in milliseconds as the panel shows them: one productivity level later,
            // 4500 reads as "4.5秒".
            return new UserBuilderUnlock { lId = id, curBuildingLevel = 1, sellLevel = 1, lockLevel = 1, profitLevel = 1, productivityLevel = 1, salespersonLevel = 1, curSaleCount = 1, fabricateTime = 5000, sellTime = 5000 };
        }

        /// <summary>
        /// Clicks once the object is there and takes clicks (panels take none while they open).
        /// </summary>
        private static void Press(string path)
        {
            // Engine.Click's result ends the wait, so RunUntil keeps stepping frames until the
            // object exists and accepts the click; GameObject.Find runs again on every try because
            // the panel may not exist yet.
            RunUntil(() => Engine.Click(GameObject.Find(path)));
            // The extra tenth of a second lets the click's handlers run before the caller's next
            // wait or assert.
            Run(0.1f);
        }

        private static void Press(GameObject go)
        {
            // Used for list rows found by Row, whose paths are not fixed; the object is kept as
            // given, so it must already exist.
            RunUntil(() => Engine.Click(go));
            Run(0.1f);
        }

        private static void Shows(string text)
        {
            // Quotes around the text make this a whole-text match, so a longer message that merely
            // contains it does not count; a matching toast still on screen from earlier also
            // counts.
            RunUntil(() => Engine.Print(null).Contains("\"" + text + "\""));
        }

        private static void TextIs(string path, string text)
        {
            // With ?. an object that is not created yet compares as null, so the wait goes on
            // instead of throwing.
            RunUntil(() => GameObject.Find(path)?.GetComponent<UnityEngine.UI.Text>().text == text);
        }

        /// <summary>
        /// The child of a list whose texts include text.
        /// </summary>
        private static GameObject Row(string list, string text)
        {
            // Children are scanned in order and the first whose printout has a text equal to the
            // given one is returned; with no match the result is null, which callers either wait
            // out with ?. or RunUntil.
            Transform parent = Find(list).transform;
            for (int i = 0; i < parent.childCount; i++)
            {
                if (Engine.Print(parent.GetChild(i).gameObject).Contains("\"" + text + "\""))
                {
                    return parent.GetChild(i).gameObject;
                }
            }
            return null;
        }

        [Fact]
        public void UnlockingTheRiceFieldPlotBuildsItWithItsShelfAndShowsItsCards()
        {
            string account = Start();
            // Plot 2 asks for village level 1 and 0 silver, so a new user can unlock it at once.
            Press(Plot(2));
            TextIs(Lock + "title/Text", "水稻田");
            Assert.Equal("村庄1级", Text(Lock + "need/userLevel/name"));
            Assert.Equal("0", Text(Lock + "need/needSilvel/needValue"));
            Press(Lock + "unlockBtn");
            TextIs(Card + "detail/name", "水稻田");
            // Unlocking plot 2 also builds plot 3: both lose their empty-plot image, and the
            // server lists ids 2 and 3 in that order.
            Assert.Null(GameObject.Find(Plot(2) + "/nullImg"));
            Assert.Null(GameObject.Find(Plot(3) + "/nullImg"));
            TextIs(Layer + "UIMain/RightTopSide/StartTask/mask/view/value", "建造水稻田(1/1)");
            // Closing the first card brings up the next one, a reward of 2.
            Press(Card + "okBtn");
            TextIs(Card + "detail/name", "车轮");
            Assert.Equal("2", Text(Card + "rewardPanel/IconBg/count"));

            // Server state is read under Server.Gate, so the lists are not read while the server
            // is changing them.
            lock (Server.Gate)
            {
                Assert.Equal(new long[] { 2, 3 }, User(account).userBuilderUnlocks.ConvertAll(t => t.lId));
                Assert.Equal(new List<long> { 1 }, User(account).userUnlockBuildingSellGoods);
                // This single unlock adds two shelf entries with lId 101 and one count to the 建造商店
                // task.
                Assert.Equal(2, User(account).listShelvesItem.FindAll(t => t.lId == 101).Count);
                Assert.Equal(1, Server.Accounts[account].TaskRecord.listTaskRecord.Find(t => t.eType == TaskType.建造商店).nCount);
            }
            // RunUntil is used because the cached per-minute silver changes after the replies
            // above; with the rice field built it reaches 100.
            RunUntil(() => Cache.Instance.userInfoCache.userInfo.eachMinSilver == "100");
        }

        [Fact]
        public void UnlockShortfallsLeadToTheirShortcuts()
        {
            // Silver is set high enough never to be the shortfall, and the rating starts at 0, so
            // only rating and level block the next plots.
            Start(u =>
            {
                u.nSilverCurrency = "100000";
                u.userBuilderUnlocks.Add(Built(2));
                u.userUnlockBuildingSellGoods.Add(1);
                u.stars = 1;
            });
            // Rating 0 of 2 for the pig pen: the button refuses, the shortcut goes to the cheapest
            // upgrade (the rice field's selling, 40) and its finger upgrades it.
            Press(Plot(4));
            TextIs(Lock + "need/lastBuildingLevel/nameAndValue", "建筑总评分2");
            Assert.NotNull(GameObject.Find(Lock + "need/lastBuildingLevel/unFinish/moveBtn"));
            Press(Lock + "unlockBtn");
            Shows("建筑评分不足");
            Press(Lock + "need/lastBuildingLevel/unFinish/moveBtn");
            TextIs(Shop + "detail/detailValue/name", "水稻田");
            // A second passes so the guide finger appears before its button is pressed.
            Run(1);
            Press(Layer + "UIGuide/btn");
            // Selling level 2 shows that the guide's press carried out a real upgrade.
            TextIs(Shop + "date/sell/level/value", "2");
            Press(Panel + "ContentBg/CloseBtn");

            // Village level 1 of 2 for the mill, without the experience to level up: the shortcut
            // goes to the cheapest research and its finger researches it.
            Press(Plot(5));
            TextIs(Lock + "need/userLevel/name", "村庄2级");
            Press(Lock + "need/userLevel/unFinish/moveBtn");
            TextIs(Shop + "detail/detailValue/name", "水稻田");
            Run(1);
            Press(Layer + "UIGuide/btn");
            // The 米饭 card is the researched goods' card, which confirms that the shortcut led to
            // research and not to an unlock.
            TextIs(Card + "detail/name", "米饭");

            // With exactly the experience needed (20), the shortcut opens the level-up window.
            Start(u => u.userExperience = 20);
            Press(Plot(5));
            Press(Lock + "need/userLevel/unFinish/moveBtn");
            // The window opening with exactly 20 shows that the boundary value is enough to level
            // up.
            RunUntil(() => UI("UIUserLevelInfo") != null);
        }

        [Fact]
        public void UpgradesRaiseProfitProductionAndSellingForSilver()
        {
            string account = Start(u =>
            {
                // Starting from 1000 silver makes every cost visible in the balance.
                u.nSilverCurrency = "1000";
                u.attractVisitorsBaseNum = 0;
                u.userBuilderUnlocks.Add(Built(2));
                u.userUnlockBuildingSellGoods.Add(1);
            });
            Press(Plot(2));
            // Profit level 1 sells at 10 and costs 50 to raise; level 2 sells at 15 (+5), and the
            // next step costs 150.
            TextIs(Shop + "date/profit/upBtn/value", "50");
            Assert.Equal("10", Text(Shop + "date/profit/curPrice/value"));
            Press(Shop + "date/profit/upBtn");
            TextIs(Shop + "date/profit/level/value", "2");
            Assert.Equal("15", Text(Shop + "date/profit/curPrice/value"));
            Assert.Equal("+5", Text(Shop + "date/profit/upgrandeEffect/Text"));
            Assert.Equal("150", Text(Shop + "date/profit/upBtn/value"));
            // 1000 − 50 = 950 silver, and each upgrade adds one to the building rating.
            Assert.Equal("950", Text(Bar + "SilverCurrencyBgImg/SilverTxt"));
            Assert.Equal("1", Text(Bar + "BuildingRatingBgImg/BuildingRatingTxt"));

            Press(Shop + "date/productivity/upBtn");
            TextIs(Shop + "date/productivity/curTime/value", "4.5秒");
            Assert.Equal("-0.5秒", Text(Shop + "date/productivity/upgrandeEffect/Text"));
            Press(Shop + "date/sell/upBtn");
            TextIs(Shop + "date/sell/curTime/value", "4.5秒");
            // 10 experience an upgrade: the third passes level 1's 20.
            Assert.Equal("2", Text(Shop + "detail/detailValue/Level/curLevel/value"));
            // The two time upgrades cost 40 each: 1000 − 50 − 40 − 40 = 870, and three upgrades
            // give rating 3.
            Assert.Equal("870", Text(Bar + "SilverCurrencyBgImg/SilverTxt"));
            Assert.Equal("3", Text(Bar + "BuildingRatingBgImg/BuildingRatingTxt"));
            lock (Server.Gate)
            {
                UserBuilderUnlock b = User(account).userBuilderUnlocks.Find(t => t.lId == 2);
                // Three upgrades give 30 experience; reaching level 2 takes 20, which leaves
                // curExperiece at 10.
                Assert.Equal((2, 2, 2, 4500L, 4500L, 2, 10L), (b.profitLevel, b.productivityLevel, b.salespersonLevel, b.fabricateTime, b.sellTime, b.curBuildingLevel, b.curExperiece));
                Assert.Equal("870", User(account).nSilverCurrency);
                Assert.Equal(3, User(account).buildingRating);
            }
        }

        [Fact]
        public void HoldingAnUpgradeButtonRepeatsIt()
        {
            string account = Start(u =>
            {
                u.nSilverCurrency = "100000";
                u.userBuilderUnlocks.Add(Built(2));
                u.userUnlockBuildingSellGoods.Add(1);
            });
            Press(Plot(2));
            TextIs(Shop + "date/productivity/level/value", "1");
            // Held down, the button is drawn smaller; after 0.8 s it repeats until the top level.
            Engine.Hold(Find(Shop + "date/productivity/upBtn"), true);
            // Four repeats take productivity from level 1 to level 5, where the button reads MAX.
            TextIs(Shop + "date/productivity/upBtn/value", "MAX");
            Assert.Equal("5", Text(Shop + "date/productivity/level/value"));
            // The server record agrees with the panel at level 5.
            Assert.Equal(5, User(account).userBuilderUnlocks.Find(t => t.lId == 2).productivityLevel);
        }

        [Fact]
        public void UpgradeCostsFollowTheRowsByLevelUpToTheMaxLevel()
        {
            // The beehive costs twice the rows (needMoreTimes 2).
            string account = Start(u =>
            {
                u.nSilverCurrency = "100000";
                u.attractVisitorsBaseNum = 0;
                u.userBuilderUnlocks.Add(Built(6));
                u.userUnlockBuildingSellGoods.Add(10);
            });
            // Each cost here is the rice field's doubled: profit 50, 150, 400 become 100, 300,
            // 800, and productivity 40, 120, 300, 800 become 80, 240, 600, 1600.
            Press(Plot(6));
            // Profit stops at its goods' level cap (3), which the server keeps to.
            TextIs(Shop + "date/profit/upBtn/value", "100");
            Press(Shop + "date/profit/upBtn");
            TextIs(Shop + "date/profit/upBtn/value", "300");
            Press(Shop + "date/profit/upBtn");
            TextIs(Shop + "date/profit/level/value", "3");
            // Level 3 still shows a next cost, 800, although the press is refused at the cap.
            Assert.Equal("800", Text(Shop + "date/profit/upBtn/value"));
            Press(Shop + "date/profit/upBtn");
            Shows("已达最大等级");
            Assert.Equal(3, User(account).userBuilderUnlocks.Find(t => t.lId == 6).profitLevel);
            // Shows would also match a toast that is still on screen, so time passes before the
            // same message is checked again.
            Run(2);

            foreach (string cost in new[] { "80", "240", "600", "1.60K" })
            {
                // Each label is waited for before its press, so each step starts from the updated
                // cost.
                TextIs(Shop + "date/productivity/upBtn/value", cost);
                Press(Shop + "date/productivity/upBtn");
            }
            TextIs(Shop + "date/productivity/upBtn/value", "MAX");
            // Four levels take 0.5 s each off 5 s: 5000 − 4 × 500 = 3000 ms, shown as "3秒".
            Assert.Equal("3秒", Text(Shop + "date/productivity/curTime/value"));
            // Spent 100 + 300 + 80 + 240 + 600 + 1600 = 2920, so 100000 − 2920 = 97080; the bar
            // cuts it to three figures, "97.0K", rather than rounding, just as 1600 shows as
            // "1.60K".
            Assert.Equal("97.0K", Text(Bar + "SilverCurrencyBgImg/SilverTxt"));
            Assert.Equal("97080", User(account).nSilverCurrency);
            Run(2);
            Press(Shop + "date/productivity/upBtn");
            Shows("已达最大等级");
            Run(2);
        }

        [Fact]
        public void InnAndPondHaveOneUpgradeEach()
        {
            string account = Start(u =>
            {
                u.nSilverCurrency = "100000";
                u.userBuilderUnlocks.Add(Built(2));
                u.userUnlockBuildingSellGoods.Add(1);
                u.userBuilderUnlocks.Add(Built(8));
                UserBuilderUnlock pond = Built(15);
                // The chained assignment sets both the building level and the profit level to 4.
                pond.curBuildingLevel = pond.profitLevel = 4;
                u.userBuilderUnlocks.Add(pond);
            });
            Press(Plot(8));
            // The inn's offline bonus goes from 0% to 10% for 1.00K, and its next level costs
            // 3.00K.
            TextIs(Facility + "popularity", "增加离线收益：0%");
            Assert.Equal("1.00K", Text(Facility + "upBtn/value"));
            Press(Facility + "upBtn");
            TextIs(Facility + "popularity", "增加离线收益：10%");
            Assert.Equal("2", Text(Facility + "level/value"));
            Assert.Equal("3.00K", Text(Facility + "upBtn/value"));
            Press(Panel + "unsellContent/CloseBtn");

            // The pond at level 4 of 5: one more brings 10 more visitors a minute, and the rice
            // field sells 12 a minute of them at 10 silver.
            Press(Plot(15));
            TextIs(Facility + "popularity", "当前客流量：10人/分钟");
            Assert.Equal("40.0K", Text(Facility + "upBtn/value"));
            Press(Facility + "upBtn");
            TextIs(Facility + "popularity", "当前客流量：20人/分钟");
            Assert.Equal("MAX", Text(Facility + "upBtn/value"));
            RunUntil(() => Cache.Instance.userInfoCache.userInfo.eachMinSilver == "120");
            Assert.Equal(5, User(account).userBuilderUnlocks.Find(t => t.lId == 15).curBuildingLevel);
            // The server holds the visitors' base at 20 from the pond and the offline level at 10
            // from the inn's single upgrade.
            Assert.Equal((20, 10), (User(account).attractVisitorsBaseNum, User(account).offlineEarningsLevel));
        }

        [Fact]
        public void ResearchPaysStarsAndShortStarsOfferTheMergeBoard()
        {
            string account = Start(u =>
            {
                u.stars = 3;
                u.userBuilderUnlocks.Add(Built(2));
                u.userUnlockBuildingSellGoods.Add(1);
            });
            Press(Plot(2));
            // The next goods costs 1 of the 3 stars, leaving 2, and adds 10 experience and one
            // lockLevel.
            TextIs(Shop + "sellItem/panel/bottom/stars/Text", "1");
            Assert.Equal("研发", Text(Shop + "sellItem/panel/bottom/Text"));
            Press(Shop + "sellItem/panel/bottom");
            TextIs(Card + "detail/name", "米饭");
            Assert.Equal("研发成功增加10点经验", Text(Card + "detail/value"));
            Assert.Equal("2", Text(Shop + "sellItem/panel/curStar/value"));
            lock (Server.Gate)
            {
                Assert.Equal((2, 10, 2), (User(account).stars, User(account).userExperience, User(account).userBuilderUnlocks.Find(t => t.lId == 2).lockLevel));
                Assert.Equal(new List<long> { 1, 2 }, User(account).userUnlockBuildingSellGoods);
            }
            Press(Card + "okBtn");
            // The bar reads 10/20, which is the 10 gained toward level 1's 20.
            TextIs(Bar + "LevelAndExperience/ExpTxt", "10/20");

            // Sushi needs 5 stars.
            TextIs(Shop + "sellItem/panel/bottom/stars/Text", "5");
            // Sushi's 5 stars exceed the 2 left, so the press shows the shortfall and the lessTip
            // panel, whose button opens the merge board.
            Press(Shop + "sellItem/panel/bottom");
            Shows("星星不足");
            Assert.Equal("寿司", Text(Panel + "lessTip/bg/sellItemData/name"));
            Press(Panel + "lessTip/bg/ToInSynthesisBtn");
            RunUntil(() => UI("UISynthesis") != null);
        }

        [Fact]
        public void StatueWishesAreClaimedTakenAndRefreshed()
        {
            string account = Start(u =>
            {
                u.userBuilderUnlocks.Add(Built(16));
                // Wish ids 1, 2 and 3 give the three rows waited for below.
                u.userStatueWishTask.taskBaseId = new List<long> { 1, 2, 3 };
                // The vehicles wish, fulfilled on the board.
                u.listSynthesisTasks.Add(new SynthesisTask { taskId = 9, lBaseId = 2, taskType = SynthesisTaskType.许愿, finishCount = 2, needList = new List<SynthesisTaskNeed>(), rewards = new List<BaseSynthesisTaskReward>(), LimitTime = TimeFunc.GetTimeStamp() + 600000 });
            });
            Press(Plot(16));
            RunUntil(() => Find(Wishes).transform.childCount == 3);
            // Taking another wish is refused while the vehicles wish is still open.
            Press(Row(Wishes, "想要一些建筑材料").transform.Find("taskBtn/ReceiveBtn").gameObject);
            Shows("存在未完成或未领取奖励的许愿任务");
            GameObject vehicles = Row(Wishes, "想要一些载具");
            Assert.Equal("领取奖励", vehicles.transform.Find("taskBtn/ReceiveBtn/Text").GetComponent<UnityEngine.UI.Text>().text);
            // Claiming the reward marks task 9 as completed, adds shelf item 241 and drops id 2
            // from the wish list.
            Press(vehicles.transform.Find("taskBtn/ReceiveBtn").gameObject);
            Shows("领取成功");
            TextIs(Bar + "SeashellCurrencyBgImg/SeashellTxt", "28");
            lock (Server.Gate)
            {
                Assert.Equal(SynthesisTaskType.完成的许愿, User(account).listSynthesisTasks.Find(t => t.taskId == 9).taskType);
                Assert.Contains(User(account).listShelvesItem, t => t.lId == 241);
                Assert.Equal(new List<long> { 1, 3 }, User(account).userStatueWishTask.taskBaseId);
            }

            // The materials wish is taken: a timed 许愿 order for one material.
            RunUntil(() => Find(Wishes).transform.childCount == 2);
            Press(Row(Wishes, "想要一些建筑材料").transform.Find("taskBtn/ReceiveBtn").gameObject);
            // The ?. keeps the wait going while the row is missing; the go button shows once the
            // wish is taken.
            RunUntil(() => Row(Wishes, "想要一些建筑材料")?.transform.Find("taskBtn/gotoBtn").gameObject.activeSelf == true);
            SynthesisTask wish = User(account).listSynthesisTasks.Find(t => t.taskType == SynthesisTaskType.许愿);
            Assert.Equal(1, wish.lBaseId);
            // The one needed item can be any of 111, 112 or 113, so all three are accepted.
            Assert.Contains(wish.needList[0].itemId, new long[] { 111, 112, 113 });

            // The first refresh of the day is free, the next one follows an ad.
            Transform refresh = Find(Panel + "StatueContent/flushedBtn").transform;
            Assert.False(refresh.Find("videoIcon").gameObject.activeSelf);
            // The free refresh stamps updateTime with today and turns on the video icon, and the
            // taken wish 1 stays in the list.
            Press(Panel + "StatueContent/flushedBtn");
            Shows("刷新成功");
            Assert.True(TimeFunc.CheckTimeDay(User(account).userStatueWishTask.updateTime));
            Assert.True(refresh.Find("videoIcon").gameObject.activeSelf);
            Assert.Contains(1L, User(account).userStatueWishTask.taskBaseId);
            Run(2);
            Press(Panel + "StatueContent/flushedBtn");
            // The second refresh goes through an ad first: lastShowAdTime turns non-zero before
            // the success message.
            RunUntil(() => MelravanGameHelper.lastShowAdTime != 0);
            Shows("刷新成功");

            Press(Row(Wishes, "想要一些建筑材料").transform.Find("taskBtn/gotoBtn").gameObject);
            RunUntil(() => UI("UISynthesis") != null);
        }

        [Fact]
        public void ManagementOfficeSellsSalesSlotsForDiamonds()
        {
            string account = Start(u =>
            {
                u.guideStep = 1010;
                u.nSeashellCurrency = 25;
                UserBuilderUnlock rice = Built(2);
                // The rice field starts with 2 of its 4 sales slots.
                rice.curSaleCount = 2;
                u.userBuilderUnlocks.Add(rice);
                u.userBuilderUnlocks.Add(Built(6));
                u.userBuilderUnlocks.Add(Built(14));
            });
            // The guided first slot is free.
            Press(Plot(14));
            // The guided slot is free: the count goes from 2 to 3 and the diamonds stay at 25.
            Shows("管理处中可使用钻石增加已解锁建筑的销售位置(本次免费)");
            Press(Layer + "UIGuide/btn");
            Shows("购买成功");
            GameObject rice = Row(Slots, "为水稻田增加一个售货位置");
            Assert.Equal("店铺售位 3/4", rice.transform.Find("curCount/value").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(25, User(account).nSeashellCurrency);
            Press(Layer + "UIGuide/btn");

            Press(Plot(14));
            RunUntil(() => Row(Slots, "店铺售位 3/4") != null);
            rice = Row(Slots, "为水稻田增加一个售货位置");
            Assert.Equal("20", rice.transform.Find("buyBtn/icon/Text").GetComponent<UnityEngine.UI.Text>().text);
            // Short of diamonds, then with them, the button still buys.
            Cache.Instance.userInfoCache.userInfo.nSeashellCurrency = 15;
            Press(rice.transform.Find("buyBtn").gameObject);
            Shows("钻石不足");
            Cache.Instance.userInfoCache.userInfo.nSeashellCurrency = 25;
            Press(rice.transform.Find("buyBtn").gameObject);
            // 25 − 20 = 5 diamonds, and the fourth slot fills the building, which swaps the buy
            // button for maxLevel.
            TextIs(Bar + "SeashellCurrencyBgImg/SeashellTxt", "5");
            Assert.Equal("店铺售位 4/4", rice.transform.Find("curCount/value").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(rice.transform.Find("maxLevel").gameObject.activeSelf);
            Assert.False(rice.transform.Find("buyBtn").gameObject.activeSelf);
            Assert.Equal(4, User(account).userBuilderUnlocks.Find(t => t.lId == 2).curSaleCount);
        }

        [Fact]
        public void BuildingListGoesToTheBuildingsPanel()
        {
            Start(u => { u.buildingRating = 3; u.userBuilderUnlocks.Add(Built(2)); });
            Press(Layer + "UIMain/ButtonsList/bottomBtnList/buidlingBtn");
            string list = Layer + "UIBuildingStats/view/buidling/mask/content";
            // The test waits until all 20 rows exist before it reads any of them.
            RunUntil(() => GameObject.Find(list)?.transform.childCount == 20);
            Transform rice = Find(list).transform.GetChild(0);
            Assert.Equal("水稻田", rice.Find("name").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(rice.Find("sellData").gameObject.activeSelf);
            // Row 0 is the built rice field, the only row that shows its sell data with profit 10.
            Assert.Equal("利润:10", rice.Find("sellData/prize").GetComponent<UnityEngine.UI.Text>().text);
            GameObject pond = Row(list, "池塘");
            Assert.Equal("建筑总评分16", pond.transform.Find("detail/unfinish/lastBuilding/bg/Text").GetComponent<UnityEngine.UI.Text>().text);
            // The pond needs rating 16 against the seeded 3, so it is marked cantUnlock, yet its
            // button still opens the lock panel and closes the list.
            Assert.True(pond.transform.Find("cantUnlock").gameObject.activeSelf);
            Press(pond.transform.Find("moveOutBtn").gameObject);
            TextIs(Lock + "title/Text", "池塘");
            Assert.Null(GameObject.Find(Layer + "UIBuildingStats"));
        }
    }
}
