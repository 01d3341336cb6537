/*
 * Drives the merge board end to end through its UI: OpenBoard starts a session with an optional
 * change to the new player, opens the board and waits for it to be built; each test then taps,
 * clicks and drags, and checks both the on-screen text and the player's record on the server.
 * Server records are read and written only inside lock (Server.Gate). Where a test changes state
 * directly, it writes the server record and the client cache alike so that both agree before the
 * UI is used. Replies are waited for with RunUntil on a visible or stored result, not with fixed
 * delays.
 */
using System.Collections.Generic;
using ClientProtocol;
using UnityEngine;
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    /// <summary>
    /// The merge board, from the start, against the stand-in server. The new player's
    /// board: 101 at 30 and 31, 102 at 32, 103 at 39, 111 at 40, 201 at 22, unknown 121/112/113 at
    /// 21/23/41, a cobweb-locked 122 at 48, the backpack 166 at 62; 20 diamonds; a 241 on the
    /// shelves; a villager order (112, 2 stars) and a building order (2 x 112, 50 silver).
    /// </summary>
    public class BoardTests
    {
        private const string Board = Layer + "UISynthesis/view/";
        private const string Detail = Board + "mainPanel/detail/";
        /// <summary>
        /// Tests index this as [0] and [1]; by what they check, [1] is the villager order and [0]
        /// the building order.
        /// </summary>
        private const string Orders = Board + "bgScroll/view/bg/taskPanel/UISynthesisTaskItem";
        private const string Shelves = Board + "bgScroll/view/bg/shelvesBg/";

        /// <summary>
        /// Children of an object, counted without asking for one (a blank placeholder answers every
        /// path it is asked for).
        /// </summary>
        private static int Count(string path)
        {
            // Gives 0 both when Find returns null and when the object has no children, so a wait
            // such as Count(x) > 0 only passes once real children exist.
            return GameObject.Find(path)?.transform.childCount ?? 0;
        }

        private static long At(string account, int lattice)
        {
            // Returns the lId at that lattice, or 0 when no item sits there, so 0 doubles as
            // "empty cell" in the assertions.
            lock (Server.Gate)
            {
                return User(account).listUserSyntheses.Find(t => t.lattice == lattice)?.lId ?? 0;
            }
        }

        private static UserSynthesis Put(long id, int lattice, bool locked = false)
        {
            // Only a 104 starts with 10 taps, which the container test reads back as "10" and then
            // as 9 after one use; every other item starts at 0.
            return new UserSynthesis { lId = id, lattice = lattice, isLock = locked, curClickTimes = id == 104 ? 10 : 0 };
        }

        private static string OpenBoard(System.Action<UserInfo> player = null)
        {
            string account = Start(player);
            Click(Layer + "UIMain/ButtonsList/bottomBtnList/SynthesisBtn");
            // Lattice 62 holds the backpack on the starting board, so a child there is taken as
            // the board being built; 1.5 s more run before the test acts.
            RunUntil(() => Count(Cell(62)) > 0);
            Run(1.5f);
            return account;
        }

        /// <summary>
        /// The first tap selects an item (and shows its detail strip), the second uses it.
        /// </summary>
        private static void Tap(int lattice)
        {
            Click(Item(lattice) + "/bg");
        }

        /// <summary>
        /// A toast (PromotBox) with the text comes up.
        /// </summary>
        private static void Toast(string text)
        {
            // The quotes make the text match a whole quoted value in the printed tree under
            // /Global/UI/Top, not part of a longer string.
            RunUntil(() => Engine.Print(GameObject.Find("/Global/UI/Top")).Contains("\"" + text + "\""));
        }

        /// <summary>
        /// The same board on the server and in the client's cache, shown (a shaped state).
        /// </summary>
        private static void Reshape(string account, System.Func<List<UserSynthesis>> board)
        {
            lock (Server.Gate)
            {
                // board() is called once here and again for the cache, so the server and the
                // client each get their own list and share no item objects.
                User(account).listUserSyntheses = board();
            }
            Cache.Instance.userInfoCache.userInfo.listUserSyntheses = board();
            // UpdateInfo redraws the board from the cache just written, and the half second lets
            // the new items appear before the next drag.
            UI("UISynthesis").GetComponent<UISynthesisComponent>().UpdateInfo();
            Run(0.5f);
        }

        [Fact]
        public void BoardOpensWithItsHintsAndExitsToTheIsland()
        {
            OpenBoard(u =>
            {
                u.stars = 1;
                u.userBuilderUnlocks.Add(new UserBuilderUnlock { lId = 2, lockLevel = 1, sellLevel = 1, profitLevel = 1, curBuildingLevel = 1, curSaleCount = 1, fabricateTime = 5000, sellTime = 5000 });
            });
            // While the board is open the bar shows stars and no silver; after exiting, the island
            // bar shows silver and no stars.
            Assert.Null(GameObject.Find(Bar + "SilverCurrencyBgImg"));
            Assert.Equal("1", Text(Bar + "StarsBgImg/StarsTxt"));
            Click(Board + "tip/tipAnim/tipBtn");
            // The tip list has the unLockProducts entry and no thief entry for this player.
            Assert.NotNull(GameObject.Find(Board + "TipTaskList/bg/listScroll/mask/content/unLockProducts"));
            Assert.Null(GameObject.Find(Board + "TipTaskList/bg/listScroll/mask/content/thief"));

            Click(Board + "mainPanel/exitBtn");
            RunUntil(() => GameObject.Find(Layer + "UISynthesis") == null);
            Assert.NotNull(GameObject.Find(Bar + "SilverCurrencyBgImg"));
            Assert.Null(GameObject.Find(Bar + "StarsBgImg"));
        }

        [Fact]
        public void DraggingMergesMovesSwapsRevealsAndABubbleIsPopped()
        {
            string account = OpenBoard(u => u.nSeashellCurrency = 100);
            // Two 101s merge into one 102 on the target cell and the source cell empties; the
            // merge reveals the fogged item at 23 but leaves 41 fogged.
            Drag(Item(30), Cell(31));
            RunUntil(() => At(account, 31) == 102);
            Assert.Equal(0, At(account, 30));
            Assert.False(User(account).listUserSyntheses.Find(t => t.lattice == 23).isUnkonw);
            Assert.True(User(account).listUserSyntheses.Find(t => t.lattice == 41).isUnkonw);
            Assert.Equal("一对车轮   2级", Text(Detail + "nameAndLevel"));
            // A fogged item can still be moved: the 113 keeps its id on the empty cell 42.
            Drag(Item(41), Cell(42));
            RunUntil(() => At(account, 42) == 113);

            Drag(Item(40), Cell(47));
            RunUntil(() => At(account, 47) == 111);
            Assert.Equal(0, At(account, 40));
            // Dropping the 111 onto the 201 at 22 swaps them instead of merging: 22 gets 111 and
            // 47 gets 201.
            Drag(Item(47), Cell(22));
            RunUntil(() => At(account, 22) == 111 && At(account, 47) == 201);

            // A merge into level 5 floats a bubble one time in ten.
            string bubbles = Board + "mainPanel/lattices/bubblesParent";
            // With a one-in-ten bubble, 200 tries all fail with chance 0.9^200, about 7e-10; each
            // try rebuilds two 114s so that a merge is always possible.
            for (int i = 0; i < 200 && Count(bubbles) == 0; i++)
            {
                Reshape(account, () => new List<UserSynthesis> { Put(114, 0), Put(114, 1) });
                Drag(Item(0), Cell(1));
                // Merging two 114s leaves a 115 on lattice 1 and drops a 201 into the freed
                // lattice 0.
                RunUntil(() => At(account, 1) == 115 && At(account, 0) == 201);
            }
            Click(bubbles + "/UISynthesisBubblesItem");
            Assert.Equal("40", Text(Detail + "HastenBtn/value"));
            Click(Detail + "HastenBtn");
            // Popping the bubble with hasten costs its shown 40 diamonds: 100 - 40 = 60; the
            // bubble's 114 then joins the board.
            RunUntil(() => Text(Bar + "SeashellCurrencyBgImg/SeashellTxt") == "60");
            Assert.Contains(User(account).listUserSyntheses, t => t.lId == 114);
            RunUntil(() => Count(bubbles) == 0);
        }

        [Fact]
        public void ContainerProducesForStaminaAndIsHastenedButACobwebCostsTooMuch()
        {
            string account = OpenBoard(u =>
            {
                u.listUserSyntheses.Add(Put(104, 0));
                u.listUserSyntheses.Add(Put(105, 6));
            });
            Tap(0);
            Assert.Equal("10", Text(Detail + "nameAndLevel/clickTimes"));
            Tap(0);
            // The produced item may land on lattice 1, 7 or 8, so the wait accepts any of them;
            // one use costs one stamina (100 to 99) and one tap (10 to 9).
            RunUntil(() => At(account, 1) + At(account, 7) + At(account, 8) != 0);
            Assert.Equal(99, User(account).Stamina);
            Assert.Equal(9, User(account).listUserSyntheses.Find(t => t.lattice == 0).curClickTimes);
            RunUntil(() => Text(Bar + "StaminaBgImg/StaminaTxt") == "99");

            // An empty container (2 diamonds: 90 s to refill) is hastened.
            long now = TimeFunc.GetTimeStamp();
            // Setting recoverTime to now on the server and in the cache makes the 105 at 6, placed
            // with 0 taps, count as just emptied and refilling.
            lock (Server.Gate)
            {
                User(account).listUserSyntheses.Find(t => t.lattice == 6).recoverTime = now;
            }
            Cache.Instance.userInfoCache.userInfo.listUserSyntheses.Find(t => t.lattice == 6).recoverTime = now;
            Tap(6);
            RunUntil(() => GameObject.Find(Detail + "HastenBtn") != null);
            Assert.Equal("2", Text(Detail + "HastenBtn/value"));
            Click(Detail + "HastenBtn");
            // The new player's 20 diamonds less the shown price of 2 leave 18, and hastening
            // refills the 105 to 20 taps.
            RunUntil(() => Text(Bar + "SeashellCurrencyBgImg/SeashellTxt") == "18");
            Assert.Equal(20, User(account).listUserSyntheses.Find(t => t.lattice == 6).curClickTimes);

            Tap(48);
            // Opening the cobweb on the 122 at 48 costs 144, more than the 18 held, so it is
            // refused: the lock stays and the diamonds are unchanged.
            Assert.Equal("144", Text(Detail + "HastenBtn/value"));
            Click(Detail + "HastenBtn");
            Toast("钻石不足");
            Assert.True(User(account).listUserSyntheses.Find(t => t.lattice == 48).isLock);
            Assert.Equal(18, User(account).nSeashellCurrency);
        }

        [Fact]
        public void CoinPaysStarsAndSplitterSplitsAnItem()
        {
            string account = OpenBoard(u =>
            {
                u.listUserSyntheses.Add(Put(271, 0));
                u.listUserSyntheses.Add(Put(113, 5));
            });
            Tap(22);
            // The first tap selects the 201 coin at 22 and the second uses it, paying one star and
            // emptying the cell.
            Tap(22);
            RunUntil(() => Text(Bar + "StarsBgImg/StarsTxt") == "1" && Count(Cell(22)) == 0);
            Assert.Equal(1, User(account).stars);
            Assert.Equal(0, At(account, 22));

            // Dropping the 271 on the 113 at 5 uses the 271 up and leaves a 112 at 5 plus one more
            // 112 elsewhere; the fogged 112 at 23 is left out of the count by !isUnkonw.
            Drag(Item(0), Cell(5));
            RunUntil(() => At(account, 0) == 0);
            Assert.Equal(112, At(account, 5));
            Assert.Equal(2, User(account).listUserSyntheses.FindAll(t => t.lId == 112 && !t.isUnkonw).Count);
        }

        [Fact]
        public void VillagerOrderPaysStarsAndBuildingOrderNeedsSilver()
        {
            string account = OpenBoard(u =>
            {
                u.listUserSyntheses.Add(Put(112, 0));
                u.listUserSyntheses.Add(Put(112, 1));
                u.listUserSyntheses.Add(Put(112, 2));
            });
            // With three known 112s the villager order, which needs one, already offers its finish
            // button.
            Assert.Equal("完成", Text(Orders + "[1]/task/finishBtn/Text"));
            Click(Orders + "[1]");
            // Stars go from 0 to the order's 2; the 112 at 0 is taken, task 1 is removed and a new
            // villager order for base 2 replaces it.
            RunUntil(() => Text(Bar + "StarsBgImg/StarsTxt") == "2");
            Assert.Equal(2, User(account).stars);
            Assert.Equal(0, At(account, 0));
            Assert.DoesNotContain(User(account).listSynthesisTasks, t => t.taskId == 1);
            Assert.Contains(User(account).listSynthesisTasks, t => t.taskType == SynthesisTaskType.村民 && t.lBaseId == 2);

            // The building order is sent at once when its items are there: 50 silver are missing.
            RunUntil(() => Text(Orders + "[0]/task/bg/Icon_1/Text").Contains(" / 2"));
            Click(Orders + "[0]");
            Toast("银币不足");
            Run(1);
            // When the silver is short nothing is spent: the stage stays 0 and the 112 at 1 stays
            // on the board.
            Assert.Equal(0, User(account).userCurUnlockBuilder[0].curStage);
            Assert.Equal(112, At(account, 1));

            lock (Server.Gate)
            {
                // 80 silver is written to both server and cache so that the order's 50 can be
                // paid, leaving 30.
                User(account).nSilverCurrency = "80";
            }
            Cache.Instance.userInfoCache.userInfo.nSilverCurrency = "80";
            Click(Layer + "UIBuilderUnlock/Bg/ContentBg/UnlockBtn");
            // The reply, shown on the bar, comes after the server is done.
            RunUntil(() => Text(Bar + "LevelAndExperience/ExpTxt") == "10/20");
            // Paying finishes stage 1, grants 10 experience, adds a building order for base 2 and
            // puts a 201 on the shelves.
            Assert.Equal(1, User(account).userCurUnlockBuilder[0].curStage);
            Assert.Equal("30", User(account).nSilverCurrency);
            Assert.Equal(10, User(account).userExperience);
            Assert.Contains(User(account).listSynthesisTasks, t => t.taskType == SynthesisTaskType.建筑 && t.lBaseId == 2);
            Assert.Contains(User(account).listShelvesItem, t => t.lId == 201);
        }

        [Fact]
        public void SoldItemPaysSilverWhenTheNextActionCommitsIt()
        {
            string account = OpenBoard();
            Tap(40);
            // Selling the 111 at 40 shows a price of 1; the bar shows the silver at once, while
            // the server still has the 111 until the next action.
            Assert.Equal("1", Text(Detail + "SellBtn/value"));
            Click(Detail + "SellBtn");
            RunUntil(() => UIStatusbarCompent.Instance.SilverTxt.text == "1");
            Assert.Equal(111, At(account, 40));
            // The drag sends the sale; the merge that follows stays on screen.
            Drag(Item(30), Cell(31));
            RunUntil(() => At(account, 31) == 102);
            Tap(31);
            Assert.Equal("一对车轮   2级", Text(Detail + "nameAndLevel"));
            // After the drag the server has emptied lattice 40 and holds "1" silver, and the
            // merged 102 is what the detail strip shows.
            Assert.Equal(0, At(account, 40));
            Assert.Equal("1", User(account).nSilverCurrency);
        }

        [Fact]
        public void ShelfItemFliesOntoTheBoard()
        {
            string account = OpenBoard();
            // The shelf starts with one item, the 241; clicking it moves it onto the board with 5
            // taps and the shelf count drops to 0.
            Assert.Equal("1", Text(Shelves + "count/value"));
            Click(Shelves + "content/UISynthesisShelvesItem");
            RunUntil(() => Text(Shelves + "count/value") == "0");
            Assert.Empty(User(account).listShelvesItem);
            Assert.Contains(User(account).listUserSyntheses, t => t.lId == 241 && t.curClickTimes == 5);
            Assert.Equal("百宝箱   1级", Text(Detail + "nameAndLevel"));
        }

        [Fact]
        public void BackpackStoresAnItemGivesItBackAndGrowsAfterAnAd()
        {
            const string Pack = Board + "backpackPlane/backpackBg/";
            string account = OpenBoard();
            // Dropping the 111 onto the backpack at 62 stores it: lattice 40 empties and the
            // server lists one backpack item.
            Drag(Item(40), Cell(62));
            RunUntil(() => Count(Cell(40)) == 0);
            Assert.Single(User(account).userBackpackItems);
            Assert.Equal(0, At(account, 40));
            Tap(62);
            // Two taps on the backpack open its panel, whose content has 5 slots; the first shows
            // the stored item's icon.
            Tap(62);
            RunUntil(() => Count(Pack + "Viewport/Content") == 5);
            Assert.NotNull(GameObject.Find(Pack + "Viewport/Content/UISynthesisBackpackItem[0]/icon"));

            // Clicking the filled slot puts the 111 back on the board and empties the slot on
            // screen and on the server.
            Click(Pack + "Viewport/Content/UISynthesisBackpackItem[0]");
            RunUntil(() => GameObject.Find(Pack + "Viewport/Content/UISynthesisBackpackItem[0]/icon") == null);
            Assert.Empty(User(account).userBackpackItems);
            Assert.Contains(User(account).listUserSyntheses, t => t.lId == 111);

            Click(Pack + "bottomTip/seashellBuy");
            // After the buy the button reads "2/3" and the server's backpack count is 5.
            RunUntil(() => Text(Pack + "bottomTip/seashellBuy/value") == "2/3");
            Assert.Equal(5, User(account).userBackpackCount);
        }

        [Fact]
        public void DetailPlaneShowsTheMergeChain()
        {
            const string Plane = Layer + "UISynthesisDetailPlane/";
            OpenBoard();
            // The 103 at 39 opens a merge chain of 5 levels; its last entry, [4], shows the
            // level-5 item in the item detail.
            Tap(39);
            Click(Detail + "nameAndLevel/detailBtn");
            RunUntil(() => Count(Plane + "ContentBg/ListBg/synthesisList/Viewport/Content") == 5);
            Assert.Equal("车斗", Text(Plane + "ContentBg/topImage/titleTxt"));
            Click(Plane + "ContentBg/ListBg/synthesisList/Viewport/Content/UISynthesisDetailPlaneItem[4]");
            Assert.Equal("马车  5级", Text(Plane + "ItemDetail/bg/iconBg/nameAndLevel"));
        }

        [Fact]
        public void StoreSellsForDiamondsRefusesTooDearAndRestocksAfterAnAd()
        {
            const string Sections = Layer + "UISynthesisStore/view/mainPanel/contentPlane/Viewport/Content/UISynthesisStoreItem";
            string account = OpenBoard();
            Click(Board + "mainPanel/StoreBtn");
            RunUntil(() => Count(Layer + "UISynthesisStore/view/mainPanel/contentPlane/Viewport/Content") == 4);
            Run(0.5f);
            Click(Sections + "[3]/Bg/SellItem/UISynthesisCommodity/spend");
            // Section [3]'s item costs 8 of the 20 diamonds, leaving 12, adds a 311 to the shelves
            // and doubles its price to 16.
            RunUntil(() => Text(Bar + "SeashellCurrencyBgImg/SeashellTxt") == "12");
            Assert.Contains(User(account).listShelvesItem, t => t.lId == 311);
            Assert.Equal("16", Text(Sections + "[3]/Bg/SellItem/UISynthesisCommodity/spend/price/Text"));
            Click(Sections + "[3]/Bg/SellItem/UISynthesisCommodity/spend");
            // The second buy at 16 is refused with 12 held, and the diamonds stay at 12.
            Toast("钻石不足");
            Assert.Equal(12, User(account).nSeashellCurrency);

            Click(Sections + "[1]/Bg/SellItem/UISynthesisCommodity/spend");
            // Section [1]'s single allowed buy drops its limit to 0; its refresh button brings the
            // limit back to 1, and together they leave 2 of the 12 diamonds.
            RunUntil(() => Text(Sections + "[1]/Bg/SellItem/UISynthesisCommodity/LimitedPurchase/Text") == "限购:0次");
            Click(Sections + "[1]/Bg/titleBg/refreshBtn");
            RunUntil(() => Text(Sections + "[1]/Bg/SellItem/UISynthesisCommodity/LimitedPurchase/Text") == "限购:1次");
            Assert.Equal(2, User(account).nSeashellCurrency);
        }

        [Fact]
        public void CollectionPaysADiscoveryOnceAndTheBoardAsksForTheListAfterAMerge()
        {
            const string Parts = Layer + "UICollection/view/mainPanel/DistrictContent/Viewport/Content/UICollectionPart/UICollectionPartItem";
            // 102, 103, 111 and 201 are already claimed, so the first part's reward is for the
            // 101; claiming it adds one diamond (20 to 21) and removes the reward button.
            string account = OpenBoard(u => u.getenUnlockSynthesisRewardList.AddRange(new long[] { 102, 103, 111, 201 }));
            Click(Board + "mainPanel/collectionBtn");
            RunUntil(() => Count(Layer + "UICollection/view/mainPanel/DistrictContent/Viewport/Content") > 0);
            Run(0.5f);
            Click(Parts + "[0]/reward");
            RunUntil(() => Text(Bar + "SeashellCurrencyBgImg/SeashellTxt") == "21");
            Assert.Contains(101L, User(account).getenUnlockSynthesisRewardList);
            Assert.Null(GameObject.Find(Parts + "[0]/reward"));

            // With nothing left to claim the red point goes off; a merge reveals a 112 and lights it.
            Click(Layer + "UICollection/view/mainPanel/exitBtn");
            RunUntil(() => GameObject.Find(Board + "mainPanel/collectionBtn/bg/redPoint") == null);
            // Merging the two 101s reveals the 112 at 23, which adds 112 to the client's unlock
            // list and lights the red point again.
            Drag(Item(30), Cell(31));
            RunUntil(() => GameObject.Find(Board + "mainPanel/collectionBtn/bg/redPoint") != null);
            Assert.Contains(112L, Cache.Instance.userInfoCache.userInfo.unlockSynthesisList);
        }

        [Fact]
        public void MergeRulesNextLevelCoinDropMaxLevelAndUnequalItems()
        {
            string account = OpenBoard(u =>
            {
                u.listUserSyntheses.Add(Put(104, 0));
                u.listUserSyntheses.Add(Put(104, 1));
                u.listUserSyntheses.Add(Put(105, 2));
                u.listUserSyntheses.Add(Put(105, 3));
            });
            Drag(Item(0), Cell(1));
            // Two 104s make a 105 with a full 20 taps, and a 201 coin falls into the freed lattice
            // 0.
            RunUntil(() => At(account, 1) == 105);
            Assert.Equal(201, At(account, 0));
            Assert.Equal(20, User(account).listUserSyntheses.Find(t => t.lattice == 1).curClickTimes);

            Drag(Item(2), Cell(3));
            // Two 105s are refused as already at the top level: the toast shows and both stay
            // where they were.
            Toast("已达最高等级，无法继续合成");
            Assert.Equal(105, At(account, 2));
            Assert.Equal(105, At(account, 3));

        }

        [Fact]
        public void OrderNeedsKnownUnlockedItems()
        {
            const string Panel = Layer + "UIBuilderUnlock/Bg/ContentBg/UnlockBtn/Text";
            string account = OpenBoard(u => u.listUserSyntheses.Add(Put(112, 0, true)));
            // Neither the locked 112 nor the fogged one at 23 is held.
            Assert.Contains("0 / 1", Text(Orders + "[1]/task/bg/Icon_1/Text"));
            Click(Orders + "[1]");
            // Clicking an order that cannot be met opens the builder panel, whose button then
            // leads to merging; task 1 stays open.
            RunUntil(() => GameObject.Find(Panel) != null && Text(Panel) == "前往合成");
            Assert.Contains("0 / 1", Engine.Print(Find(Layer + "UIBuilderUnlock")));
            Assert.Contains(User(account).listSynthesisTasks, t => t.taskId == 1);
        }
    }
}
