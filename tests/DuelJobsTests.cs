/*
 * Drives the Duel scene through a Harness, from login and the City footer, and checks each screen
 * by its "path: label" lines and the stub server's data. Most tests start in ToDuel on a stopped
 * clock. Those that test something other than report playback clear the demo's reports in setup,
 * because pending reports would play first and hide the DuelView. The report playback test walks
 * all four reports in order, and the deck, league, page and error tests tap between scenes. The
 * last two tests call DuelModel and DuelViewModel directly through GameModel.Current, and reload
 * the duel info with GetDuel and 30 frames after each change to the server's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;
using Player = FennoRo.Stubs.Player;
using UnityEngine;
using Xunit;

namespace FennoRo.Tests
{
    // The jobs of duels and leagues, each run from the program's start in the host (login -> City -> the footer's Duel),
    // then the report order of DuelModel and the rank rules of DuelViewModel. The demo player is of rank 5 with cards 1 and
    // 3 entered, four reports to read (a win, a rank-up battle, a league round and the league's last round) and a league
    // that has ended; the duel deck's list shows his cards by combat power: 5 Morgath (cost 3), 2, 4, 1, 3.
    public class DuelJobsTests
    {
        /// <summary>
        /// Morgath is the list's first card, so the first card thumbnail button in the list is his.
        /// </summary>
        const string MorgathInTheList = "cardPanelPrefab(Clone)/CardThumbnail(Clone)/Button";
        /// <summary>
        /// The drop position, as "x,y", of the deck's third slot, which is empty while only cards 1
        /// and 3 are entered.
        /// </summary>
        const string ThirdSlot = "40,-108";

        // Logs the demo player in to City at noon on a stopped server clock (the dungeon guide closed), then the footer's Duel.
        static Harness ToDuel(Action<Player> setup = null)
        {
            // The setup may be null. The assertion stops the test at once if the footer tap did
            // not reach the Duel scene.
            var harness = new Harness().StopClock().LogIn(setup);
            harness.Do("tap Duel", 90);
            Assert.Contains("scene: Duel", harness.Screen());
            return harness;
        }

        [Fact]
        public void DuelTopShowsRankRecordRewardAndTheEnteredCards()
        {
            // Clearing the reports keeps playback from covering the DuelView.
            using (var harness = ToDuel(demo => demo.Duel.Reports.Clear()))
            {
                var screen = harness.Screen();
                Assert.Contains("DuelView/entryText: " + TermDefinition.Instance.InDuelEntry, screen);
                Assert.Contains("DuelView/gradePoint: 20", screen);
                Assert.Contains("DuelView/rewardLabel: " + TermDefinition.Instance.DuelRankUpRewards + " [Rank 6]", screen);
                Assert.Contains("DuelView/rewardText: CP x60", screen);
                Assert.Contains("DuelView/winLossText: 19 duels: 12 wins 7 losses", screen);
                // 12 ÷ 19 = 0.6316, shown as 63.2%.
                Assert.Contains("DuelView/winingRateText: Win rate 63.2%", screen);
                Assert.Contains("DuelView/rankingText: Rank 42", screen);
                // The total 370 is the two entered cards' 190 + 180. The empty third slot shows no
                // thumbnail.
                Assert.Contains("DuelView/combatPowerText: " + TermDefinition.Instance.TotalCombatPower + ":370", screen);
                Assert.Contains("DuelView/unitPositions1/CardThumbnail(Clone)/combatPowerTextSprite: 190", screen);
                Assert.Contains("DuelView/unitPositions2/CardThumbnail(Clone)/combatPowerTextSprite: 180", screen);
                Assert.DoesNotContain("DuelView/unitPositions3/", screen);
                Assert.Equal(new int?[] { 1, 3, null }, GameModel.Current.Duel.DuelCards);
            }
        }

        [Fact]
        public void ReportsAreReadOneByOneAndTheirRewardsAcquired()
        {
            using (var harness = ToDuel())
            {
                // With the reports left in, the first one plays at once, and the DuelView's grade
                // is not shown.
                Assert.Contains("duelTitleText: Daily duel", harness.Screen());
                Assert.DoesNotContain("DuelView/gradePoint:", harness.Screen());
                harness.Do("tap screenTapButton", 60);      // the HP bars have run: the result
                Assert.Contains("WinLosePanel(Clone)/winLoseMessage: " + TermDefinition.Instance.DuelRankPoint + "  80 → 100", harness.Screen());

                harness.Do("tap nextButton", 60);
                Assert.Contains("duelTitleText: Rank-up battle", harness.Screen());
                harness.Do("tap screenTapButton", 60);      // the cut-in, the versus and the HP bars: ends them
                harness.Do("tap screenTapButton", 60);
                // After the rank-up battle, the rank points fall from 100 to 20, and the next
                // panel names the rank-up reward and rank 5.
                Assert.Contains("winLoseMessage: " + TermDefinition.Instance.DuelRankPoint + "  100 → 20", harness.Screen());
                harness.Do("tap nextButton", 60);
                var screen = harness.Screen();
                Assert.Contains("DuelRankUpDownPanel(Clone)/rankUpRewards: " + TermDefinition.Instance.DuelRankUpRewards + "   CP x50", screen);
                Assert.Contains("DuelRankUpDownPanel(Clone)/rankUpDownAdvice: Rank 5: stronger rivals await.", screen);

                harness.Do("tap nextButton", 60);
                // The league round plays as the others do, then nextButton shows the team result
                // and each match.
                Assert.Contains("duelTitleText: Fenno League  Round 2", harness.Screen());
                harness.Do("tap screenTapButton", 60);
                harness.Do("tap screenTapButton", 60);
                harness.Do("tap nextButton", 60);
                screen = harness.Screen();
                Assert.Contains("LeagueDuelResultPanel(Clone)/teamResult/result: 1 - 2", screen);
                Assert.Contains("LeagueDuelResultPanel(Clone)/matchResults2/ally: Aino", screen);
                Assert.Contains("LeagueDuelResultPanel(Clone)/matchResults2/result: 1 - 0", screen);

                // The last league round shows its own result panel, then the final panel, whose
                // nextButton reads Close.
                harness.Do("tap nextButton", 60);
                harness.Do("tap screenTapButton", 60);
                harness.Do("tap screenTapButton", 60);
                harness.Do("tap nextButton", 60);
                Assert.Contains("LeagueDuelResultPanel(Clone)/titleText: Fenno League  Round 3", harness.Screen());
                harness.Do("tap nextButton", 60);
                screen = harness.Screen();
                Assert.Contains("LeagueDuelFinalResultPanel(Clone)/leagueResults2/foe: Iron Wolves", screen);
                Assert.Contains("LeagueDuelFinalResultPanel(Clone)/recordText: 3 duels: 2 wins 1 losses", screen);
                Assert.Contains("LeagueDuelFinalResultPanel(Clone)/rewardText: " + TermDefinition.Instance.LeagueDuelReward + ":CP x100", screen);
                Assert.Contains("LeagueDuelFinalResultPanel(Clone)/nextButton: " + TermDefinition.Instance.Close, screen);

                harness.Do("tap nextButton", 60);
                Assert.Contains("DuelView/gradePoint: 20", harness.Screen());
                // Every report was read and removed on the server. The rank-up and league rewards
                // arrive as two presents.
                Assert.Empty(harness.Demo.Duel.Reports);
                Assert.Equal(2, harness.Demo.Presents);    // the rank-up reward and the league's
            }
        }

        [Fact]
        public void DuelDeckIsEnteredFromTheDeckSceneAndCanceled()
        {
            using (var harness = ToDuel(demo => demo.Duel.Reports.Clear()))
            {
                harness.Do("tap deckButton", 90);
                Assert.Contains("titleDeck: " + TermDefinition.Instance.Title_DuelDeck, harness.Screen());
                // The value is the deck's total cost over the maximum: cards 1 and 3 cost 2 of 6,
                // and adding Morgath's 3 makes 5.
                Assert.Contains("leftMiddleField/Value: 2/6", harness.Screen());
                harness.Do("drag " + MorgathInTheList + " " + ThirdSlot);
                Assert.Contains("leftMiddleField/Value: 5/6", harness.Screen());

                harness.Do("tap duelEntryButton");
                // Entry first asks to confirm the card change, then reports the entry. The second
                // confirm returns to the Duel scene.
                Assert.Contains(TermDefinition.Instance.DuelEntryChangeCardDialogMessage, harness.Screen());
                harness.Do("tap rightButton");
                Assert.Contains("Your deck is entered for the duel of", harness.Screen());
                harness.Do("tap rightButton", 90);
                Assert.Contains("scene: Duel", harness.Screen());
                // Card 5 joins slot 3 on the server, and its card is marked as entered for duels.
                Assert.Equal(new int?[] { 1, 3, 5 }, harness.Demo.Duel.CardIds);
                Assert.True(harness.Demo.Cards.First(c => c.CardId == 5).RegistDuel);
                Assert.Contains("DuelView/unitPositions3/CardThumbnail(Clone)/combatPowerTextSprite: 275", harness.Screen());

                harness.Do("tap deckButton", 90);
                harness.Do("tap duelCancelButton");
                Assert.Contains(TermDefinition.Instance.DuelCancelDialogMessage, harness.Screen());
                harness.Do("tap rightButton");
                Assert.Contains(TermDefinition.Instance.DuelCancelDialogCompleteMessage, harness.Screen());
                harness.Do("tap rightButton", 90);
                Assert.Contains("DuelView/entryText: " + TermDefinition.Instance.NonDuelEntry, harness.Screen());
                // Canceling empties all three slots and clears every card's entry mark.
                Assert.Equal(new int?[3], harness.Demo.Duel.CardIds);
                Assert.DoesNotContain(harness.Demo.Cards, c => c.RegistDuel);
            }
        }

        [Fact]
        public void LeagueDuelShowsTheLeagueTheTeamAndTheNextDuel()
        {
            using (var printed = new Printed())
            using (var harness = ToDuel(demo => demo.Duel.Reports.Clear()))
            {
                harness.Do("tap leagueDuelButton", 90);
                var screen = harness.Screen();
                Assert.Contains("scene: LeagueDuel", screen);
                Assert.Contains("view/leagueTitle: Fenno League", screen);
                Assert.Contains("view/teamName: Dawn Blades", screen);
                Assert.Contains("view/teamRankValue: 1", screen);
                Assert.Contains("view/teamRecord: 3 duels: 2 wins 1 losses", screen);
                Assert.Contains("view/nextDuelTime: " + TermDefinition.Instance.NextDuel + ":", screen);
                Assert.Contains("view/reward: " + TermDefinition.Instance.LeagueDuelReward + ":CP x100", screen);
                Assert.Contains("view/totalCombatPower: " + TermDefinition.Instance.TotalCombatPower + ":370", screen);

                // Take is called once before the tap, so the checked Take covers only what the tap
                // printed.
                printed.Take();
                harness.Do("tap playTableButton", 60);
                Assert.Contains("scene: DuelPlayTable", harness.Screen());
                // The play table page opens with the session's TSSID as its query.
                Assert.Contains("OpenURL: " + GameModel.Current.HtmlBaseURL + "/pvp_league/tournament.php?TSSID=" + GameModel.Current.User.TssID, printed.Take());

                harness.Do("tap Duel", 90);
                harness.Do("tap leagueDuelButton", 90);
                harness.Do("tap duelButton", 90);
                Assert.Contains("scene: Duel", harness.Screen());
            }
        }

        // A league page sends the game to LeagueDuel from City: the scene gets the duel info itself.
        [Fact]
        public void LeagueDuelFromCityByTheHookShowsTheLeague()
        {
            using (var harness = new Harness().StopClock().LogIn())
            {
                harness.Do("hook ChangeScene LeagueDuel", 90);
                var screen = harness.Screen();
                Assert.Contains("scene: LeagueDuel", screen);
                Assert.Contains("view/leagueTitle: Fenno League", screen);
                Assert.Contains("view/teamName: Dawn Blades", screen);
                harness.Do("tap duelButton", 90);
                Assert.Contains("scene: Duel", harness.Screen());
            }
        }

        [Fact]
        public void DuelPagesOpenWithTheSession()
        {
            using (var printed = new Printed())
            using (var harness = ToDuel(demo => demo.Duel.Reports.Clear()))
            {
                var query = ".php?TSSID=" + GameModel.Current.User.TssID;
                var html = GameModel.Current.HtmlBaseURL;
                // Triples of footer button, the scene it opens and the page path it prints. The
                // loop steps by three and goes back to Duel after each.
                var pages = new[] { "playTableButton", "DuelPlayTable", "/pvp/tournament", "reportButton", "DuelHistory", "/pvp/list",
                    "rankingButton", "Ranking", "/ranking/pvp" };
                for (var i = 0; i < pages.Length; i += 3)
                {
                    printed.Take();
                    harness.Do("tap " + pages[i], 60);
                    Assert.Contains("scene: " + pages[i + 1], harness.Screen());
                    Assert.Contains("OpenURL: " + html + pages[i + 2] + query, printed.Take());
                    harness.Do("tap Duel", 90);
                }

                // Help and the limited-time button open pages with the same session query but
                // change no scene.
                harness.Do("tap helpButton");
                Assert.Contains("OpenURL: " + html + "/pvp/reward" + query, printed.Take());
                harness.Do("tap limitedTimeDuelButton");
                Assert.Contains("OpenURL: " + html + "/pvp/limited_info" + query, printed.Take());
            }
        }

        [Fact]
        public void MistakesAreRefusedWithTheCodesDialogs()
        {
            // With League null, the league button is refused in place.
            using (var harness = ToDuel(demo => { demo.Duel.Reports.Clear(); demo.Duel.League = null; }))
            {
                // a league not entered
                harness.Do("tap leagueDuelButton");
                Assert.Contains(TermDefinition.Instance.LeagueDuelDontEntered, harness.Screen());
                Assert.Contains("scene: Duel", harness.Screen());
                harness.Do("tap rightButton");

                // a deck over the cost
                harness.Server.Master.Data["duel"]["max_cost"] = 4;
                harness.Do("tap Duel", 90);
                harness.Do("tap deckButton", 90);
                harness.Do("drag " + MorgathInTheList + " " + ThirdSlot);
                Assert.Contains("leftMiddleField/Value: 5/4", harness.Screen());
                harness.Do("tap duelEntryButton");
                Assert.Contains(TermDefinition.Instance.DuelCardCostOverMessage, harness.Screen());
                harness.Do("tap rightButton");

                // no card
                foreach (var slot in new[] { "CardThumbnail(Clone)#4/Button", "CardThumbnail(Clone)#3/Button", "CardThumbnail(Clone)#2/Button" })
                {
                    // The three entered cards are dragged off the deck, which leaves cost 0.
                    harness.Do("drag " + slot + " 0,200");
                }
                Assert.Contains("leftMiddleField/Value: 0/4", harness.Screen());
                harness.Do("tap duelEntryButton");
                Assert.Contains(TermDefinition.Instance.DuelCardUnsetErrorMessage, harness.Screen());
                // Every refused entry leaves the server's cards as 1, 3 and nothing.
                Assert.Equal(new int?[] { 1, 3, null }, harness.Demo.Duel.CardIds);
            }
        }

        [Fact]
        public void DuelModelQueuesPlainReportsFirstThenLeagueReportsEachByDuelId()
        {
            // List.Reverse turns the report list around in place, so the server sends the league
            // reports first.
            using (var harness = new Harness().StopClock().LogIn(demo => demo.Duel.Reports.Reverse()))    // 104 and 103 of the league, then 102, 101
            {
                var duel = GameModel.Current.Duel;
                var answer = duel.GetDuel();
                // The second call returns the same reports, and the dequeue below still yields
                // four.
                duel.GetDuel();     // the same reports again: none is queued twice
                UnityEngine.Player.Frames(30);
                Assert.Null(answer.Error);

                var read = new List<int>();
                var last = new List<bool>();
                DuelReport report;
                // DequeueReport returns null once the queue is empty. The reports come out with
                // the plain ones first, then by duel id, and only the league's last round, 104, is
                // marked as last.
                while ((report = duel.DequeueReport()) != null)
                {
                    read.Add(report.DuelId);
                    last.Add(report.IsLastReport);
                }
                Assert.Equal(new[] { 101, 102, 103, 104 }, read);
                Assert.Equal(new[] { false, false, false, true }, last);

                // Sending the read ids removes all reports on the server.
                duel.SendReadReportId();
                UnityEngine.Player.Frames(30);
                Assert.Empty(harness.Demo.Duel.Reports);
            }
        }

        [Fact]
        public void DuelRankRules()
        {
            using (var harness = new Harness().StopClock().LogIn(demo => demo.Duel.Grade = 19))
            {
                // rank icons: five to a row of the sheet, six rows
                var icon = DuelViewModel.GetDuelRankIconUVs(7);
                Assert.Equal(0.2f, icon.x, 4);
                Assert.Equal(1f / 6, icon.y, 4);
                Assert.Equal(0.8f, DuelViewModel.GetDuelRankIconUVs(5).x, 4);
                Assert.Equal(0f, DuelViewModel.GetDuelRankIconUVs(5).y, 4);

                // the battle sprite: rank up, rank down, none
                Assert.Equal(0.001953125f, DuelViewModel.GetRankBattleSpriteUVs((int)DuelUser.BattleTypeId.RankUp).y, 6);
                Assert.Equal(0.119140625f, DuelViewModel.GetRankBattleSpriteUVs((int)DuelUser.BattleTypeId.RankDown).y, 6);
                // A null or other battle type gives a rectangle of zero width.
                Assert.Equal(0f, DuelViewModel.GetRankBattleSpriteUVs(null).width);
                Assert.Equal(0f, DuelViewModel.GetRankBattleSpriteUVs(3).width);

                // rank names: 1 to 27, else unknown
                Assert.Equal(TermDefinition.Instance.DuelRank001, DuelViewModel.GetDuelRankString(1));
                Assert.Equal(TermDefinition.Instance.DuelRank027, DuelViewModel.GetDuelRankString(27));
                Assert.Equal("???", DuelViewModel.GetDuelRankString(0));
                Assert.Equal("???", DuelViewModel.GetDuelRankString(28));

                // the next rank's reward: a normal rank (up to 20) by name, none at the top, unknown past the normal ranks
                var rewardRanks = new List<string>();
                // Grade 19 gives rank 20's name for the next reward, and grade 20 gives an empty
                // string.
                foreach (var grade in new[] { 19, 20 })
                {
                    harness.Demo.Duel.Grade = grade;
                    GameModel.Current.Duel.GetDuel();
                    UnityEngine.Player.Frames(30);
                    rewardRanks.Add(DuelViewModel.GetRewardDuelRankString());
                }
                // With grade 20 kept and normal_grades raised to 27, the reload makes the reward
                // rank string "???".
                harness.Server.Master.Data["duel"]["normal_grades"] = 27;
                GameModel.Current.Duel.GetDuel();
                UnityEngine.Player.Frames(30);
                rewardRanks.Add(DuelViewModel.GetRewardDuelRankString());
                Assert.Equal(new[] { TermDefinition.Instance.DuelRank020, "", "???" }, rewardRanks);
            }
        }
    }
}
