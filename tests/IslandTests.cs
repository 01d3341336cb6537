/*
 * Exercises the island game end to end with xUnit. Each fact calls Start with a callback that
 * edits the user record u, advances game time with Run and RunUntil, and then checks three things:
 * the scene by object path, the client cache through Me, and the server's record through User and
 * Silver. Edits to server accounts are made inside lock (Server.Gate). Paths come from the
 * constant prefixes below, so renaming one object in the UI hierarchy breaks many facts at once.
 * The last facts check the rules underneath: string arithmetic and the thief and review
 * multipliers on a sale.
 */
using System.Collections.Generic;
using System.Linq;
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    /// <summary>
    /// The island: pushes and the banner, the hub, the map, shops, visitors, reviews, litter, raids,
    /// the guard tower, the caravan, the speed-up and the villagers; then the rules they rest on.
    /// </summary>
    public class IslandTests
    {
        /// <summary>
        /// W is the prefix for objects in the scrolling world, such as buildings, players and
        /// twigs. M and the prefixes built on it point into the main HUD. Raider is the tap target
        /// of whichever special role is present, so the same path serves both the thief and the
        /// boar.
        /// </summary>
        private const string W = Layer + "UIWorld/Viewport/Content/World/";
        private const string M = Layer + "UIMain/";
        private const string Buttons = M + "ButtonsList/";
        private const string Tips = Buttons + "specialTip/";
        private const string Raider = W + "PlayerParent/SpecialRole/Btn";

        /// <summary>
        /// The client's cached user. User(account) reads the server's record instead, and comparing
        /// the two (as the guard tower fact does) shows when a change has reached both.
        /// </summary>
        private static UserInfo Me => Cache.Instance.userInfoCache.userInfo;

        // A shop as the server keeps it; with no sales places it sells nothing but still earns the silver rate.
        private static UserBuilderUnlock Shop(long id, int sales = 0, long time = 5000)
        {
            // Sets the building level and every upgrade level to 1, and uses one time for both
            // fabricateTime and sellTime. The default 5000 matches the production gap of about
            // five seconds that the stock fact measures, while facts that want quick sales pass
            // 100.
            return new UserBuilderUnlock { lId = id, curSaleCount = sales, curBuildingLevel = 1, sellLevel = 1, lockLevel = 1, profitLevel = 1, productivityLevel = 1, salespersonLevel = 1, fabricateTime = time, sellTime = time };
        }

        private static string Plot(long id)
        {
            // The :00 format pads the id to two digits, so 2 gives Place_02 and 14 gives Place_14.
            return W + $"building/Place_{id:00}/UnlockBuilding/buildingCanvas/Button";
        }

        private static string Silver(string account)
        {
            // Takes Server.Gate so this read cannot interleave with code holding that lock. The
            // value is a decimal string, so the facts compare it as text.
            lock (Server.Gate)
            {
                return User(account).nSilverCurrency;
            }
        }

        [Fact]
        public void AnAnnouncementScrollsAcrossTheBannerAndTheMinuteRateComesOnEntry()
        {
            // Shop(2) alone yields a minute rate of "100". The twig fact, with the same shop,
            // expects a sweep to pay exactly this.
            string account = Start(u => u.userBuilderUnlocks.Add(Shop(2)));
            Assert.Equal("100", Me.eachMinSilver);
            lock (Server.Gate)
            {
                GameServer.Player p = Server.Accounts[account];
                // Both announcement fields are changed under the lock. The fact then expects the
                // banner to appear with the welcome text and to be gone after 60 more seconds.
                p.Announced = p.Game;
                p.NextAnnouncement = 1;
            }
            const string banner = "/Global/UI/LayerTop/UISystemMessage/Image/Text";
            RunUntil(() => GameObject.Find(banner) != null);
            Assert.Equal("欢迎来到小岛,经营好你的店铺吧!", Text(banner));
            Run(60);
            Assert.Null(GameObject.Find(banner));
        }

        [Fact]
        public void HubButtonsOpenTheirPanelsRedDotsFollowTheirRulesAndTheSliderZooms()
        {
            Start(u =>
            {
                u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 1 });
                u.activeTasksOnlineTime.onlineTime = 300;
            });
            // With one unlocked building and 300 of online time, these four buttons must show a
            // red dot and the email button must not.
            foreach (string dot in new[] { "bottomBtnList/mainTaskBtn", "bottomBtnList/buidlingBtn", "rightSideBtns/activeTaskBtn", "rightSideBtns/signInBtn" })
            {
                Assert.NotNull(GameObject.Find(Buttons + dot + "/redPoint"));
            }
            Assert.Null(GameObject.Find(Buttons + "rightSideBtns/emailBtn/redPoint"));
            string[] panels =
            {
                "bottomBtnList/buidlingBtn UIBuildingStats", "bottomBtnList/ratingBtn UIRating", "bottomBtnList/mainTaskBtn UIMainTask",
                "rightSideBtns/goodsAtlasBtn UICollection", "rightSideBtns/activeTaskBtn UIActiveTask", "rightSideBtns/signInBtn UISignIn",
                "rightSideBtns/leaderboardBtn UILeaderboard", "rightSideBtns/emailBtn UIEmail", "bottomBtnList/SynthesisBtn UISynthesis",
            };
            // Each entry is a button path and a panel name split on the single space, so neither
            // part may contain a space.
            foreach (string[] pair in panels.Select(p => p.Split(' ')))
            {
                Click(Buttons + pair[0]);
                RunUntil(() => UI(pair[1]) != null);
            }
            // The slider value is set directly and must scale the world content the same: 0.5 on
            // the slider gives localScale.x 0.5.
            Find(M + "viewControl/viewSlider").GetComponent<Slider>().value = 0.5f;
            Assert.Equal(0.5f, UIWorldComponent.Instance.content.localScale.x);
        }

        [Fact]
        public void MapTapsOpenTheLockedPanelOrTheBuildingsOwnAndTheBonfirePays()
        {
            string account = Start(u =>
            {
                u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 1 });
                u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 14 });
                u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 22 });
            });
            // Plot 2 is not among the unlocked ids 1, 14 and 22, so its tap opens the locked panel
            // with that building's title. Plots 14 and 22 open panels of their own. Plot 1 pays
            // 100 silver, seen first on the server and then in the top bar.
            Click(Plot(2));
            const string lockTitle = Layer + "UIOperationBuilding/Bg/lockContent/title/Text";
            RunUntil(() => GameObject.Find(lockTitle) != null);
            Assert.Equal("水稻田", Text(lockTitle));
            Click(Plot(14));
            RunUntil(() => UI("UIOperationBuildingManage") != null);
            Click(Plot(22));
            RunUntil(() => UI("UIShootingRange") != null);
            Click(Plot(1));
            RunUntil(() => Silver(account) == "100");
            RunUntil(() => Text(Bar + "SilverCurrencyBgImg/SilverTxt") == "100");
        }

        [Fact]
        public void AShopMakesOneGoodPerFabricateTimeIntoItsStock()
        {
            Start(u =>
            {
                // With no visitors attracted, nothing buys from the stock, so curCount only grows.
                u.attractVisitorsBaseNum = 0;
                u.userBuilderUnlocks.Add(Shop(2, 1));
            });
            UserBuilderUnlock shop = Me.userBuilderUnlocks.Find(t => t.lId == 2);
            int made = shop.curCount;
            // Waits for a new good so the timing starts just after one is made. 4.8 s later the
            // count is still one higher, and 0.4 s after that it is two higher, which puts the
            // period between 4.8 and 5.2 s.
            RunUntil(() => shop.curCount > made);
            Run(4.8f);
            Assert.Equal(made + 1, shop.curCount);
            Assert.NotNull(GameObject.Find(W + "building/Place_02/UnlockBuilding/buildingCanvas/buildingIcon/fabricateTime"));
            Run(0.4f);
            Assert.Equal(made + 2, shop.curCount);
            Click(Plot(2));
            RunUntil(() => GameObject.Find(Layer + "UIOperationBuilding/Bg/ContentBg") != null);
            // After five more seconds the open panel must show the live stock, so the panel
            // refreshes while it stays open.
            Run(5);
            Assert.Equal(shop.curCount.ToString(), Text(Layer + "UIOperationBuilding/Bg/ContentBg/bg/detail/detailValue/value/curCount/value"));
        }

        [Fact]
        public void AVisitorWalksInQueuesAtItsShopPaysThePriceAndIsReplacedWhenItLeaves()
        {
            string account = Start(u =>
            {
                // No villagers and a base of one visitor make that visitor the only buyer, and
                // sellTime 100 keeps the sale short.
                u.userVillagers.Clear();
                u.attractVisitorsBaseNum = 1;
                u.userBuilderUnlocks.Add(Shop(2, 1, 100));
            });
            RunUntil(() => Me.userVisitors.Count == 1);
            long first = Me.userVisitors[0].lId;
            Assert.Equal(new long[] { 2 }, Me.userVisitors[0].targetBuilding);
            Assert.Equal("Visitor", PlayerComponent.Instance.Get(first).GameObject.name);
            RunUntil(() => UIWorldComponent.Instance.operationBuyQueue[2].Contains(first), 30);
            RunUntil(() => Silver(account) != "0", 30);
            // One sale pays 10 silver. The multiplier fact at the end starts from this price.
            Assert.Equal("10", Silver(account));
            RunUntil(() => PlayerComponent.Instance.Get(first) == null, 30);
            // The replacement visitor is checked on the server's record and must carry a new id.
            RunUntil(() => User(account).userVisitors.Count == 1 && User(account).userVisitors[0].lId != first);
        }

        [Fact]
        public void VisitorsGoOnlyToTheDatasShopsAndEachShopMakesGoodsAndServesThem()
        {
            // A shop's component must produce, or its visitors wait and leave; the pig pen and the
            // mill (unlocked, no shops) get no visitors.
            long[] shops = null;
            Start(u =>
            {
                // Shops are taken from the server's building data by isHaveSynthesis rather than
                // listed by hand. Places 4 and 5 are unlocked too but are not in that set.
                shops = Server.Data.Buildings.FindAll(b => b.isHaveSynthesis).ConvertAll(b => b.lId).ToArray();
                u.userVillagers.Clear();
                u.attractVisitorsBaseNum = 20;
                u.userBuilderUnlocks.AddRange(shops.Select(id => Shop(id, 1, 100)));
                u.userBuilderUnlocks.Add(Shop(4));
                u.userBuilderUnlocks.Add(Shop(5));
            });
            RunUntil(() => Me.userVisitors.Count == 20);
            // Each visitor's targets must be a subset of the data's shops, so places 4 and 5 never
            // appear as a target.
            Assert.All(Me.userVisitors, v => Assert.Subset(shops.ToHashSet(), v.targetBuilding.ToHashSet()));
            HashSet<long> served = new HashSet<long>();
            RunUntil(() =>
            {
                // Counts are unioned across polls, so a shop counts once anyone has been in its
                // isOperationBuy, even if that list empties later. The wait ends when every shop
                // has served at some point.
                served.UnionWith(shops.Where(id => UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == id).isOperationBuy.Count > 0));
                return served.Count == shops.Length;
            }, 60);
        }

        [Fact]
        public void ReviewsListOnTheRatingsScreenAndTappingOneGlidesToItsBuilding()
        {
            Start(u =>
            {
                u.userVillagers.Clear();
                u.attractVisitorsBaseNum = 3;
                u.userBuilderUnlocks.Add(Shop(2, 3, 100));
            });
            // Three sales places and three visitors produce a first review soon, and that review
            // must be positive.
            RunUntil(() => UIMainCompent.Instance.userRatings.Count > 0, 60);
            Assert.Equal(RatingType.好评, UIMainCompent.Instance.userRatings[0].ratingType);
            Click(Buttons + "bottomBtnList/ratingBtn");
            RunUntil(() => UI("UIRating") != null);
            Run(1);
            int count = UIMainCompent.Instance.userRatings.Count;
            Transform list = Find(Layer + "UIRating/view/ratingList/mask/content").transform;
            // The last child of the list is checked for the expected text and the good icon.
            Transform oldest = list.GetChild(list.childCount - 1);
            Assert.Equal("物美价廉", oldest.Find("ratingValue").GetComponent<Text>().text);
            Assert.True(oldest.Find("goodOrBad/good").gameObject.activeSelf);
            // With every review positive, the summary reads count out of count, and the bonus line
            // still reads +0%.
            Assert.Equal($"最近{count}位村民中有{count}位给出了好评", Text(Layer + "UIRating/view/bg/curCount"));
            Assert.Equal("村庄收益加成：  +0%", Text(Layer + "UIRating/view/bg/Buffer"));
            // Engine.Click returns true only when the row is active, hit by raycasts, and at least
            // one pointer handler ran. The shield input must come on during the move and be off
            // once the building panel is open.
            Assert.True(Engine.Click(oldest.gameObject));
            RunUntil(() => UI("UIShieldInput")?.GameObject.activeSelf == true);
            RunUntil(() => GameObject.Find(Layer + "UIOperationBuilding/Bg/ContentBg") != null);
            Assert.False(UI("UIShieldInput").GameObject.activeSelf);
        }

        [Fact]
        public void ATwigFallsAfterTenSecondsAndSweepingItPaysAMinuteOfIncome()
        {
            string account = Start(u =>
            {
                u.userVillagers.Clear();
                u.userBuilderUnlocks.Add(Shop(2));
            });
            Transform twigs = Find(W + "twigsParent").transform;
            // Returns the first active child of twigsParent, or null. A fallen twig is one that
            // has become active.
            Transform Fallen() => Enumerable.Range(0, twigs.childCount).Select(twigs.GetChild).FirstOrDefault(t => t.gameObject.activeSelf);
            // No twig after 9 s, and one soon after, bracket the ten-second fall.
            Run(9);
            Assert.Null(Fallen());
            RunUntil(() => Fallen() != null);
            Transform twig = Fallen();
            // Engine.Click accepts the Image only if it is a raycast target and no CanvasGroup
            // above it has blocksRaycasts off. The sweep pays 100, then the twig is hidden again.
            Assert.True(Engine.Click(twig.Find("Canvas/Image").gameObject));
            RunUntil(() => Silver(account) == "100");
            RunUntil(() => !twig.gameObject.activeSelf);
        }

        [Fact]
        public void AThiefComesAfter120sThreeTapsDriveItOffForItsSilverAndTheBoarFollows()
        {
            string account = Start(u =>
            {
                u.userVillagers.Clear();
                u.userBuilderUnlocks.Add(Shop(2));
            });
            // No tip at 115 s, then its arrival soon after, bracket the thief's 120 s.
            Run(115);
            Assert.Null(GameObject.Find(Tips + "thiefTip"));
            RunUntil(() => GameObject.Find(Tips + "thiefTip") != null);
            Assert.True(UIMainCompent.Instance.isThiefIn);
            // Two taps leave the thief in place. Logging is captured only around the third tap,
            // which drives it off, and around its payout.
            Click(Raider);
            Click(Raider);
            Assert.NotNull(GameObject.Find(Raider));
            string logs = "";
            // Keeps only the message text; the discarded parameters are the stack trace and the
            // log type.
            Application.LogCallback hear = (t, _, _) => logs += t;
            Application.logMessageReceived += hear;
            Click(Raider);
            Assert.Null(PlayerComponent.Instance.Get(UIMainCompent.Instance.thiefId));
            // Paid as its popup shows (a visitor's sale may land in the same seconds).
            RunUntil(() => Engine.Print(null).Contains("\"+200\""));
            Run(0.2f);
            // Unsubscribed before the asserts, so a failing assert cannot leave the handler on the
            // static event for later facts.
            Application.logMessageReceived -= hear;
            Assert.DoesNotContain("Exception", logs);
            Assert.Null(GameObject.Find(Tips + "thiefTip"));
            Assert.False(UIMainCompent.Instance.isThiefIn);

            RunUntil(() => GameObject.Find(Tips + "mammonTip") != null, 30);
            // Time.time above 355 bounds how late the boar arrives.
            Assert.True(Time.time > 355);
            // Four taps must leave the health fill at 0.2, compared to three decimals. A fifth tap
            // after the walk drives the boar off.
            for (int i = 0; i < 4; i++)
            {
                Click(Raider);
            }
            Assert.Equal(0.2f, Find(W + "PlayerParent/SpecialRole/role/Anim/Hp/value").GetComponent<Image>().fillAmount, 3);
            // The boar walks again; fleeing legs keep up.
            Run(11);
            // After 11 s the boar's moveSpeed must be back to 1. Some leaving visitor's animation
            // must also run at timeScale 1.
            Assert.Equal(1f, PlayerComponent.Instance.Get(UIMainCompent.Instance.mammonId).GetComponent<GameWorldMammonMoveLogicComponent>().moveSpeed);
            RunUntil(() => Me.userVisitors.Select(v => PlayerComponent.Instance.Get(v.lId)?.GetComponent<GameWorldVisitorComponent>()).Any(c => c?.moveComponent.buyState == GameWorldVisitorMoveLogicComponent.BuyState.离开中 && c.animComponent.armature.anim.timeScale == 1f));
            Click(Raider);
            // The tap that ends the raid shows the meat message at once, before the +200 popup.
            Assert.Contains("卖出野猪肉挽回一定的损失", Engine.Print(null));
            RunUntil(() => Engine.Print(null).Contains("\"+200\""));
            Run(0.2f);
            Assert.Null(GameObject.Find(Tips + "mammonTip"));
        }

        [Fact]
        public void TheGuardTowerSpendsOneAttackAHitUntilTheBoarIsDrivenOff()
        {
            string account = Start(u =>
            {
                u.userVillagers.Clear();
                u.userBuilderUnlocks.Add(Shop(2));
                u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 22 });
                // Ten stored attacks. The server must still hold all ten after 350 s, before the
                // boar comes.
                u.guardAttackTimes = 10;
            });
            Run(350);
            Assert.Equal(10, User(account).guardAttackTimes);
            RunUntil(() => UIMainCompent.Instance.isMammonIn, 30);
            // Far off: one chase, 6.6 s.
            Transform pig = PlayerComponent.Instance.Get(UIMainCompent.Instance.mammonId).GameObject.transform;
            // The boar is moved far off. Its x must stay at -2130 for 5 s, then it must be driven
            // off with five attacks spent on both server and client and 200 silver paid.
            pig.localPosition = new Vector3(-2130, -1360, 0);
            Run(5);
            Assert.Equal(-2130, pig.localPosition.x);
            RunUntil(() => !UIMainCompent.Instance.isMammonIn, 30);
            RunUntil(() => User(account).guardAttackTimes == 5 && Me.guardAttackTimes == 5);
            RunUntil(() => Silver(account) == "200");
        }

        [Fact]
        public void TheCaravanArrivesOnTheServersClockAndItsVisitorsComeAfterTheAd()
        {
            string account = Start(u =>
            {
                u.userVillagers.Clear();
                u.userBuilderUnlocks.Add(Shop(2));
            });
            RunUntil(() => Me.userVisitors.Count > 0);
            lock (Server.Gate)
            {
                // NextCaravan is set under the lock, and the fact then waits for the client's
                // caravan tip.
                Server.Accounts[account].NextCaravan = 1;
            }
            RunUntil(() => GameObject.Find(Tips + "caravanseraiTip") != null);
            Run(8);
            // Eight seconds after the tip, CruiseTransform must be at (2200, 2700, 0).
            Assert.Equal(new Vector3(2200, 2700, 0), UIWorldComponent.Instance.CruiseTransform.localPosition);
            Click(Tips + "caravanseraiTip");
            Assert.Equal("增加5名顾客", Text(M + "caravanseraiPanel/bg/tip/value"));
            // Receiving must add five caravan visitors, each with a live player object, remove the
            // tip, and leave a server receiveTime no earlier than createTime.
            Click(M + "caravanseraiPanel/bg/receiveBtn");
            RunUntil(() => Me.userCaravanseraiVisitors.Count == 5);
            Assert.All(Me.userCaravanseraiVisitors, v => Assert.NotNull(PlayerComponent.Instance.Get(v.lId)));
            Assert.Null(GameObject.Find(Tips + "caravanseraiTip"));
            Assert.True(User(account).mysteriousCaravanserai.receiveTime >= User(account).mysteriousCaravanserai.createTime);
            Assert.Equal(5, User(account).userCaravanseraiVisitors.Count);
        }

        [Fact]
        public void TheCaravansVisitorsComeAlsoWhenNoOtherVisitorIsOnTheIsland()
        {
            string account = Start(u =>
            {
                u.userVillagers.Clear();
                // No villagers and no attracted visitors keep userVisitors empty, yet the five
                // caravan visitors must still spawn.
                u.attractVisitorsBaseNum = 0;
            });
            lock (Server.Gate)
            {
                Server.Accounts[account].NextCaravan = 1;
            }
            RunUntil(() => GameObject.Find(Tips + "caravanseraiTip") != null);
            Click(Tips + "caravanseraiTip");
            Click(M + "caravanseraiPanel/bg/receiveBtn");
            RunUntil(() => Me.userCaravanseraiVisitors.Count == 5);
            Assert.Empty(Me.userVisitors);
            Assert.All(Me.userCaravanseraiVisitors, v => Assert.NotNull(PlayerComponent.Instance.Get(v.lId)));
        }

        [Fact]
        public void SpeedUpRunsDownItsEnergyPaysItsBonusAndRefillsForDiamonds()
        {
            string account = Start(u =>
            {
                u.userVillagers.Clear();
                u.userBuilderUnlocks.Add(Shop(2));
            });
            // The first tap starts the speed-up, shown by its outline animation. After 310 s it
            // has ended with a bonus between 1000 and 1020, displayed in large-number form.
            Click(Buttons + "bottomBtnList/HastenBtn");
            Assert.NotNull(GameObject.Find(M + "outlineHastenAnim"));
            Run(310);
            Assert.NotNull(GameObject.Find(M + "hastenEnd"));
            string bonus = UIMainCompent.Instance.hastenAddSilverCount;
            Assert.InRange(int.Parse(bonus), 1000, 1020);
            Assert.Equal(LargeNumberHelper.LargeNumberTransformed(bonus), Text(M + "hastenEnd/bg/hastenEndAdd/value"));
            // The server's worldHastenSaveTime must move far ahead of now, which makes the next
            // tap offer a refill instead of a run.
            RunUntil(() => User(account).worldHastenSaveTime > TimeFunc.GetTimeStamp() + 1700000);
            Click(M + "hastenEnd/bg/receiveBtn");
            RunUntil(() => Silver(account) == bonus);

            Click(Buttons + "bottomBtnList/HastenBtn");
            Assert.NotNull(GameObject.Find(M + "buyHastenTime"));
            Click(M + "buyHastenTime/bg/buyBtn");
            // Buying the refill sets worldHastenSaveTime back to now or earlier, leaves
            // nSeashellCurrency at 10, and resets hastenTime to MaxHastenTime.
            RunUntil(() => User(account).worldHastenSaveTime <= TimeFunc.GetTimeStamp());
            Assert.Equal(10, User(account).nSeashellCurrency);
            Run(0.1f);
            Assert.Equal(Cache.Instance.baseData.Constant.MaxHastenTime, UIMainCompent.Instance.hastenTime);
        }

        [Fact]
        public void ThePlayersVillagerCarriesATwigToTheBonfireForSilver()
        {
            // Start with no callback keeps the default villager. With no building 1 it stays
            // waiting for 30 s. Adding that unlock to the client cache alone sends it to fetch a
            // product, and 100 silver then reaches the server.
            string account = Start();
            GameWorldVillagerComponent villager = PlayerComponent.Instance.Get(Me.userVillagers[0].villagetId).GetComponent<GameWorldVillagerComponent>();
            Assert.Equal("樵夫", villager.dateComponent.Data.villagerName);
            Assert.Equal("PlayerParent", villager.transform.parent.name);
            Run(30);
            Assert.Equal(GameWorldVillagerMoveLogicComponent.WorkingState.等待中, villager.moveComponent.workingState);
            Me.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 1 });
            RunUntil(() => villager.moveComponent.workingState == GameWorldVillagerMoveLogicComponent.WorkingState.获取产品, 30);
            RunUntil(() => Silver(account) == "100", 60);
        }

        [Fact]
        public void LargeNumbersAddSubtractMultiplyAndCompareAsStrings()
        {
            // The string adders handle signs and carries as text: 999 + 1 gives 1000, and 5 − 12
            // gives −7.
            Assert.Equal("1000", LargeNumberHelper.StringIntAdd("999", "1"));
            Assert.Equal("-2", LargeNumberHelper.StringIntAdd("-5", "3"));
            Assert.Equal("-8", LargeNumberHelper.StringIntAdd("-5", "-3"));
            Assert.Equal("999", LargeNumberHelper.StringIntSub("1000", "1"));
            Assert.Equal("-7", LargeNumberHelper.StringIntSub("5", "12"));
            Assert.Equal("0", LargeNumberHelper.StringIntSub("100", "100"));
            // Multiplication rounds to the nearest integer with halves going up: 10 × 1.25 = 12.5
            // gives 13, and 1 × 0.75 gives 1.
            Assert.Equal("7", LargeNumberHelper.StringPositiveMultiplication("10", "0.7"));
            Assert.Equal("13", LargeNumberHelper.StringPositiveMultiplication("10", "1.25"));
            Assert.Equal("1", LargeNumberHelper.StringPositiveMultiplication("1", "0.75"));
            Assert.Equal("0", LargeNumberHelper.StringPositiveMultiplication("0", "0.7"));
            // CompareStringLarge returns the larger value in either order and null when the two
            // are equal. LargeNumberTransformed turns 1234567 into 1.23M and leaves 999 as is.
            Assert.Equal("100", LargeNumberHelper.CompareStringLarge("100", "99"));
            Assert.Equal("100", LargeNumberHelper.CompareStringLarge("99", "100"));
            Assert.Null(LargeNumberHelper.CompareStringLarge("100", "100"));
            Assert.Equal("1.23M", LargeNumberHelper.LargeNumberTransformed("1234567"));
            Assert.Equal("999", LargeNumberHelper.LargeNumberTransformed("999"));
        }

        [Fact]
        public void AThiefCutsAVisitorsPaymentToSevenTenthsAndReviewsScaleIt()
        {
            string account = Start(u =>
            {
                u.userVillagers.Clear();
                u.attractVisitorsBaseNum = 1;
                u.userBuilderUnlocks.Add(Shop(2, 1, 100));
            });
            // Raids are turned off so that isThiefIn, set by hand, is the only thief effect. The
            // single sale then pays 7, seven tenths of the price of 10.
            UIWorldComponent.Instance.isCreateThief = UIWorldComponent.Instance.isCreateMammon = false;
            UIMainCompent main = UIMainCompent.Instance;
            main.isThiefIn = true;
            RunUntil(() => Silver(account) != "0", 60);
            Assert.Equal("7", Silver(account));
            main.isThiefIn = false;
            main.userRatings.Clear();
            // Fourteen bad reviews still leave the gain at 1. The good fifteenth review from the
            // next sale brings in the formula: 1 + (1/15 − 0.5) / 2 ≈ 0.783, and 10 × 0.783 =
            // 7.83, which rounds to the +8 popup under GlodenParent.
            for (int i = 0; i < 14; i++)
            {
                main.userRatings.Add(new UserRating { buildingId = 2, ratingType = RatingType.差评, ratingValue = "差" });
            }
            Assert.Equal(1f, main.sellGainOfGoodReviews);
            RunUntil(() => main.userRatings.Count == 15, 60);
            Assert.Equal(RatingType.好评, main.userRatings[14].ratingType);
            Assert.Equal(1f + (1f / 15 - 0.5f) / 2, main.sellGainOfGoodReviews, 5);
            RunUntil(() => Engine.Print(Find(W + "GlodenParent")).Contains("\"+8\""));
            // Dropping the fourteen bad reviews and filling to 30 copies of the first remaining
            // one, the good review, gives a share of 1. The gain then becomes 1 + 0.5 / 2 = 1.25.
            main.userRatings.RemoveRange(0, 14);
            main.userRatings.AddRange(Enumerable.Repeat(main.userRatings[0], 30 - main.userRatings.Count));
            RunUntil(() => main.sellGainOfGoodReviews > 1.2f, 60);
            Assert.Equal(1.25f, main.sellGainOfGoodReviews, 5);
        }
    }
}
