/*
 * Drives the Map scene through a scripted host and a stub game server, and checks the map's
 * coordinate, panel, camera and queue rules directly. Each scene test logs in through Map, sends
 * text commands (taps, touches, drags, typing) with Harness.Do, and then reads three things back:
 * the screen as text, the client's GameModel, and the stub server's player record (Demo). Touch,
 * Dispatch and VillageToTerritory replay fixed routes through the UI, so they depend on the tile
 * layout around the castle at (20, -20). Time moves by replacing Server.Clock, and then calling
 * Synchronize or Update so the client catches up. Refusal calls the server's endpoints with the
 * demo's session, so the server's rules are checked apart from the client's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FennoRo.CameraParameter;
using FennoRo.CameraBehavior;
using FennoRo.Map;
using FennoRo.Models;
using FennoRo.RPC;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Point = FennoRo.Models.Point;

namespace FennoRo.Tests
{
    // The jobs of the Map scene, each run from the program's start in the host (login, City, the footer's Map),
    // then the map rules they rest on.
    public class MapJobsTests
    {
        // Force login of DemoLord, the dungeon guide closed, then the footer's Map: the camera is over the castle (20, -20).
        static Harness Map(Action<Stubs.Player> setup = null)
        {
            // The setup callback edits the stub player before login, which lets a test start with
            // other fame, money, units or queues.
            var harness = new Harness().LogIn(setup);
            harness.Do("tap Map", 90);
            Assert.Contains("scene: Map", harness.Screen());
            return harness;
        }

        // A finger on the tile (dx, dy) away from the one at the camera's centre: the map's camera sees 3 screen pixels a
        // world unit, a tile steps (64, -38) along x and (64, 38) along y.
        static string Touch(int dx, int dy)
        {
            // Pixels are the world step times 3, with its sign kept. For Touch(1, 0) that gives x
            // = 320 + 192 = 512 and y = 480 - 114 = 366. For Touch(-2, 1) it gives (128, 822), the
            // tile (18, -19) when the camera is on (20, -20).
            return "touch MapController/button " + (320 + 3 * 64 * (dx + dy)) + " " + (480 + 3 * 38 * (dy - dx));
        }

        static Point Center()
        {
            // This is the tile under the camera's centre, which the tests compare with the target
            // of each camera move.
            return GameObject.Find("MapWholeView").GetComponent<MapWholeView>().Center;
        }

        // The free land east of the castle (21, -20), attacked by the castle's unit (30 minutes away).
        static void Dispatch(Harness harness)
        {
            // Tile (1, 0) is only (21, -20) while the camera is still on the castle, so this must
            // run before any camera move.
            harness.Do(Touch(1, 0));
            harness.Do("tap MapTileOutlinePanel/dispatchButton", 60);
            harness.Do("tap sortieButton");
            harness.Do("tap rightButton", 60);
        }

        // From a tile's detail to the demo's village (23, -18) by the village list: its detail's village to territory.
        static void VillageToTerritory(Harness harness)
        {
            harness.Do("tap MapTileDetailPanel/closeButton");
            harness.Do("tap areaButtonPrefab(Clone)");
            // The second list item is the demo's village at (23, -18), as the village list test
            // shows. Touch(0, 0) then hits it because the camera has just centred there.
            harness.Do("tap VillageListItem(Clone)#2/moveButton", 60);
            harness.Do(Touch(0, 0));
            harness.Do("tap detailButton");
            harness.Do("tap villageToTerritoryButton/_button");
        }

        static string Refusal(Harness harness, string path, JObject args)
        {
            // The session id makes the stub server treat the call as coming from the logged-in
            // demo player. The null-conditional gives null when the reply has no rpcoderError, so
            // a call that is let through returns null rather than throwing.
            args["TSSID"] = harness.Demo.SessionId;
            return (string)harness.Server.Call(path, args)["rpcoderError"]?["message"];
        }

        [Fact]
        public void BrowsingLoadsTheTilesAroundTheCameraWithTheirLabelsAndTheMiniMapCursor()
        {
            using (var harness = Map())
            {
                var world = GameModel.Current.Map.WorldMap;
                Assert.Equal(new Point(20, -20), Center());
                Assert.Equal("DemoLord Castle", world[20, -20].Detail.Village.VillageName);
                Assert.Equal(5, world[22, -22].Detail.RelationType);    // the rival's territory
                Assert.True(world[21, -20].IsLoaded);
                // The client's tile must carry the same terrain id that the stub server generates
                // for that coordinate.
                Assert.Equal(harness.Server.Terrain(21, -20), world[21, -20].OutlineID);
                var screen = harness.Screen();
                Assert.Contains("tileLabelObject: DemoLord Castle", screen);
                Assert.Contains("tileLabelObject: DemoLord Territory", screen);

                // Each tap of the label button moves the labels to their next kind. The first tap
                // gives alliance names in place of village names, and the second gives the free
                // tiles' power.
                harness.Do("tap tileLabelButtonPrefab(Clone)");
                screen = harness.Screen();
                Assert.Contains("tileLabelObject: Order of Dawn", screen);
                Assert.DoesNotContain("tileLabelObject: DemoLord Castle", screen);
                harness.Do("tap tileLabelButtonPrefab(Clone)");
                screen = harness.Screen();
                Assert.DoesNotContain("tileLabelObject: Order of Dawn", screen);
                // The trailing newline in the pattern makes the label a single digit from 1 to 4,
                // with nothing after it.
                Assert.Matches(new Regex(@"tileLabelObject: [1-4]\n"), screen);    // the free tiles' power

                // the mini map's cursor stands for the centre (its frame of 200 shows the 2002 tiles' diagonals)
                var cursor = GameObject.Find("MapWholeView").transform.Find("miniMapObject/cursorObject");
                Assert.Equal(0f, cursor.localPosition.x, 3);
                // For (20, -20) the mini map's y is 20 × (-200/2002) + (-20) × (200/2002) = -40 ×
                // 200/2002, about -4.0. The two x terms cancel to 0.
                Assert.Equal(-40 * 200f / 2002f, cursor.localPosition.y, 3);
            }
        }

        // Unity wakes a scene's objects in no set order: the tile views (whose Start sets the map's size) may wake before
        // the controller that initializes them.
        [Fact]
        public void TheMapStartsWhenItsTileViewsWakeBeforeItsController()
        {
            var roots = Host.Scenes.Table["Map"].Roots;
            // This swaps the second and third root objects. The scene table is shared by every
            // test, so the finally block restores the original array even when an assertion fails.
            Host.Scenes.Table["Map"].Roots = new[] { roots[0], roots[2], roots[1] }.Concat(roots.Skip(3)).ToArray();
            try
            {
                using (var harness = Map())
                {
                    Assert.Equal(new Point(20, -20), Center());
                    Assert.Contains("tileLabelObject: DemoLord Castle", harness.Screen());
                }
            }
            finally
            {
                Host.Scenes.Table["Map"].Roots = roots;
            }
        }

        [Fact]
        public void TappingATileShowsItsOutlineThenItsDetail()
        {
            using (var harness = Map())
            {
                harness.Do("touch MapController/button 700 480");    // a press beside the screen first
                // The outline must follow this touch alone, even after the stray press before it.
                harness.Do(Touch(-2, 1));
                var screen = harness.Screen();
                Assert.Contains("MapTileOutlinePanel/territoryName: DemoLord Territory / (18,-19)", screen);
                Assert.Contains("MapTileOutlinePanel/ownerName: DemoLord", screen);

                harness.Do("tap detailButton");
                screen = harness.Screen();
                Assert.Contains("MapTileDetailPanel/background/title: Territory name:DemoLord Territory(18,-19)", screen);
                Assert.Contains("informationView/tileLevel: 1", screen);
                Assert.Contains("levelUpButton/_button: Level up", screen);
                Assert.Contains("territoryToVillageButton/_button: Territory to village", screen);
                // The detail of a territory offers a change to village, but not the village's
                // change back.
                Assert.DoesNotContain("villageToTerritoryButton", screen);

                harness.Do("tap MapTileDetailPanel/closeButton");
                harness.Do(Touch(1, 0));
                screen = harness.Screen();
                // With the detail closed, a touch selects a tile again and the outline is replaced
                // by the new tile's outline.
                Assert.Contains("MapTileOutlinePanel/territoryName: Empty land / (21,-20)", screen);
                Assert.Contains("MapTileOutlinePanel/ownerName: NPC", screen);
            }
        }

        // The second opening of a tile's detail shows the buttons of that tile only (empty land: no territory buttons).
        [Fact]
        public void TheDetailOpenedAgainShowsOnlyItsTilesButtons()
        {
            using (var harness = Map())
            {
                harness.Do(Touch(1, 0));
                harness.Do("tap detailButton");
                harness.Do("tap MapTileDetailPanel/closeButton");
                // The same tile is opened twice so that any buttons added for the first opening
                // would show up on the second.
                harness.Do(Touch(1, 0));
                harness.Do("tap detailButton");
                var screen = harness.Screen();
                Assert.Contains("MapTileDetailPanel/background/title: Empty tile name:Empty land", screen);
                Assert.Contains("MapTileDetailPanel/dispatchButton/_button: Dispatch", screen);
                Assert.DoesNotContain("levelUpButton", screen);
                Assert.DoesNotContain("destructionButton", screen);
                Assert.DoesNotContain("territoryToVillageButton", screen);
            }
        }

        // A finger drags the map: the camera moves by the finger's way (300 pixels, 100 units of the map's camera) and, more
        // than 5 tiles from the last load, the tiles around the new centre load.
        [Fact]
        public void DraggingTheMapMovesTheCameraAndLoadsTheTilesAtTheNewCentre()
        {
            using (var harness = Map())
            {
                var world = GameModel.Current.Map.WorldMap;
                // Tile (22, -33) is 13 rows from the castle, outside the area loaded at login.
                Assert.False(world[22, -33].IsLoaded);
                harness.Do("drag MapController/button 300,300", 60);
                // Before the drag, the camera over (20, -20) is at 20 × (64, -38) + (-20) × (64,
                // 38) = (0, -1520). The 300-pixel drag moves it 100 units, against the finger in
                // each axis.
                Assert.Equal(new Vector3(-100f, -1620f, 0f), GameObject.Find("MainCamera").transform.position);
                // Converting back, (-100, -1620) gives x + y = -100/64 and y - x = -1620/38. So x
                // is about 20.5 and y about -22.1, which rounds to (21, -22).
                Assert.Equal(new Point(21, -22), Center());
                harness.Do(Touch(0, 0));
                Assert.Contains("MapTileOutlinePanel/territoryName: Empty land / (21,-22)", harness.Screen());

                harness.Do("drag MapController/button 300,300", 60);
                harness.Do("drag MapController/button 300,300", 60);
                // After three drags the camera is at (-300, -1820), which rounds to (22, -26). The
                // second drag only reached (21, -24), 4 rows from the last load. The third is 6
                // rows away, so it reloads, and (22, -33) falls inside the new area.
                Assert.Equal(new Point(22, -26), Center());
                Assert.Equal(new Point(22, -26), GameModel.Current.Map.CurrentTilePoint);
                Assert.True(world[22, -33].IsLoaded);
            }
        }

        [Fact]
        public void SearchByCoordinatesClampsTheInputAndMovesTheCamera()
        {
            using (var harness = Map())
            {
                harness.Do("tap positionButtonPrefab(Clone)");
                Assert.Contains("inputTextX: 20", harness.Screen());
                // The letter is dropped from the input, so "-3x5" becomes -35. The Y input of 9999
                // is clamped to 500.
                harness.Do("type inputTextX -3x5", 5);
                harness.Do("type inputTextY 9999", 5);
                var screen = harness.Screen();
                Assert.Contains("inputTextX: -35", screen);
                Assert.Contains("inputTextY: 500", screen);

                harness.Do("tap moveAxisButton", 60);
                Assert.Equal(new Point(-35, 500), GameModel.Current.Map.CurrentTilePoint);
                Assert.Equal(new Point(-35, 500), Center());
                // The tiles around the new point are loaded on arrival, not only the camera
                // position.
                Assert.True(GameModel.Current.Map.WorldMap[-35, 500].IsLoaded);

                // text that doesn't parse keeps the old value
                harness.Do("tap positionButtonPrefab(Clone)");
                // A lone minus sign doesn't parse, so Y keeps 500 and the move button leaves the
                // camera where it is.
                harness.Do("type inputTextY -", 5);
                harness.Do("tap moveAxisButton", 30);
                Assert.Equal(new Point(-35, 500), Center());
            }
        }

        [Fact]
        public void VillageListMovesTheCameraToTheVillage()
        {
            using (var harness = Map())
            {
                harness.Do("tap areaButtonPrefab(Clone)");
                Assert.Contains("VillageListItem(Clone)#2/cityText: DemoLord Village(23,-18)", harness.Screen());
                harness.Do("tap VillageListItem(Clone)#2/moveButton", 60);
                // Moving through the list also makes that village the city's current village.
                Assert.Equal(2, GameModel.Current.City.CurrentVillageId);
                Assert.Equal(new Point(23, -18), Center());
                harness.Do(Touch(0, 0));
                Assert.Contains("MapTileOutlinePanel/territoryName: DemoLord Village / (23,-18)", harness.Screen());
            }
        }

        [Fact]
        public void SortieDispatchesAUnitThatArrivesOnTheServerClock()
        {
            using (var harness = Map())
            {
                var demo = harness.Demo;
                // The start is read once, so that later clocks can be set as fixed offsets from
                // it.
                var start = harness.Server.Clock();
                harness.Do(Touch(1, 0));
                harness.Do("tap MapTileOutlinePanel/dispatchButton", 60);
                var screen = harness.Screen();
                Assert.Contains("SortiePanel(Clone)/background/title: Dispatch target:Empty land(21,-20)", screen);
                Assert.Contains("dispatchUnitDataItemPrefab(Clone)#2/Value: 2.0", screen);    // the slowest card's move
                harness.Do("tap sortieButton");
                Assert.Contains("Required time: 00:30:00", harness.Screen());
                harness.Do("tap rightButton", 60);

                var item = demo.QueueBattle.Single();
                // The server queue holds a single item of kind 302, aimed at (21, -20).
                Assert.Equal(new[] { 302, 21, -20 }, new[] { (int)item["operation_kind_id"], (int)item["target_x"], (int)item["target_y"] });
                // The trip takes the 30 minutes the confirmation showed, counted from creation to
                // reserve date on the server's dates.
                Assert.Equal(TimeSpan.FromMinutes(30), DateTime.Parse((string)item["reserve_date"]) - DateTime.Parse((string)item["create_date"]));
                harness.Do("tap attackButtonPrefab(Clone)");
                screen = harness.Screen();
                Assert.Contains("BattleQueueItem(Clone)/actionText: Attack", screen);
                Assert.Contains("BattleQueueItem(Clone)/toButton: (21,-20)", screen);
                Assert.Contains("BattleQueueItem(Clone)/timeText: Remaining time 00:", screen);

                // it takes the free land, then comes back in the time it went
                harness.Server.Clock = () => start.AddMinutes(31);
                harness.Synchronize();
                // The taken land becomes a village record of type 3, and a kind 304 item takes the
                // dispatch's place in the queue.
                Assert.Equal(3, demo.Villages.Single(v => v.X == 21 && v.Y == -20).Type);
                Assert.Equal(304, (int)demo.QueueBattle.Single()["operation_kind_id"]);
            }
        }

        // Dispatching to the unit's own village or with an empty unit: the sortie panel doesn't let it go.
        [Fact]
        public void SortieKeepsBackEmptyUnitsAndUnitsAtHome()
        {
            // Unit 9 is added to village 1 with no cards, so it can serve as the empty unit on the
            // sortie panel's second tab.
            using (var harness = Map(demo => demo.Units.Add(new Stubs.UnitState { UnitId = 9, VillageId = 1 })))
            {
                // Tile (0, 0) is the castle itself, where the first unit already stands.
                harness.Do(Touch(0, 0));
                harness.Do("tap MapTileOutlinePanel/dispatchButton", 60);
                Assert.Contains("sortieButton: Dispatch (disabled)", harness.Screen());
                harness.Do("tap SortieController/SortiePanel(Clone)/background/closeButton");

                harness.Do(Touch(1, 0));
                harness.Do("tap MapTileOutlinePanel/dispatchButton", 60);
                // Against free land, the same first unit's button is enabled. The second tab then
                // switches the panel to the empty unit 9.
                Assert.Contains("sortieButton: Dispatch", harness.Screen());
                harness.Do("tap tabList2");
                var screen = harness.Screen();
                Assert.Contains("sortieButton: Dispatch (disabled)", screen);
                Assert.Contains("emptyMessage: Empty unit", screen);
            }
        }

        // Your own territory can be reinforced, not attacked.
        [Fact]
        public void YourOwnTerritorysAttackIsDisabled()
        {
            using (var harness = Map())
            {
                harness.Do(Touch(-2, 1));
                harness.Do("tap MapTileOutlinePanel/dispatchButton", 60);
                var screen = harness.Screen();
                Assert.Contains("SortiePanel(Clone)/background/title: Dispatch target:DemoLord Territory(18,-19)", screen);
                Assert.Contains("sortieButton: Dispatch (disabled)", screen);
                // The newline after "Reinforce" shows the button has no "(disabled)" suffix.
                Assert.Contains("reinforcementButton: Reinforce\n", screen);
            }
        }

        [Fact]
        public void BattleQueueCancelsAUnitOnItsWayAndReturnsItNowWithCP()
        {
            using (var harness = Map())
            {
                var demo = harness.Demo;
                var start = harness.Server.Clock();
                // Pinning the clock makes the dispatch's create and reserve dates exact offsets of
                // start.
                harness.Server.Clock = () => start;
                Dispatch(harness);
                harness.Server.Clock = () => start.AddMinutes(5);    // called back after 5 minutes, it is 5 minutes from home
                harness.Do("tap attackButtonPrefab(Clone)");
                harness.Do("tap cancelButtonPrefab(Clone)");
                Assert.Contains("Cancel battle or not", harness.Screen());
                harness.Do("tap rightButton", 60);
                Assert.Equal(304, (int)demo.QueueBattle.Single()["operation_kind_id"]);
                // Called back 5 minutes out, the unit needs 5 more to get home, so the return is
                // due at start + 10 minutes, give or take a second.
                Assert.InRange((DateTime.Parse((string)demo.QueueBattle.Single()["reserve_date"]) - start.AddMinutes(10)).TotalSeconds, -1, 1);
                Assert.Equal(304, demo.Units[0].MoveType);

                harness.Do("tap attackButtonPrefab(Clone)");
                Assert.Contains("BattleQueueItem(Clone)/actionText: Return", harness.Screen());
                harness.Do("tap ReturnTroopsNowButton(Clone)");
                // The price is 30 CP out of the demo's 500. Paying it leaves 470 and removes the
                // return item from the queue.
                Assert.Contains("Return the troops now for 30 CP? (you have 500 CP)", harness.Screen());
                harness.Do("tap rightButton", 60);
                Assert.Equal(470, demo.Cp);
                Assert.Empty(demo.QueueBattle);
                Assert.Equal(0, demo.Units[0].MoveType);
                var screen = harness.Screen();
                Assert.Contains("Return troops now success", screen);
                Assert.Contains("cpText: 470", screen);
            }
        }

        // Sent 10 minutes ago and called back after 4, the unit was home 2 minutes ago: once the client's queue ends its
        // return, it can be sent again.
        [Fact]
        public void ACalledBackUnitCanBeDispatchedAgainOnceHome()
        {
            using (var harness = Map())
            {
                var start = harness.Server.Clock();
                // The dispatch is dated 10 minutes back and the call back 6 minutes back, so the
                // return was due 2 minutes before start.
                harness.Server.Clock = () => start.AddMinutes(-10);
                Dispatch(harness);
                harness.Server.Clock = () => start.AddMinutes(-6);
                harness.Do("tap attackButtonPrefab(Clone)");
                harness.Do("tap cancelButtonPrefab(Clone)");
                harness.Do("tap rightButton", 60);
                Assert.Equal(304, (int)harness.Demo.QueueBattle.Single()["operation_kind_id"]);
                harness.Server.Clock = () => start;

                harness.Do(Touch(1, 0));
                harness.Do("tap MapTileOutlinePanel/dispatchButton", 60);
                // The newline after "Dispatch" rules out the "(disabled)" suffix, so the unit
                // counts as home again.
                Assert.Contains("sortieButton: Dispatch\n", harness.Screen());
                harness.Do("tap sortieButton");
                harness.Do("tap rightButton", 60);
                Assert.Equal(302, (int)harness.Demo.QueueBattle.Single()["operation_kind_id"]);
            }
        }

        [Fact]
        public void TerritoryLevelsUpBecomesAVillageIsRemovedAndItsChangesCancel()
        {
            using (var harness = Map())
            {
                var demo = harness.Demo;
                var start = harness.Server.Clock();
                // Tile (-2, 1) is the demo's territory at (18, -19), the target of all the changes
                // below.
                harness.Do(Touch(-2, 1));
                harness.Do("tap detailButton");

                harness.Do("tap levelUpButton/_button");
                // The level-up costs 100 fame, taking it from 120 to 20.
                Assert.Contains("Using fame  120 → 20", harness.Screen());
                harness.Do("tap rightButton", 60);
                // Fame is widened to double so that it fits in one array with the kind; the
                // level-up is queued as kind 202.
                Assert.Equal(new[] { 202.0, 20 }, new[] { (double)(int)demo.QueueTerritory.Single()["operation_kind_id"], demo.Fame });
                Assert.Contains("queueTerritoryView/territoryText: During level up", harness.Screen());
                // While the level-up is queued, the button is disabled.
                Assert.Contains("levelUpButton/_button: Level up (disabled)", harness.Screen());
                harness.Do("tap queueTerritoryView/cancelButton");
                harness.Do("tap rightButton", 60);
                Assert.Empty(demo.QueueTerritory);
                Assert.Equal(120, demo.Fame);

                var money = demo.Money;
                harness.Do("tap territoryToVillageButton/_button");
                harness.Do("tap rightButton", 60);
                Assert.Equal(206, (int)demo.QueueTerritory.Single()["operation_kind_id"]);
                // 1500 gold is taken for the change, but income may add up to 1 more while it
                // runs. So the difference lies between -1 and 0.
                Assert.InRange(money - 1500 - demo.Money, -1, 0);    // the village hall's gold (and a moment's income)
                harness.Do("tap queueTerritoryView/cancelButton");
                harness.Do("tap rightButton", 60);
                // The cancel returns the 1500, again allowing up to 1 more from income.
                Assert.InRange(demo.Money - money, 0, 1);

                harness.Do("tap destructionButton/_button");
                harness.Do("tap rightButton", 60);
                Assert.Equal(204, (int)demo.QueueTerritory.Single()["operation_kind_id"]);
                Assert.Contains("queueTerritoryView/territoryText: During destruction", harness.Screen());

                // the demo's village goes back to a territory
                VillageToTerritory(harness);
                harness.Do("tap rightButton", 60);
                // The destruction of the territory (kind 204) and the change of village 2 (kind
                // 205) are queued together.
                Assert.Equal(new[] { 204, 205 }, demo.QueueTerritory.Select(q => (int)q["operation_kind_id"]));

                // their time is up on the server clock
                harness.Server.Clock = () => start.AddMinutes(11);
                harness.Synchronize();
                Assert.Empty(demo.QueueTerritory);
                Assert.DoesNotContain(demo.Villages, v => v.X == 18 && v.Y == -19);
                // Village 2 ends with type 3, the same type the taken free land gets in the sortie
                // test.
                Assert.Equal(3, demo.Villages.Single(v => v.Id == 2).Type);
            }
        }

        // The code's refusals: not enough fame or gold, the last level, the village limit, a village with builds queued.
        [Fact]
        public void TerritoryChangesAreRefusedByTheClientAndTheServer()
        {
            using (var harness = Map(demo =>
            {
                // Fame 50 is below the level-up's 100, and money 100 is below the 1500 for a
                // change to village.
                demo.Fame = 50;
                demo.Money = 100;
                // Queuing this item on village 2 sets up the refusal of changing that village back
                // to a territory.
                demo.QueueFacility.Add(new JObject
                {
                    ["queue_id"] = 800, ["create_date"] = Stubs.GameServer.Date(DateTime.Now), ["reserve_date"] = Stubs.GameServer.Date(DateTime.Now.AddHours(1)),
                    ["operation_kind_id"] = 202, ["village_id"] = 2, ["panel_id"] = 1, ["reload_time"] = null,
                });
            }))
            {
                var demo = harness.Demo;
                // Village 3 is the territory at (18, -19), the same one the queue test later finds
                // by this id.
                var territory = new JObject { ["village_id"] = 3 };
                harness.Do(Touch(-2, 1));
                harness.Do("tap detailButton");
                harness.Do("tap levelUpButton/_button");
                Assert.Contains(TermDefinition.Instance.LackOfFame, harness.Screen());
                harness.Do("tap rightButton");
                harness.Do("tap territoryToVillageButton/_button");
                Assert.Contains("Not enough gold: needs 1500, you have 100.", harness.Screen());
                harness.Do("tap rightButton");
                // The server gives the same refusals when called past the client's checks.
                Assert.Equal("not enough fame", Refusal(harness, "/village/levelup_territory.php", territory));
                Assert.Equal("not enough gold", Refusal(harness, "/village/territory_to_village.php", territory));
                Assert.Equal("the village has constructions in progress", Refusal(harness, "/village/village_to_territory.php", new JObject { ["village_id"] = 2 }));

                // the last level (the map tiles asked for again, as a move of the camera would)
                demo.Villages.Single(v => v.Id == 3).Level = 3;
                // The client keeps the levels it loaded, so the tiles are fetched again and frames
                // run for the reply before the button is tried.
                GameModel.Current.Map.GetMap(20, -20);
                Player.Frames(30);
                harness.Do("tap levelUpButton/_button");
                Assert.Contains(TermDefinition.Instance.LevelLimit, harness.Screen());
                harness.Do("tap rightButton");
                Assert.Equal("the territory is at its highest level", Refusal(harness, "/village/levelup_territory.php", territory));

                // the villages the total fame allows: the demo has one, two more are made
                demo.Money = 9000;
                demo.Villages.Add(new Stubs.VillageState { Id = 50, Name = "Second", X = 30, Y = -30, Type = 2 });
                demo.Villages.Add(new Stubs.VillageState { Id = 51, Name = "Third", X = 31, Y = -30, Type = 2 });
                Assert.Equal("no more villages can be made", Refusal(harness, "/village/territory_to_village.php", territory));
                // The client learns of the two added villages only through this synchronize, and
                // it checks the village limit against them.
                harness.Synchronize();
                harness.Do("tap territoryToVillageButton/_button", 60);
                Assert.Contains(TermDefinition.Instance.VillageLimit, harness.Screen());
                harness.Do("tap rightButton");

                // a village with builds queued stays a village
                VillageToTerritory(harness);
                // The client refuses before any call, so nothing reaches the server's territory
                // queue.
                Assert.Contains(TermDefinition.Instance.VillageHasFacilityQueue, harness.Screen());
                Assert.Empty(demo.QueueTerritory);
            }
        }

        // The server's refusals of a sortie: an empty unit, the unit's own village, a call back too late.
        [Fact]
        public void SortieRefusalsAtTheServerAndTheLateCancelAtTheClient()
        {
            using (var harness = Map(demo => demo.Units.Add(new Stubs.UnitState { UnitId = 9, VillageId = 1 })))
            {
                // The argument set for a kind 302 dispatch of a unit to a tile; the session id is
                // added in Refusal.
                var dispatch = new Func<int, int, int, JObject>((unit, x, y) => new JObject { ["unit_id"] = unit, ["move_type"] = 302, ["target_x"] = x, ["target_y"] = y });
                Assert.Equal("the unit has no cards", Refusal(harness, "/battle/dispatch_unit.php", dispatch(9, 21, -20)));
                // Unit 1 stands in the castle at (20, -20), and (18, -19) is the demo's own
                // territory.
                Assert.Equal("the unit is in that village already", Refusal(harness, "/battle/dispatch_unit.php", dispatch(1, 20, -20)));
                Assert.Equal("you can't attack your own or your alliance's land", Refusal(harness, "/battle/dispatch_unit.php", dispatch(1, 18, -19)));

                var start = harness.Server.Clock();
                Dispatch(harness);
                var item = harness.Demo.QueueBattle.Single();
                // At 29.5 minutes the 30-minute trip has only half a minute left, inside the last
                // minute in which calling back is refused.
                harness.Server.Clock = () => start.AddMinutes(29.5);
                harness.Synchronize();
                Assert.Equal("too late to call the unit back", Refusal(harness, "/battle/cancel.php", new JObject { ["queue_id"] = item["queue_id"] }));
                harness.Do("tap attackButtonPrefab(Clone)");
                harness.Do("tap cancelButtonPrefab(Clone)");
                // The client refuses on its own side with the one-minute rule, without calling the
                // server.
                Assert.Contains("It cannot be cancelled in the last 1 minutes.", harness.Screen());
            }
        }

        [Fact]
        public void CoordinatesConvertBackToTheSameTile()
        {
            // the map's tile steps (the tile image 128 wide) and the mini map's (a frame of 200 for 2002 tiles)
            foreach (var coordinate in new[] { new CoordinateTransformer(64f, -38f, 64f, 38f), new CoordinateTransformer(200f / 2002f, -200f / 2002f, 200f / 2002f, 200f / 2002f) })
            {
                foreach (var p in new[] { new Point(0, 0), new Point(20, -20), new Point(-500, 500), new Point(500, 499), new Point(-1, -333) })
                {
                    // Each point must survive the trip to screen space and back in both the map's
                    // scale and the mini map's, including points near the 500 edge.
                    Assert.Equal(p, coordinate.ConvertBack(coordinate.Convert(p)));
                }
            }
            var map = new CoordinateTransformer(64f, -38f, 64f, 38f);
            Assert.Equal(new Vector2(64f, -38f), map.Convert(1, 0));
            // For (70, -30), x + y = 70/64 and y - x = -30/38. That gives about (0.94, 0.15),
            // which rounds to (1, 0).
            Assert.Equal(new Point(1, 0), map.ConvertBack(70f, -30f));    // a point inside the tile rounds to it
        }

        // The outline panels of 128 x 128 tiles around (0, 0), read from the server's comma separated hex.
        [Fact]
        public void OutlinePanelsIndexTheTilesAndHoldTheServersTerrain()
        {
            // A panel index is the floor of (x + 64) / 128. For -500 that is floor(-436/128) = -4,
            // and 63 and 64 fall on either side of the border at 64.
            Assert.Equal(new[] { -4, -1, 0, 0, 1, 4 }, new[] { -500, -65, -64, 63, 64, 500 }.Select(MapOutlinePanel.GetIndex));
            // The offset is x + 64 minus the panel's start. For -500 that is -436 + 512 = 76, and
            // for -65 it is 127, the last tile of panel -1.
            Assert.Equal(new[] { 76, 127, 0, 127, 0, 52 }, new[] { -500, -65, -64, 63, 64, 500 }.Select(MapOutlinePanel.GetOffset));
            var range = MapOutlinePanel.GetPanelRangeFromIndex(-1, 1);
            // Panel index -1 covers x from -192 to -65, and index 1 covers y from 64 to 191.
            Assert.Equal(new[] { -192, 64, -65, 191 }, new[] { range.MinX, range.MinY, range.MaxX, range.MaxY });

            using (var harness = Map())
            {
                var outline = GameModel.Current.Master.MapOutline;
                // The points sit on both sides of panel borders: -65 and -64 in x, the last tile
                // of panel 0 at (63, 63), and the first tile of panel 1 in x at 64.
                var tiles = new[] { new Point(-65, -20), new Point(-64, -20), new Point(63, 63), new Point(64, -65), new Point(21, -20) };
                foreach (var p in tiles)
                {
                    outline.LoadAsync(p.X, p.Y);
                }
                // Loads are asynchronous, so frames run before the panels are read.
                Player.Frames(30);
                Assert.Equal(tiles.Select(p => harness.Server.Terrain(p.X, p.Y)), tiles.Select(p => outline[p.X, p.Y].Id));
                // The coordinate 501 is past the last row, which the outline marks with -1.
                Assert.Equal(-1, GameModel.Current.Map.WorldMap[501, 0].OutlineID);    // off the map
            }
        }

        // The camera counts as moving while any of the last frames differs; it reports the stop once (MoveManager is internal).
        [Fact]
        public void MoveManagerReportsTheStopOnce()
        {
            var stops = new List<int>();
            var type = typeof(MapController).Assembly.GetType("FennoRo.Map.MoveManager`1").MakeGenericType(typeof(int));
            // The manager is created with the stop callback, 3 and 0.
            var move = Activator.CreateInstance(type, new Action<int>(stops.Add), 3, 0);
            var check = type.GetMethod("Check");
            // The first value gives false without a report. Changes give true, and the third equal
            // value in a row (2, then 5) turns the result false. A fourth equal value stays false
            // without a second report.
            Assert.Equal(new[] { false, true, true, true, false, false, true, true, false, false }, new[] { 0, 1, 2, 2, 2, 2, 5, 5, 5, 5 }.Select(x => (bool)check.Invoke(move, new object[] { x })));
            Assert.Equal(new[] { 2, 5 }, stops);
        }

        // Magnification stays between the parameter's min and max; a zoom to a target ends there.
        [Fact]
        public void ZoomClampsTheMagnification()
        {
            var zoom = new ZoomCameraBehaviour(new ZoomParameter { BasePosition = new Vector3(0f, 0f, 160f) });
            zoom.SetMagnification(3f);
            // A magnification of 3 is clamped to 2, and the size is the base 160 divided by it,
            // giving 80.
            Assert.Equal(new[] { 2f, 80f }, new[] { zoom.Magnification, zoom.CurrentSize });
            zoom.SetMagnification(0.5f);
            Assert.Equal(new[] { 1f, 160f }, new[] { zoom.Magnification, zoom.CurrentSize });

            zoom.SetTargetMagnification(5f);
            // The step count is bounded, so a zoom that never ends fails the assertion instead of
            // looping.
            for (var i = 0; i < 30 && !zoom.IsEnd(); i++)
            {
                zoom.Update(zoom.Speed / 30f);
            }
            Assert.True(zoom.IsEnd());
            // The target 5 is clamped like a direct setting, so the zoom ends at 2.
            Assert.Equal(new[] { 2f, 80f }, new[] { zoom.Magnification, zoom.CurrentSize });

            using (var harness = Map())
            {
                var camera = GameObject.Find("MainCamera");
                camera.GetComponent<CameraController>().SetMagnification(4f);
                // In the scene the camera's 4 also ends at size 80, the size the clamp to 2 gave
                // above.
                Assert.Equal(80f, camera.GetComponent<Camera>().orthographicSize);
            }
        }

        // Items end when their time is up on the client's clock, but not while the server delays them (reload_time); a battle
        // item that ends synchronizes unless another ends within 5 seconds after it.
        [Fact]
        public void QueueItemsEndAtTheirTime()
        {
            using (var harness = Map())
            {
                harness.Do(Touch(-2, 1));
                harness.Do("tap detailButton");
                harness.Do("tap levelUpButton/_button");
                harness.Do("tap rightButton", 60);
                var queue = GameModel.Current.Map.TerritoryQueue;
                // This item's reserve date is 5 minutes past, but its reload time holds it back.
                var delayed = new QueueTerritory { QueueId = 99, OperationKindId = (int)QueueOperationKind.LevelUp, VillageId = 50, ReserveDate = Stubs.GameServer.Date(GameModel.Current.Now.AddMinutes(-5)), ReloadTime = 10 };
                queue.Add(delayed);
                var ended = new List<QueueTerritory>();
                queue.Updated += (type, items) => { if (type == QueueUpdateType.Remove) ended.AddRange(items); };

                // At 30 minutes neither item ends. At 61 only the level-up queued by the tap ends,
                // while item 99 stays in the queue though its date has passed.
                queue.Update(GameModel.Current.Now.AddMinutes(30));
                Assert.Empty(ended);
                queue.Update(GameModel.Current.Now.AddMinutes(61));
                Assert.Equal(new[] { 202 }, ended.Select(q => q.OperationKindId));
                Assert.Equal(new[] { 99 }, queue.Select(q => q.QueueId));
                // The ended level-up is applied to the client's copy of territory 3, which reaches
                // level 2.
                Assert.Equal(2, GameModel.Current.Map.WorldMap.GetByVillageId(3).Village.VillageLevel);

                var synchronized = 0;
                // Only synchronize requests are counted, and the counter is raised with
                // Interlocked.
                harness.Server.Log = line => { if (line.Contains("/startup/synchronize.php")) System.Threading.Interlocked.Increment(ref synchronized); };
                var battles = GameModel.Current.Card.BattleQueue;
                var now = GameModel.Current.Now;
                battles.Add(new QueueBattle { QueueId = 70, OperationKindId = (int)QueueOperationKind.Attack, UnitId = 1, ReserveDate = Stubs.GameServer.Date(now.AddSeconds(-1)) });
                // Item 70 ended a second ago. Item 71 ends 10 minutes and 2 seconds later, far
                // beyond 5 seconds, so item 70's end must cause exactly one synchronize.
                battles.Add(new QueueBattle { QueueId = 71, OperationKindId = (int)QueueOperationKind.Attack, UnitId = 1, ReserveDate = Stubs.GameServer.Date(now.AddMinutes(10).AddSeconds(2)) });
                battles.Update(now);
                Player.Frames(90);    // the synchronization waits a second
                Assert.Equal(1, synchronized);
            }
        }
    }
}
