/*
 * Drives the City scene end to end through a Harness: it logs the demo player in, taps objects by
 * path, and reads the screen back as "path: label" lines alongside the player's data held by the
 * stub server. The first group of tests follows whole jobs: building, levelling up, rebuilding,
 * demolishing, the facility queue, finishing construction with CP, the resource header, new-info
 * buttons, advice, alliances, the area list and passers-by. The later tests call FacilityQueue,
 * FacilityBuildHelper and ResourceStatus directly through GameModel.Current, which LogIn fills. A
 * setup lambda given to LogIn changes the demo player before the login reads it. Each harness is
 * disposed by its using block.
 */
using System;
using System.IO;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;
using Xunit;
using GameServer = FennoRo.Stubs.GameServer;

namespace FennoRo.Tests
{
    // The jobs of the City scene, each run from the program's start in the host, then the queue and cost rules they rest on.
    public class CityJobsTests
    {
        // Empty panel 6 of the castle: the construction menu, then an item's detail, confirmed.
        static void BuildInn(Harness harness)
        {
            // The first item of the construction list is the Inn, 206, as the menu test asserts.
            // So this helper puts a level 0 Inn under construction on panel 6. It costs 300 money
            // and has a 60 second build time, as the job test checks.
            harness.Do("tap Facility(Clone)#6/facilityButton");
            harness.Do("tap ConstructionListItem(Clone)/ConstructionButton");
            harness.Do("tap constructionButton");
            // rightButton is the confirming button of the dialog that constructionButton opens;
            // the same tap confirms every dialog in these tests.
            harness.Do("tap rightButton", 60);
        }

        [Fact]
        public void SelectingAPanelOpensTheConstructionMenuOrTheOutline()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap Facility(Clone)#6/facilityButton");
                // Panel 6 holds no facility, so its button opens the construction menu rather than
                // an outline.
                Assert.Contains("constructionPanel/header: Construction menu", harness.Screen());

