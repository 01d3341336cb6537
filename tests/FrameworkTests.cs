/*
 * Checks the client framework inside a started session: awake overloads picked by argument type,
 * per-frame updates and their end on dispose, event publishing, timer waits, the UI create, show
 * and remove path with its bundle, and pathfinding on the grid read from
 * Bundles/Config/MapData.txt. Each test calls Start first and then moves time with Engine.Step or
 * Run, so every timing is measured in stepped frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClientProtocol;
using LitJson;
using UnityEngine;
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    public class FrameworkTests
    {
        private static Player NewRole()
        {
            // Builds a visitor-role prefab and adds it as a Player child of UIWorldComponent,
            // giving the villager test an entity to hold its component.
            return UIWorldComponent.Instance.AddChild<Player, GameObject>(EX.CreatePrefab(Game.Scene, BundleType.gameWorldRole_Visitor));
        }

        // The event system and the timer.

        [Fact]
        public void AwakeIsPickedByArgumentType()
        {
            Start();
            // A products row with lId 1 is added so the villager's productsId 1 has a table entry.
            Cache.Instance.baseData.ListBaseVillagerProducts.Add(new BaseVillagerProducts { lId = 1, sellPlace = 1 });
            Player role = NewRole();
            BaseVillager villager = new BaseVillager { lId = 1, lBaseId = 2, productsId = 1 };
            // The two-type AddComponent picks the awake that takes a BaseVillager, which keeps the
            // villager in dateComponent.Data and uses the role's transform.
            GameWorldVillagerComponent v = role.AddComponent<GameWorldVillagerComponent, BaseVillager>(villager);
            Assert.Same(role.GameObject.transform, v.transform);
            Assert.Same(villager, v.dateComponent.Data);
        }

        [Fact]
        public void UpdateRunsEachFrameUntilDisposed()
        {
            Start();
            UIStatusbarCompent bar = UI("UIStatusBar").GetComponent<UIStatusbarCompent>();
            UserInfo user = Cache.Instance.userInfoCache.userInfo;
            user.starRestoreStaminaTime = TimeFunc.GetTimeStamp();
            user.Stamina = 50;
            // With 50 stamina and a restore start time, one frame shows the restore timer; at 100
            // the next frame hides it.
            Engine.Step();
            Assert.True(bar.restoreTimeTxt.gameObject.activeSelf);
            user.Stamina = 100;
            Engine.Step();
            Assert.False(bar.restoreTimeTxt.gameObject.activeSelf);
            bar.Dispose();
            user.Stamina = 50;
            // After Dispose the update no longer runs, so lowering the stamina leaves the timer
            // hidden.
            Engine.Step();
            Assert.False(bar.restoreTimeTxt.gameObject.activeSelf);
        }

        [Fact]
        public void PublishRunsOnlyTheHandlersOfItsEvent()
        {
            Start();
            UserInfo user = Cache.Instance.userInfoCache.userInfo;
            List<GenerateHero> heroes = new List<GenerateHero>();
            Game.EventSystem.Publish(new EventType.ListGenrateHero { listGenrateHero = heroes });
            Assert.Same(heroes, Cache.Instance.listGenerateHero);
            // EnterGameEvent (another event's handler) would have replaced the user.
            Assert.Same(user, Cache.Instance.userInfoCache.userInfo);
        }

        [Fact]
        public void WaitAsyncResumesAfterItsTimeOnTheFrameClock()
        {
            Start();
            AudioComponent audio = Game.Scene.AddChild<World, GameObject>(new GameObject("sound")).AddComponent<AudioComponent>();
            // Remove(1000) waits 1000 ms on the frame clock: the component is still alive at 0.9 s
            // and disposed by 1.1 s.
            audio.Remove(1000).Coroutine();
            Run(0.9f);
            Assert.False(audio.IsDisposed);
            Run(0.2f);
            Assert.True(audio.IsDisposed);
        }

        // The UI framework and the shipped map grid.

        [Fact]
        public void ShowTwiceOpensOneScreen()
        {
            Start();
            UIRatingFactory.Show();
            UIRatingFactory.Show();
            Run(1);
            Transform layer = Find("/Global/UI/UILayer").transform;
            // Two Show calls before any frame still leave exactly one UIRating under the layer.
            Assert.Single(Enumerable.Range(0, layer.childCount), i => layer.GetChild(i).name == "UIRating");
            Assert.True(UI("UIRating").GameObject.activeSelf);
        }

        [Fact]
        public void RemoveRunsOnRemoveOnce()
        {
            Start();
            // CreateSynthesisItemUI.OnRemove calls Remove itself and unloads its bundle.
            UIComponentSystem.Create(UIComponent.Instance, "UISynthesisItem").Coroutine();
            UI ui = UI("UISynthesisItem");
            AssetBundle bundle = ResCache.Instance.Load("UISynthesisItem");
            UIComponentSystem.Remove(UIComponent.Instance, "UISynthesisItem");
            Assert.Null(UI("UISynthesisItem"));
            Assert.True(ui.IsDisposed);
            // After a single Remove, the screen's bundle is no longer among the loaded ones.
            Assert.DoesNotContain(bundle, AssetBundle.GetAllLoadedAssetBundles());
        }

        [Fact]
        public void MapHelperFindsPathsOnTheShippedGrid()
        {
            Start();
            ServerProtocol.MapData map = JsonMapper.ToObject<ServerProtocol.MapData>(File.ReadAllText(Path.Combine(Application.dataPath, "Bundles/Config/MapData.txt")));
            MapHelper helper = MapHelper.Instance;
            List<ServerProtocol.Grid> cells = map.dicMap.Values.ToList();
            foreach (ServerProtocol.Grid cell in cells)
            {
                // Every cell's wall flag is the inverse of its Walkable value in the shipped data.
                Assert.Equal(!cell.Walkable, helper.Get(cell.indeX, cell.indeY).isWall);
            }
            ServerProtocol.Grid start = cells.First(c => c.Walkable);
            ServerProtocol.Grid end = cells.Last(c => c.Walkable);
            ServerProtocol.Grid wall = cells.First(c => !c.Walkable);

            // The nodes come back as walkable cells, each a step from the one before, ending at the end.
            Vector3[] path = helper.FindPath(new Vector2Int(start.indeX, start.indeY), new Vector2Int(end.indeX, end.indeY)).path;
            Assert.NotEmpty(path);
            ServerProtocol.Grid prev = start;
            foreach (Vector3 point in path)
            {
                // Points are matched to cells by world x and y, and Single also requires exactly
                // one cell at each point.
                ServerProtocol.Grid cell = cells.Single(c => c.x == point.x && c.y == point.y);
                Assert.True(cell.Walkable);
                // Steps may be diagonal, since each index moves by at most one; NotSame rejects a
                // repeated cell, so the path leaves out the start cell.
                Assert.True(System.Math.Abs(cell.indeX - prev.indeX) <= 1 && System.Math.Abs(cell.indeY - prev.indeY) <= 1);
                Assert.NotSame(prev, cell);
                prev = cell;
            }
            Assert.Same(end, prev);

            // A wall as the goal gives an empty path, not a route to a nearby cell.
            Assert.Empty(helper.FindPath(new Vector2Int(start.indeX, start.indeY), new Vector2Int(wall.indeX, wall.indeY)).path);
        }
    }
}
