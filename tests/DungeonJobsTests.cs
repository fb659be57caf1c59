using System;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace FennoRo.Tests
{
    // The jobs of the dungeon, each run from the program's start in the host (login → City → Dungeon).
    public class DungeonJobsTests
    {
        /// <summary>
        /// Path prefix of the unit-selection panel as it appears in screen lines and tap commands;
        /// child names are appended to it.
        /// </summary>
        const string UnitPanel = "DungeonUnitSelectionPanel(Clone)/";

        // The server's clock runs this far ahead of the real one (the client takes the server's time at login).
        TimeSpan ahead;

        /// <summary>
        /// The clock is a closure over `ahead`, not a copy of its value, so EndedHunt can move time
        /// forward after the harness exists.
        /// </summary>
        Harness NewHarness()
        {
            var harness = new Harness();
            harness.Server.Clock = () => DateTime.Now + ahead;
            return harness;
        }

        // Boots, force-logs in DemoLord (500 CP, unit 1 of cards 1 and 3) → City (its dungeon guide, if any, left open) → Dungeon.
        static Harness InDungeon(Harness harness)
        {
            harness.LogIn(closeGuide: false);
            // The second argument is the frame count; 90 frames lets the scene change finish
            // before the screen is read, where Do's default is 30.
            harness.Do("tap Dungeon", 90);
            Assert.Contains("scene: Dungeon", harness.Screen());
            return harness;
        }

        // Sends DemoLord's unit to hunt on the server, as the client's hunt call does (in its session once logged in).
        static void Hunt(Harness harness, int dungeonId, int huntTimeId)
        {
            // Uses the client's session if a login already happened, otherwise opens one on the
            // server directly, so Hunt works both before InDungeon (as in the reduce-time test)
            // and after LogIn.
            var session = harness.Demo.SessionId ?? harness.Server.State.Login(harness.Demo);
            // unit_id is always 1, so only DemoLord's first unit is sent; in Goblin Cave
            // hunt_time_id 2 gives the two-hour hunt the reduce-time test expects.
            var answer = harness.Server.Call("/dungeon/hunt.php", new JObject { ["TSSID"] = session, ["dungeon_id"] = dungeonId, ["unit_id"] = 1, ["hunt_time_id"] = huntTimeId });
            // A server-side refusal fails the test here rather than surfacing later as a missing
            // hunt.
            Assert.Null(answer["rpcoderError"]);
        }

        // A one-minute hunt that ends: its report waits on the server.
        void EndedHunt(Harness harness, int dungeonId)
        {
            Hunt(harness, dungeonId, 1);
            // Two minutes puts the clock past the one-minute end with a minute to spare; each call
            // adds two more, so three calls leave the server six minutes ahead for the rest of the
            // test.
            ahead += TimeSpan.FromMinutes(2);
            harness.Server.SettleHunts(harness.Demo);
        }

        [Fact]
        public void HuntSendsAUnitThatThenShowsAsHunting()
        {
            using (var harness = InDungeon(NewHarness()))
            {
                Assert.Contains("unitCountText: Hunting unit count0/2", harness.Screen());
                // Opens the first dungeon item (Goblin Cave) and picks the two-hour option shown
                // as 02:00:00 below.
                harness.Do("tap dungeonItemPrefab(Clone)/huntButton");
                harness.Do("tap selectButtons2");
                var screen = harness.Screen();
                Assert.Contains("selectButtons3: 8 hours (disabled)", screen);
                Assert.Contains(UnitPanel + "dungeonDetail: 02:00:00 / 0% → 20%", screen);
                harness.Do("tap " + UnitPanel + "huntButton");
                screen = harness.Screen();
                Assert.Contains("Want to huntGoblin Cave / Hunt time 02:00:00 / Hunt rate 0% → 20%", screen);
                Assert.Contains(TermDefinition.Instance.DeckCharacterUnderThree, screen);
                // Confirms the dialog; 60 frames covers the hunt request and the client's update
                // from its answer.
                harness.Do("tap rightButton", 60);

                var hunt = harness.Demo.Hunts.Single();
                Assert.Equal(1, hunt.DungeonId);
                // The end should be 120 minutes past the server's clock; the lower bound of 119
                // allows for the seconds spent between the request and this check.
                Assert.InRange((hunt.End - harness.Server.Clock()).TotalMinutes, 119, 120);
                Assert.Equal(307, harness.Demo.Units[0].MoveType);
                // The server's unit and the client's model must agree, showing the client took the
                // unit's new state from the answer.
                Assert.Equal(307, GameModel.Current.Card.Units.GetById(1).MoveType);
                Assert.Contains("unitCountText: Hunting unit count1/2", harness.Screen());

                // back in the dungeon: the hunt's time runs, and the unit can't hunt again
                harness.Do("tap City", 90);
                harness.Do("tap Dungeon", 90);
                screen = harness.Screen();
                Assert.Matches(@"dungeonItemPrefab\(Clone\)/remainingTime: Remaining time (01:59:\d\d|02:00:00)", screen);    // the client's clock is the server's to the second
                Assert.Contains("dungeonItemPrefab(Clone)/huntButton: Hunt (disabled)", screen);
                // Another dungeon's item: with the only unit already out, the panel must refuse it
                // here too.
                harness.Do("tap dungeonItemPrefab(Clone)#3/huntButton");
                harness.Do("tap selectButtons1");
                screen = harness.Screen();
                Assert.Contains(UnitPanel + "huntText: " + TermDefinition.Instance.AlreadyInHunting, screen);
                Assert.Contains(UnitPanel + "huntButton: Hunt (disabled)", screen);
            }
        }

        // DemoLord's castle at Lv2 opens his second unit (given a card here): it hunts beside the first, and the dungeon
        // where a unit hunts takes no other (its hunt button is off).
        [Fact]
        public void SecondUnitHuntsBesideTheFirst()
        {
            using (var harness = NewHarness())
            {
                // Giving the second unit a card on the server before login makes the client load a
                // unit that can hunt.
                harness.Demo.Units[1].FrontCardId = 2;
                InDungeon(harness);
                harness.Do("tap dungeonItemPrefab(Clone)#3/huntButton");
                harness.Do("tap selectButtons1");
                harness.Do("tap " + UnitPanel + "huntButton");
                harness.Do("tap rightButton", 60);
                harness.Do("tap City", 90);
                harness.Do("tap Dungeon", 90);
                Assert.Contains("dungeonItemPrefab(Clone)#3/huntButton: Hunt (disabled)", harness.Screen());

                harness.Do("tap dungeonItemPrefab(Clone)/huntButton");
                harness.Do("tap selectButtons2");
                // Switches the panel to the second unit, since unit 1 is already hunting in Wyvern
                // Nest.
                harness.Do("tap tabList2");
                harness.Do("tap " + UnitPanel + "huntButton");
                harness.Do("tap rightButton", 60);
                Assert.Contains("unitCountText: Hunting unit count2/2", harness.Screen());
                // Hunts are kept in the order they were made: (dungeon 3, unit 1), then (dungeon
                // 1, unit 2).
                Assert.Equal(new[] { Tuple.Create(3, 1), Tuple.Create(1, 2) }, harness.Demo.Hunts.Select(h => Tuple.Create(h.DungeonId, h.UnitId)));
            }
        }

        [Fact]
        public void ReduceTimeSpendsCpOnTheHuntsAndAsksToBuyWhenShort()
        {
            using (var harness = NewHarness())
            {
                // The two-hour Goblin Cave hunt exists before boot, so the client loads it with
                // the rest of the login data.
                Hunt(harness, 1, 2);
                InDungeon(harness);
                harness.Do("tap reduceTimeButton");
                var screen = harness.Screen();
                Assert.Contains("Shorten the hunting time for 100 CP? (you -10%, alliance members -5%)", screen);
                Assert.Matches("Goblin Cave Lv1: (01:59:\\d\\d|02:00:00)", screen);
                Assert.Contains("Current CP 500→400", screen);

                harness.Do("tap rightButton", 60);
                Assert.Contains(TermDefinition.Instance.ReduceDungeonTimeSuccessMessage, harness.Screen());
                Assert.Equal(400, harness.Demo.Cp);
                // Ten percent of 120 minutes is 12, leaving about 108; the ±0.5 range absorbs the
                // seconds that passed.
                Assert.InRange((harness.Demo.Hunts.Single().End - harness.Server.Clock()).TotalMinutes, 107.5, 108.5);
                Assert.Equal(400, GameModel.Current.User.UserPoint.Cp);
                // Dismisses the success message so the next tap reaches the dungeon screen.
                harness.Do("tap rightButton");

                // Sets the client's CP to 50, below the 100 the reduction costs, so the next tap
                // must ask to buy; the server's CP staying at 400 shows no reduction took place.
                harness.Do("hook UpdateUserPoint {\"sp\":100,\"cp\":50,\"kp\":0}");
                harness.Do("tap reduceTimeButton");
                Assert.Contains(TermDefinition.Instance.NotEnoughCPWannaBuyCP, harness.Screen());
                Assert.Equal(400, harness.Demo.Cp);
            }
        }

        [Fact]
        public void ReportsOfEndedHuntsShowGrowthAndTheRewardsPageOpens()
        {
            // Printed captures console lines so the URL the web view opens can be read after the
            // tap.
            using (var printed = new Printed())
            using (var harness = NewHarness())
            {
                // Wyvern Nest's report comes first, so its goal panel is the one shown on entering
                // the dungeon.
                EndedHunt(harness, 3);
                EndedHunt(harness, 1);
                InDungeon(harness);

                // Wyvern Nest 95% + 5%: cleared, with its goal reward, and the next level
                var screen = harness.Screen();
                Assert.Contains("GoalReportPanel(Clone)/dungeonName: Wyvern Nest", screen);
                Assert.Contains("nextDungeonMessage: Wyvern Nest Lv.2 has appeared.", screen);
                Assert.Contains("simpleGrowthList1/growthInfo: Combat power 190 → 195", screen);
                Assert.Contains("rewardItemPrefab(Clone)/text: Crystal x10", screen);
                Assert.Contains("nextButton: " + TermDefinition.Instance.Next, screen);
                harness.Do("tap detailButton");
                screen = harness.Screen();
                Assert.Contains("elems1/characterName: Aldric the Knight", screen);
                Assert.Contains("elems1/beforeParamTexts2: 120 (+3)", screen);
                Assert.Contains("elems2/afterParamTexts4: ▶ 16.5", screen);
                harness.Do("tap exitButton");
                harness.Do("tap GoalReportPanel(Clone)/nextButton");

                screen = harness.Screen();
                Assert.Contains("NormalReportPanel(Clone)/dungeonName: Goblin Cave", screen);
                Assert.Contains("NormalReportPanel(Clone)/Rewards/rewardItemPrefab(Clone)/text: Money x100", screen);
                // Both reports stay on the server while the queue is being read; taking the last
                // one removes them all, as the queue test below spells out.
                Assert.Equal(2, harness.Demo.DungeonReports.Count);
                harness.Do("tap NormalReportPanel(Clone)/nextButton");
                Assert.Empty(harness.Demo.DungeonReports);
                Assert.Contains("dungeonItemPrefab(Clone)#3/dungeonName: Wyvern NestLv.2", harness.Screen());

                // Discards earlier output so only what the reward tap prints is searched.
                printed.Take();
                harness.Do("tap dungeonItemPrefab(Clone)#2/rewardButton", 90);
                Assert.Contains("scene: DungeonRewards", harness.Screen());
                // The opened URL carries the client's session and id 2, the dungeon of the tapped
                // item.
                Assert.Contains("OpenURL: " + harness.Server.WorldBaseUrl(1) + "/dungeon/limited_info.php?TSSID=" + harness.Demo.SessionId + "&id=2", printed.Take());
            }
        }

        // A report closed, then two more: one tap of the next button takes one report, not two.
        [Fact]
        public void ReportClosedThenNextTakesOneReport()
        {
            using (var harness = NewHarness())
            {
                EndedHunt(harness, 1);
                InDungeon(harness);
                // Closing takes the first report off the client's queue.
                harness.Do("tap NormalReportPanel(Clone)/closeButton");
                EndedHunt(harness, 1);
                EndedHunt(harness, 1);
                // Reloads dungeon data the way a refresh does; 30 frames let the request finish.
                GameModel.Current.Dungeon.GetDungeonAsync();
                Player.Frames(30);
                // Only the two new reports are queued; the closed one does not come back.
                Assert.Equal(2, GameModel.Current.Dungeon.ReportQueue.Count());
                harness.Do("tap NormalReportPanel(Clone)/nextButton");
                Assert.Single(GameModel.Current.Dungeon.ReportQueue);
            }
        }

        // A hunt that has ended brings a report: City's report notice counts it.
        [Fact]
        public void EndedHuntCountsInTheReportNotice()
        {
            using (var harness = NewHarness())
            {
                harness.LogIn();
                Hunt(harness, 1, 1);
                ahead += TimeSpan.FromMinutes(2);
                GameModel.Current.User.CheckNewInfo();    // as UserModel.Update does when the reload time is up
                Player.Frames(30);
                Assert.Contains("NewInfoController/reportButtonPrefab(Clone): 1", harness.Screen());
            }
        }

        // The report queue: each report once, in order; the server hears of them only when the queue is empty or closed.
        [Fact]
        public void ReportQueueTakesEachReportOnceAndMarksThemReadWhenEmptied()
        {
            using (var harness = NewHarness())
            {
                EndedHunt(harness, 1);
                EndedHunt(harness, 1);
                EndedHunt(harness, 2);
                harness.LogIn(closeGuide: false);
                var dungeon = GameModel.Current.Dungeon;
                // queued reads the client's queue and onServer reads the server's list; load
                // refetches first, so calling it twice shows whether reloading duplicates entries.
                Func<int[]> queued = () => dungeon.ReportQueue.Select(r => r.DungeonReportId).ToArray();
                Func<int[]> onServer = () => harness.Demo.DungeonReports.Select(r => (int)r["dungeon_report_id"]).ToArray();
                Func<int[]> load = () => { dungeon.GetDungeonAsync(); Player.Frames(10); return queued(); };
                Assert.Equal(new[] { 1, 2, 3 }, load());
                Assert.Equal(new[] { 1, 2, 3 }, load());
                dungeon.DequeueDungeonReport();
                Player.Frames(10);
                // One report taken: the read mark advances to 1, but the server still lists all
                // three because the queue is not yet empty.
                Assert.Equal(1, dungeon.ReadId);
                Assert.Equal(new[] { 1, 2, 3 }, onServer());

                EndedHunt(harness, 2);
                // Report 1 stays on the server yet is not queued again, because its id is at or
                // below ReadId.
                Assert.Equal(new[] { 2, 3, 4 }, load());
                dungeon.DequeueDungeonReport();
                dungeon.DequeueDungeonReport();
                Player.Frames(10);
                Assert.Equal(new[] { 1, 2, 3, 4 }, onServer());
                dungeon.DequeueDungeonReport();
                Player.Frames(10);
                // The third dequeue empties the queue, and only then does the server drop every
                // report up to the read mark.
                Assert.Empty(onServer());
                Assert.Empty(load());

                EndedHunt(harness, 1);
                EndedHunt(harness, 1);
                Assert.Equal(new[] { 5, 6 }, load());
                dungeon.ClearDungeonReports();
                Player.Frames(10);
                // Clearing marks the highest queued id (6) as read and empties both sides at once.
                Assert.Equal(6, dungeon.ReadId);
                Assert.Empty(queued());
                Assert.Empty(onServer());
            }
        }

        // The unit panel's rules: the hunt rate capped at 100 (with the other units' hunts), then morale (unless the
        // dungeon is morale-free), troops in production, a unit hunting, a unit out; an empty tab can't hunt.
        [Fact]
        public void UnitSelectionCapsTheHuntRateAndWarnsInOrder()
        {
            using (var harness = NewHarness())
            {
                // Morale 50 on card 1 is enough to raise the morale warning on this dungeon.
                harness.Demo.Cards.First(c => c.CardId == 1).Morale = 50;
                var now = harness.Server.Now();
                // A troop-training job on card 3 that ends an hour after the server's now, so the
                // panel sees troops in production.
                harness.Demo.QueueTroop.Add(new JObject { ["queue_id"] = 9, ["create_date"] = now, ["reserve_date"] = FennoRo.Stubs.GameServer.Date(harness.Server.Clock().AddHours(1)),
                    ["operation_kind_id"] = (int)QueueOperationKind.TrainTroops, ["card_id"] = 3, ["troop_count"] = 10, ["reload_time"] = null });
                InDungeon(harness);
                harness.Do("tap dungeonItemPrefab(Clone)#3/huntButton");
                harness.Do("tap selectButtons1");
                var view = GameObject.Find("DungeonUnitSelectionPanel(Clone)").GetComponent<DungeonUnitSelectionView>();
                var dungeon = GameModel.Current.Dungeon.CurrentDungeon;
                var unit = GameModel.Current.Card.Units.GetById(1);
                var terms = TermDefinition.Instance;
                // the warning shown, checking that the hunt button is off exactly when there is one
                Func<string> warning = () =>
                {
                    // Reload recomputes the warning from the model fields the test has just
                    // changed.
                    view.Reload();
                    var lines = harness.Screen().Split('\n').Select(l => l.Trim()).ToList();
                    var text = lines.FirstOrDefault(l => l.Contains(UnitPanel + "huntText: "));
                    // The button line must read "(disabled)" exactly when a warning line exists,
                    // and plain "Hunt" otherwise.
                    Assert.Contains("button  DungeonController/dungeonView/" + UnitPanel + "huntButton: Hunt" + (text != null ? " (disabled)" : ""), lines);
                    // 10 is the length of "huntText: ", so the substring is the message alone, or
                    // "" when no warning is shown.
                    return text == null ? "" : text.Substring(text.IndexOf("huntText: ") + 10);
                };
                // 95% already reached plus this hunt's 5% fills the dungeon to exactly 100%.
                Assert.Contains(UnitPanel + "dungeonDetail: 00:01:00 / 95% → 100%", harness.Screen());
                Assert.Equal(terms.NotHaveEnoughMoraleToHunt, warning());

                // With other units adding 3, the detail reads 98% → 100%: the sum of 103 is
                // capped, and the morale warning still shows.
                dungeon.HuntRateForAdding = 3;
                view.SetData(dungeon, "00:01:00", dungeon.HuntDetail[0], null);
                var detail = harness.Screen();
                Assert.Contains(UnitPanel + "dungeonDetail: 00:01:00 / 98% → 100%", detail);
                Assert.Contains(UnitPanel + "dungeonLabel: Hunt time / Hunt rate / " + terms.OtherUnitsAreHunting, detail);
                Assert.Equal(terms.NotHaveEnoughMoraleToHunt, warning());
                dungeon.HuntRateForAdding = 5;
                // At 5, the other hunts alone reach 100%, and the rate warning takes precedence
                // over the morale warning.
                Assert.Equal(terms.HuntRateMaxWarning, warning());
                dungeon.HuntRateForAdding = null;

                // Morale-free removes the morale warning, exposing the troop-production one
                // beneath it.
                dungeon.IsMolaleFree = true;
                Assert.Equal(terms.TroopProducing, warning());
                // Removing queue entry 9 from the client's troop queue clears the last warning, so
                // the unit may hunt.
                GameModel.Current.Card.TroopQueue.Remove(9);
                Assert.Equal("", warning());
                // Each move type gives its own warning: Dungeon means already hunting, Attack
                // means out on dispatch.
                unit.MoveType = (int)UnitSet.MoveType.Dungeon;
                Assert.Equal(terms.AlreadyInHunting, warning());
                unit.MoveType = (int)UnitSet.MoveType.Attack;
                Assert.Equal(terms.InDispatchingCannotHunt, warning());

                // The second tab's unit has no card: the button is off, yet no warning text is
                // shown.
                harness.Do("tap tabList2");
                var screen = harness.Screen();
                Assert.Contains(UnitPanel + "huntButton: Hunt (disabled)", screen);
                Assert.DoesNotContain(UnitPanel + "huntText: ", screen);
            }
        }
    }
}