                // A path with no "#n" takes the first Facility clone, which here is the Lv.2
                // Castle, so the outline opens in place of the menu.
                harness.Do("tap Facility(Clone)/facilityButton");
                var screen = harness.Screen();
                Assert.DoesNotContain("Construction menu", screen);
                Assert.Contains("facilityOutlinePanel/background/title: Castle - Lv.2", screen);
                Assert.Contains("extensionButton: Level up facility", screen);
            }
        }

        [Fact]
        public void ConstructionMenuPagesGreysAndShowsTheDetail()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap Facility(Clone)#6/facilityButton");
                // Each list item carries its QueueItemListObject as Data, which gives the facility
                // ids in the order the menu shows them.
                var list = (UIScrollList)GameObject.Find("CityController").transform.Find("constructionPanel/FacilityMasterList").GetComponent<UIScrollList>();
                var items = Enumerable.Range(0, list.Count).Select(i => (ConstructionMenuView.QueueItemListObject)list.GetItem(i).Data).ToList();
                Assert.Equal(new[] { 206, 209, 210, 212, 214, 215, 217, 218 }, items.Select(x => x.FacilityId));
                // the Storehouse stands already (one at most) and the Stable needs a Workshop of Lv2
                var grey = items.Where(x => list.GetItem(items.IndexOf(x)).gameObject.GetComponentInChildren<UIButton>().color.r < 1).Select(x => x.FacilityId);
                Assert.Equal(new[] { 209, 218 }, grey);

                Assert.Contains("nextBtn: ", harness.Screen());
                Assert.DoesNotContain("nextBtn:  (disabled)", harness.Screen());
                harness.Do("tap nextBtn");
                // One page moves the snapped item by three. The next page lands on index 5, and
                // from there nextBtn is disabled. Back returns to index 2.
                Assert.Equal(5, list.SnappedItem.Index);
                Assert.Contains("nextBtn:  (disabled)", harness.Screen());
                harness.Do("tap backBtn");
                Assert.Equal(2, list.SnappedItem.Index);

                // With no "#n" the first item, the Inn, is opened, so the detail shows the Inn at
                // Lv.1.
                harness.Do("tap ConstructionListItem(Clone)/ConstructionButton");
                var screen = harness.Screen();
                Assert.Contains("facilityDetailPanel/background/title: Inn - Lv.1", screen);
                Assert.Contains("facilityDetail: Houses more troops.", screen);
                Assert.Contains("constructionButton: Construction facility", screen);
            }
        }

        [Fact]
        public void BuildLevelUpRebuildDemolishAndReturnAVillage()
        {
            // Panel 4's Inn starts at level 3, which later makes its outline offer Rebuild instead
            // of a level up.
            using (var harness = new Harness().LogIn(demo => demo.Home.Facilities.First(f => f.PanelId == 4).Level = 3))
            {
                var demo = harness.Demo;
                // The start time is read before the build, so the expected reserve date can be
                // derived from it. The server clock is a function that is reassigned below.
                var start = harness.Server.Clock();
                BuildInn(harness);
                var inn = demo.Home.Facilities.Single(f => f.PanelId == 6);
                Assert.Equal(new { Id = 206, Level = 0, Building = true }, new { Id = inn.FacilityId, Level = inn.Level, Building = inn.IsBuilding });
                // 3000 starting money less the Inn's 300.
                Assert.Equal(3000 - 300, (int)demo.Money);
                // Only the first 16 characters are compared, that is, down to the minute. This
                // lets a second or so pass between the clock read and the queue write.
                Assert.Equal(GameServer.Date(start.AddSeconds(60)).Substring(0, 16), ((string)demo.QueueFacility.Single()["reserve_date"]).Substring(0, 16));

                // its time is up on the server clock
                harness.Server.Clock = () => start.AddSeconds(61);
                // At 61 seconds the 60 second build is past due, so the sync brings back a level 1
                // Inn that is no longer building.
                harness.Synchronize();
                Assert.Equal(1, inn.Level);
                Assert.False(inn.IsBuilding);
                Assert.Contains("Facility(Clone)#6/facilityLevel: 1", harness.Screen());

                harness.Do("tap Facility(Clone)#6/facilityButton");
                harness.Do("tap extensionButton");
                harness.Do("tap rightButton", 60);
                // 202 is the extension operation, next to 201 for construction in the queue test.
                Assert.Equal(202, (int)demo.QueueFacility.Last()["operation_kind_id"]);

                // the Inn of panel 4 at its top level is rebuilt into a Grand Inn
                harness.Do("tap Facility(Clone)#4/facilityButton");
                Assert.Contains("extensionButton: Rebuild", harness.Screen());
                harness.Do("tap extensionButton");
                harness.Do("tap rightButton", 60);
                var rebuilt = demo.Home.Facilities.Single(f => f.PanelId == 4);
                // A rebuild swaps the facility id to 207, keeps 206 as the past id and starts
                // again at level 0.
                Assert.Equal(new { Id = 207, Past = (int?)206, Level = 0 }, new { Id = rebuilt.FacilityId, Past = rebuilt.PastFacilityId, Level = rebuilt.Level });

                harness.Do("tap Facility(Clone)#5/facilityButton");
                harness.Do("tap FacilityDetailButton");
                harness.Do("tap destructionButton");
                harness.Do("tap rightButton", 60);
                // Panel 5 is the Storehouse, as the build state test reads it. A confirmed
                // demolition marks it as destroying and queues operation 203.
                Assert.True(demo.Home.Facilities.Single(f => f.PanelId == 5).IsDestroying);
                Assert.Equal(203, (int)demo.QueueFacility.Last()["operation_kind_id"]);

                // panel 1 of the village that isn't home
                harness.Do("tap areaButtonPrefab(Clone)");
                // The second village list item is village 2. Moving there makes the next untagged
                // Facility tap open that village's first panel.
                harness.Do("tap VillageListItem(Clone)#2/moveButton", 90);
                harness.Do("tap Facility(Clone)/facilityButton");
                harness.Do("tap FacilityDetailButton");
                Assert.Contains("destructionButton: Return to territory", harness.Screen());
                harness.Do("tap destructionButton");
                harness.Do("tap rightButton", 60);
                // The return to territory goes into QueueTerritory as operation 205, not into
                // QueueFacility.
                Assert.Equal(205, (int)demo.QueueTerritory.Single()["operation_kind_id"]);
                Assert.Contains("VillageToTerritoryView/labelText: During village to territory", harness.Screen());

                // the switch is done: the panel closes and the City is free again
                harness.Server.Clock = () => start.AddMinutes(20);
                harness.Synchronize();
                Assert.DoesNotContain("VillageToTerritoryView/labelText", harness.Screen());
                Assert.False(CityController.isVillageToTerritory);
            }
        }

        [Fact]
        public void FacilityQueueListsItemsAndCancelsTheLast()
        {
            using (var harness = new Harness().LogIn())
            {
                var demo = harness.Demo;
                BuildInn(harness);
                harness.Do("tap Facility(Clone)#6/facilityButton");
                harness.Do("tap extensionButton");
                harness.Do("tap rightButton", 60);
                // The level 2 extension costs 600 more: 3000 − 300 − 600 = 2100.
                Assert.Equal(3000 - 300 - 600, (int)demo.Money);

                // actionButtonPrefab opens the facility queue list: one line per queued operation,
                // in order.
                harness.Do("tap actionButtonPrefab(Clone)");
                var screen = harness.Screen();
                Assert.Contains("FacilityQueueItem(Clone)/MessageText: Construction facility Inn(Lv1)", screen);
                Assert.Contains("FacilityQueueItem(Clone)#2/MessageText: Prepare extension facility Inn(Lv2)", screen);
                // only the facility's last item can be canceled
                Assert.Contains("FacilityQueueItem(Clone): Cancel construction (disabled)", screen);

                // Canceling the panel's last item, the extension, refunds its 600. That leaves
                // 2700 and the single 201 construction.
                harness.Do("tap FacilityQueueItem(Clone)#2");
                harness.Do("tap rightButton", 60);
                Assert.Equal(201, (int)demo.QueueFacility.Single()["operation_kind_id"]);
                Assert.Equal(3000 - 300, (int)demo.Money);
                Assert.DoesNotContain("FacilityQueueItem(Clone)#2", harness.Screen());
            }
        }

        [Fact]
        public void FinishConstructionNowSpendsCp()
        {
            using (var harness = new Harness().LogIn())
            {
                var demo = harness.Demo;
                BuildInn(harness);
                harness.Do("tap actionButtonPrefab(Clone)");
                // The offered price for finishing all construction is 50 CP.
                Assert.Contains("finishConstructionNowButton: Finish all construction now for 50 CP?", harness.Screen());
                harness.Do("tap finishConstructionNowButton");
                harness.Do("tap rightButton", 90);

                // The demo's CP goes from 500 to 450 on the server and on the client's UserPoint
                // alike. The emptied queue leaves the Inn at level 1 straight away.
                Assert.Equal(450, demo.Cp);
                Assert.Empty(demo.QueueFacility);
                Assert.Equal(1, demo.Home.Facilities.Single(f => f.PanelId == 6).Level);
                Assert.Equal(450, GameModel.Current.User.UserPoint.Cp);
                Assert.Contains("Facility(Clone)#6/facilityLevel: 1", harness.Screen());
            }
        }

        [Fact]
        public void ResourcesHeaderFollowsBuildingAndSync()
        {
            using (var harness = new Harness().LogIn())
            {
                Assert.Contains("HeaderView/goldAmount: 3000 / 5000", harness.Screen());
                Assert.Contains("HeaderView/populationAmount: 44", harness.Screen());
                BuildInn(harness);
                // The gold header drops to 2700 right after the build, with no Synchronize call,
                // while the crystal count below only follows after one.
                Assert.Contains("HeaderView/goldAmount: 2700 / 5000", harness.Screen());
                Assert.Contains("HeaderView/manaAmount: 2800 / 5000", harness.Screen());

                harness.Demo.Crystal = 42;
                harness.Synchronize();
                Assert.Contains("HeaderView/crystalAmount: 42", harness.Screen());
            }
        }

        [Fact]
        public void NewInfoShowsMailAndReportButtons()
        {
            using (var harness = new Harness().LogIn())
            {
                Assert.DoesNotContain("mailButtonPrefab(Clone)", harness.Screen());
                harness.Demo.UnreadMail = 3;
                harness.Demo.UnreadReport = 2;
                // The reload check is called directly rather than waiting out the reload time; the
                // 30 frames let the buttons appear.
                GameModel.Current.User.CheckNewInfo();    // as UserModel.Update does when the reload time is up
                Player.Frames(30);
                var screen = harness.Screen();
                Assert.Contains("NewInfoController/mailButtonPrefab(Clone): 3", screen);
                Assert.Contains("NewInfoController/reportButtonPrefab(Clone): 2", screen);

                harness.Do("tap reportButtonPrefab(Clone)");
                // Tapping the report button removes it from the screen.
                Assert.DoesNotContain("reportButtonPrefab(Clone)", harness.Screen());
            }
        }

        [Fact]
        public void AdviceIsShownOnceAndSavedAsRead()
        {
            using (var harness = new Harness().LogIn())
            {
                Assert.Contains("adviceView/adviceText: You can now take a second village.", harness.Screen());
                // An open web view hides the advice, and closing it brings the same advice back.
                GameModel.Current.WebViewController.Open("/help/");
                Player.Frames(5);
                Assert.DoesNotContain("adviceText", harness.Screen());
                GameModel.Current.WebViewController.Close();
                Player.Frames(5);
                Assert.Contains("adviceView/adviceText: You can now take a second village.", harness.Screen());
                harness.Do("tap AdviceController/adviceView/button");
                Assert.DoesNotContain("adviceText", harness.Screen());
                // Dismissing the advice writes a single Advice_1001_1.txt file holding the advice
                // key. After the City scene reloads, that saved key keeps the advice hidden.
                var saved = Directory.GetFiles(Player.DataFolder, "Advice_1001_1.txt", SearchOption.AllDirectories).Single();
                Assert.Contains("UNLOCKED_NEW_VILLAGE_2", File.ReadAllText(saved));

                GameModel.Current.SceneChanger.Change("City");
                Player.Frames(90);
                Assert.DoesNotContain("adviceText", harness.Screen());
            }
        }

        [Fact]
        public void RecommendedAllianceJoinOneThenAll()
        {
            // No LogIn in the constructor, because the extra alliance must exist on the server
            // before user 1002 logs in and receives the recommendations.
            using (var harness = new Harness())
            {
                harness.Server.State.AddAlliance(1, "Dusk Riders", "Night raiders");
                harness.LogIn(userId: 1002);
                var screen = harness.Screen();
                Assert.Contains("allianceName: Order of Dawn", screen);
                Assert.Contains("allianceName: Dusk Riders", screen);

                // The untagged item is the first recommendation. Its join request goes to
                // Alliance(2) only, and its button turns disabled.
                harness.Do("tap RecommendedAllianceItem(Clone)/requestJoinAllianceButton");
                harness.Do("tap rightButton", 60);
                Assert.Contains(TermDefinition.Instance.SentJoinRequest, harness.Screen());
                // This second confirm closes the notice that the request was sent.
                harness.Do("tap rightButton");
                Assert.Equal(new[] { 1002 }, harness.Server.State.Alliance(2).JoinRequests);
                Assert.Empty(harness.Server.State.Alliances.Last().JoinRequests);
                Assert.Contains("RecommendedAllianceItem(Clone)/requestJoinAllianceButton: " + TermDefinition.Instance.JoinRequest + " (disabled)", harness.Screen());

                // Requesting all reaches the alliance that had no request yet.
                harness.Do("tap requestAllButton");
                harness.Do("tap rightButton", 90);
                Assert.Equal(new[] { 1002 }, harness.Server.State.Alliances.Last().JoinRequests);
            }
        }

        [Fact]
        public void AreaListSwitchesTheVillage()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap areaButtonPrefab(Clone)");
                var screen = harness.Screen();
                // Each village line shows its name and its map coordinates in brackets.
                Assert.Contains("VillageListItem(Clone)/cityText: DemoLord Castle(20,-20)", screen);
                Assert.Contains("VillageListItem(Clone)#2/cityText: DemoLord Village(23,-18)", screen);

                harness.Do("tap VillageListItem(Clone)#2/moveButton", 90);
                // Moving switches CurrentVillageId to 2. That village's first panel holds a
                // Village Hall.
                Assert.Equal(2, GameModel.Current.City.CurrentVillageId);
                harness.Do("tap Facility(Clone)/facilityButton");
                Assert.Contains("facilityOutlinePanel/background/title: Village Hall - Lv.1", harness.Screen());
            }
        }

        // The village's free panel 4: its Village Hall stands for the Castle that the menu's facilities ask for.
        [Fact]
        public void VillageBuildsAsTheCastleDoes()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap areaButtonPrefab(Clone)");
                harness.Do("tap VillageListItem(Clone)#2/moveButton", 90);
                harness.Do("tap Facility(Clone)#4/facilityButton");
                harness.Do("tap ConstructionListItem(Clone)/ConstructionButton");
                // With no "Requires" line, the Village Hall meets the Castle requirement, so the
                // build is allowed.
                Assert.DoesNotContain("Requires", harness.Screen());
                harness.Do("tap constructionButton");
                harness.Do("tap rightButton", 60);
                // The build lands in village 2's facilities, not in Home.
                var inn = harness.Demo.Villages.Single(v => v.Id == 2).Facilities.Single(f => f.PanelId == 4);
                Assert.Equal(new { Id = 206, Building = true }, new { Id = inn.FacilityId, Building = inn.IsBuilding });
                harness.Do("tap actionButtonPrefab(Clone)");
                Assert.Contains("MessageText: Construction facility Inn(Lv1)", harness.Screen());
            }
        }

        [Fact]
        public void PassersByWalkTheirPath()
        {
            using (var harness = new Harness().LogIn())
            {
                // The first root object named Character(Clone) is the one watched. Five frames
                // must be enough to change its local position.
                var passer = Player.Roots().First(go => go.name == "Character(Clone)");
                var before = passer.transform.localPosition;
                Player.Frames(5);
                Assert.NotEqual(before, passer.transform.localPosition);
            }
        }

        // Harmless mistakes: too few resources, a third build while two are queued.
        [Fact]
        public void TooFewResourcesAndAThirdBuildAreRefused()
        {
            // 100 money is below the Inn's 300, so the construct button is shown but disabled.
            using (var harness = new Harness().LogIn(demo => demo.Money = 100))
            {
                harness.Do("tap Facility(Clone)#6/facilityButton");
                harness.Do("tap ConstructionListItem(Clone)/ConstructionButton");
                Assert.Contains("constructionButton: Construction facility (disabled)", harness.Screen());
            }
            using (var harness = new Harness().LogIn())
            {
                BuildInn(harness);
                harness.Do("tap Facility(Clone)#7/facilityButton");
                harness.Do("tap ConstructionListItem(Clone)#4/ConstructionButton");    // the Market
                harness.Do("tap constructionButton");
                harness.Do("tap rightButton", 60);
                // With the Inn and the Market, two builds are queued.
                Assert.Equal(2, harness.Demo.QueueFacility.Count);

                harness.Do("tap Facility(Clone)#8/facilityButton");
                harness.Do("tap ConstructionListItem(Clone)#5/ConstructionButton");    // the Temple
                var screen = harness.Screen();
                // A third build offers only the charged button. Since it is not tapped, the queue
                // stays at two.
                Assert.DoesNotContain("constructionButton: Construction facility", screen);
                Assert.Contains("chargeConstructionButton: Prepare extension facility / 100CP", screen);
                Assert.Equal(2, harness.Demo.QueueFacility.Count);
            }
        }

        /// <summary>
        /// Builds a queue item whose reserve date is its create date plus the given seconds, both
        /// turned to strings by DateTime.ToString. The kind defaults to 201, a construction.
        /// </summary>
        static QueueFacility Item(int id, int panel, DateTime create, int seconds, int kind = 201)
        {
            return new QueueFacility(id, create.ToString(), create.AddSeconds(seconds).ToString(), kind, 1, panel, null);
        }

        // Free slots below two build items, paid ones from two to four; a canceled item moves the later ones up.
        [Fact]
        public void FacilityQueueSlotsAndShifting()
        {
            using (var harness = new Harness().LogIn())
            {
                var queue = GameModel.Current.City.FacilityQueue;
                var now = GameModel.Current.Now;
                var free = new bool[6];
                var paid = new bool[6];
                for (var n = 0; n <= 5; n++)
                {
                    // n items on distinct panels 10 to 10+n−1, each due 10 minutes after the one
                    // before. The loop runs n from 0 to 5 and records whether a free build and
                    // whether a charged build are allowed.
                    queue.Init(Enumerable.Range(0, n).Select(i => Item(100 + i, 10 + i, now, 600 * (i + 1))));
                    free[n] = queue.CheckBuildOrExtendByFree(1);
                    paid[n] = queue.CheckBuildOrExtendByCharge(1);
                }
                // Free builds are open with 0 or 1 items queued, and charged ones with 2 to 4. At
                // 5 neither is allowed.
                Assert.Equal(new[] { true, true, false, false, false, false }, free);
                Assert.Equal(new[] { false, false, true, true, true, false }, paid);

                // three items on panels 10, 11 and 11 (10 min each, one after another); the panel's last only may be canceled
                queue.Init(new[] { Item(1, 10, now, 600), Item(2, 11, now.AddSeconds(1), 1200), Item(3, 11, now.AddSeconds(2), 1800, 202) });
                // Item 2 is on panel 11, as item 3 is, but it comes before item 3, so it is not
                // the last for that panel.
                Assert.False(queue.CheckLastBuild(2));
                Assert.True(queue.CheckLastBuild(3));
                // Canceling item 1 pulls every later item up by its 600 seconds. Item 2 goes from
                // 1201 to 601 seconds from now, and item 3 goes from 1802 to 1202 seconds, inside
                // the ranges checked.
                queue.Cancel(1);
                var later = queue.GetOrderedItems(1);
                Assert.Equal(new[] { 2, 3 }, later.Select(q => q.QueueId));
                Assert.InRange((later[0].GetReserveDate() - now).TotalSeconds, 600, 603);
                Assert.InRange((later[1].GetReserveDate() - now).TotalSeconds, 1201, 1204);

                // a waiting item canceled moves the later one up by its own 10 minutes, not by its wait
                queue.Init(new[] { Item(1, 10, now, 600), Item(2, 11, now.AddSeconds(1), 1200), Item(3, 12, now.AddSeconds(2), 1800) });
                // Item 2's own time is 1201 − 601 = 600 seconds, so item 3 moves from 1802 to 1202
                // seconds.
                queue.Cancel(2);
                later = queue.GetOrderedItems(1);
                Assert.Equal(new[] { 1, 3 }, later.Select(q => q.QueueId));
                Assert.InRange((later[1].GetReserveDate() - now).TotalSeconds, 1200, 1203);
            }
        }

        // The build states of a facility: free, paid, the queue full, the top level, and the resources needed.
        [Fact]
        public void CheckCanBuildFollowsQueueLevelAndResources()
        {
            using (var harness = new Harness().LogIn())
            {
                var city = GameModel.Current.City;
                var master = GameModel.Current.Master;
                var inn = city.CurrentVillage.GetFacility(4);
                var helper = new FacilityBuildHelper();
                var states = new System.Collections.Generic.List<FacilityBuildHelper.BuildStates>();
                var now = GameModel.Current.Now;
                foreach (var n in new[] { 0, 2, 5 })
                {
                    // With 0 items the Inn can be built free, with 2 only for a charge, and with 5
                    // the queue is full. These are the same limits as the slot test.
                    city.FacilityQueue.Init(Enumerable.Range(0, n).Select(i => Item(100 + i, 10 + i, now, 600)));
                    helper.CheckCanBuild(inn, master.GetFacilityMaster(206));
                    states.Add(helper.BuildState);
                }
                Assert.Equal(new[] { FacilityBuildHelper.BuildStates.CanFreeBuild, FacilityBuildHelper.BuildStates.CanChargeBuild, FacilityBuildHelper.BuildStates.IsBuildQueueMax }, states);

                // The queue is emptied first, so that the level check is not masked by a queue
                // state.
                city.FacilityQueue.Init(new QueueFacility[0]);
                var storehouse = city.CurrentVillage.GetFacility(5);
                // At level 2, the Storehouse is at its top level, so another 209 build reports
                // IsLevelMax.
                storehouse.FacilityLevel = 2;
                helper.CheckCanBuild(storehouse, master.GetFacilityMaster(209));
                Assert.Equal(FacilityBuildHelper.BuildStates.IsLevelMax, helper.BuildState);

                helper.CheckCanBuild(inn, master.GetFacilityMaster(206));
                Assert.True(helper.CheckSufficiency(city.ResourceStatus));
                // 599 money is enough to fail, so the Inn's next level needs at least 600.
                city.ResourceStatus.CurrentResource.Money = 599;
                Assert.False(helper.CheckSufficiency(city.ResourceStatus));
            }
        }

        // Money and mana grow by the hourly, bonus and charged rates from the last update, up to the maximum.
        [Fact]
        public void ResourceStatusAccruesUpToTheMaximum()
        {
            // 100 money and mana now, with maxima of 200 and 1000. The rate pairs (60,30), (0,20)
            // and (0,10) sum to 60 an hour for money and 60 for mana.
            var status = new ResourceStatus(null, new ResourceSet { Money = 100, Mana = 100 }, new ResourceSet { Money = 200, Mana = 1000 }, 60, 30, 0, 20, 0, 10);
            var now = DateTime.Now;
            // A time before the update adds nothing.
            Assert.Equal(100, status.GetCurrentMoney(now.AddSeconds(-1)));
            // 100 + 60 × 1.01 = 160.6 comes back as 160, so the fraction is dropped.
            Assert.Equal(160, status.GetCurrentMoney(now.AddHours(1.01)));
            // 100 + 600 after ten hours is capped at the 200 maximum.
            Assert.Equal(200, status.GetCurrentMoney(now.AddHours(10)));
            // Mana: 100 + 60 × 2.01 = 220.6, and 220 is expected.
            Assert.Equal(220, status.GetCurrentMana(now.AddHours(2.01)));
        }
    }
}
