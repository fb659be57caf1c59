/*
 * Checks the card, deck, troop and union jobs end to end, then the rules beneath them. Each test
 * builds its own Harness in a using block, so no state carries over between tests. A test may
 * first stop the server clock, edit the seeded demo player through a lambda, or log in as another
 * user. It then sends text commands (tap, drag, type, hook) and checks three views of the outcome:
 * the screen text, the server's demo state (harness.Demo, ServerCard) and the client model under
 * GameModel.Current. The last two tests skip the screen and call the ordering, list, cost and
 * union rules directly on the logged-in model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Stubs;
using FennoRo.ViewModels;
using UnityEngine;
using Xunit;

namespace FennoRo.Tests
{
    // The jobs of cards, decks, troops and unions, each run from the program's start in the host (login on a stopped
    // server clock -> City, its dungeon guide left open -> the footer's Deck or Union), then the card rules they rest on.
    // The demo player holds cards 1 Aldric, 2 Sylph, 3 Miria, 4 Garrick and 5 Morgath (unit 1: 1 and 3); the card lists
    // show them by acquisition, newest first.
    public class CardJobsTests
    {
        // The card of the list's n-th place (1-based) on its page.
        static string Card(int place)
        {
            // Place 1 gives ".../CardThumbnail(Clone)/Button" and place 3 gives
            // ".../CardThumbnail(Clone)#3/Button", because the first clone's path has no "#"
            // suffix. Since lists are newest first, place 1 is card 5, place 2 is card 4, and so
            // on down to place 5, which is card 1.
            return "cardPanelPrefab(Clone)/CardThumbnail(Clone)" + (place > 1 ? "#" + place : "") + "/Button";
        }

        /// <summary>
        /// Drag targets are screen points "x,y". The deck tests drop on 40,-108, which fills the
        /// unit's back slot, as the saved BackCardId of 4 shows.
        /// </summary>
        const string BaseSlot = "-110,-108";
        const string MaterialSlot = "2,-108";

        /// <summary>
        /// Gives null once the card is gone from the server, which is how the sell and union tests
        /// confirm that a card was consumed.
        /// </summary>
        static CardState ServerCard(Harness harness, int cardId)
        {
            return harness.Demo.Cards.FirstOrDefault(c => c.CardId == cardId);
        }

        // The Deck's village choice: DemoLord's castle or village, each with its units; the village's own unit holds Garrick.
        [Fact]
        public void VillageChoiceSwitchesTheDecksUnits()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap Deck", 90);
                // The value shown for the castle's units is 370. After the village and its unit
                // are accepted below, it reads 205.
                Assert.Contains("rightMiddleField/Value: 370", harness.Screen());
                harness.Do("tap selectVillageButton");
                var screen = harness.Screen();
                Assert.Contains("villageList/mover/CommonListItemButton(Clone)#2/radioButtonPrefab(Clone): DemoLord Village", screen);
                Assert.Contains("unitList/mover/CommonListItemButton(Clone)#2/radioButtonPrefab(Clone): Troops unit2 : Unorganized troops", screen);

                harness.Do("tap villageList/mover/CommonListItemButton(Clone)#2/radioButtonPrefab(Clone)");
                // Tapping the village switches the unit list before anything is accepted, and the
                // village's second unit is listed as disabled.
                Assert.Contains("unitList/mover/CommonListItemButton(Clone)#2/radioButtonPrefab(Clone): Troops unit2 : A second unit opens when the castle reaches level 2. (disabled)", harness.Screen());
                harness.Do("tap acceptButton");
                screen = harness.Screen();
                Assert.Contains("selectVillageButton: DemoLord Village", screen);
                Assert.Contains("rightMiddleField/Value: 205", screen);
                // Single throws, failing the test, unless the seed holds exactly one unit for
                // village 2.
                Assert.Equal(harness.Demo.Units.Single(u => u.VillageId == 2).UnitId, GameModel.Current.Card.EditingUnitId);

                // the castle tapped, the list closed, then opened again and accepted: the deck stays the village's
                harness.Do("tap selectVillageButton");
                // The castle is chosen but the panel is closed rather than accepted, so the choice
                // is dropped. Reopening and accepting then keeps the village, and the value stays
                // 205.
                harness.Do("tap villageList/mover/CommonListItemButton(Clone)/radioButtonPrefab(Clone)");
                harness.Do("tap unitSelectPanel/background/closeButton");
                harness.Do("tap selectVillageButton");
                harness.Do("tap acceptButton");
                Assert.Contains("rightMiddleField/Value: 205", harness.Screen());
            }
        }

        // Each base has a unit of its own: the territory's too.
        [Fact]
        public void DeckChoosesTheTerritoryAndItsUnit()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap Deck", 90);
                harness.Do("tap selectVillageButton");
                // The third entry of the village list is the territory.
                harness.Do("tap villageList/mover/CommonListItemButton(Clone)#3/radioButtonPrefab(Clone)");
                Assert.Contains("unitList/mover/CommonListItemButton(Clone)/radioButtonPrefab(Clone): Troops unit1 : Unorganized troops", harness.Screen());
                harness.Do("tap acceptButton");
                Assert.Contains("selectVillageButton: DemoLord Territory", harness.Screen());
            }
        }

        // The seed's Rival (1002) holds eleven cards: his Deck has a second page.
        [Fact]
        public void RivalsDeckHasASecondPage()
        {
            using (var harness = new Harness().LogIn(userId: 1002))
            {
                harness.Do("tap Deck", 90);
                // Eleven cards at ten per page make two pages, with the eleventh card alone on
                // page 2.
                Assert.Contains("PageCountText: Number of page  1/2", harness.Screen());
                harness.Do("tap panelNextButton");
                var screen = harness.Screen();
                Assert.Contains("PageCountText: Number of page  2/2", screen);
                Assert.Contains("CardCountText: Number of cards  11/50", screen);
            }
        }

        [Fact]
        public void CardListPagesAndKeepsTheSortInThePreferences()
        {
            // The guide is left open and the clock is stopped so that times the server computes do
            // not drift while the test runs.
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                // new cards (as the lot gives them): the lot page tells the game to load its card list again
                for (var i = 0; i < 7; i++) harness.Server.State.AddCard(harness.Demo, 1);
                // Cards added straight to the server state stay unseen by the client until this
                // message, the one the lot page sends, makes it reload. That gives 5 + 7 = 12
                // cards: page 1 holds ten and page 2 holds two.
                harness.Do("hook CardListUpdate x");
                harness.Do("tap Deck", 90);
                var screen = harness.Screen();
                Assert.Contains("CardCountText: Number of cards  12/50", screen);
                Assert.Contains("PageCountText: Number of page  1/2", screen);

                harness.Do("tap panelNextButton");
                Assert.Contains("PageCountText: Number of page  2/2", harness.Screen());
                var list = (CardListView)UnityEngine.Object.FindObjectOfType(typeof(CardListView));
                // The list view is found in the scene so its view model can be checked directly,
                // past what the screen text shows.
                Assert.Equal(2, list.ViewModel.CurrentPageItems.Count);

                harness.Do("tap sortButton");
                // The eighth sort option is combat power, as its stored preference shows. The
                // preference outlives leaving the Deck, so reopening shows the combat power "up"
                // label.
                harness.Do("tap SortListItem(Clone)#8/Radio");
                harness.Do("tap sortDialogPanel/sortButton");
                Assert.Equal((int)CardOrderType.CombatPower, PlayerPrefs.GetInt("SortDeckType"));
                Assert.Equal(5, list.ViewModel.CurrentPageItems[0].Card.CardId);

                harness.Do("tap exitButton", 60);
                harness.Do("tap Deck", 90);
                Assert.Contains("sortButtonOrder: " + TermDefinition.Instance.SortOrderCombatPowerTextUp, harness.Screen());
            }
        }

        [Fact]
        public void CardDetailShowsStatusSkillsAndUnit()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                harness.Do("tap Deck", 90);
                // Place 4 is card 2 (Sylph), which sits in no unit. Place 5 is card 1 (Aldric),
                // which is deployed in unit 1 of the castle.
                harness.Do("tap " + Card(4));
                var screen = harness.Screen();
                Assert.Contains("statusList2/AlphamericText: 100/100", screen);
                Assert.Contains("skillOutlinePrefab(Clone)/TopLabel: Gale Arrows Lv1", screen);
                Assert.Contains("villageName: Un deployment", screen);

                harness.Do("tap backButton");
                harness.Do("tap " + Card(5));
                screen = harness.Screen();
                Assert.Contains("statusList1/AlphamericText: 190", screen);
                Assert.Contains("villageName: DemoLord Castle:" + TermDefinition.Instance.TroopsUnit + "1", screen);
            }
        }

        [Fact]
        public void ProtectedCardKeepsItsSellButtonOffAndAnotherSellsForSp()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                harness.Do("tap Deck", 90);
                harness.Do("tap " + Card(2));
                // Locking card 4 is saved to the server's ProtectFlg, and from then on the card's
                // sell button is shown disabled.
                harness.Do("tap lockCardButton");
                harness.Do("tap backButton");
                Assert.True(ServerCard(harness, 4).ProtectFlg);

                harness.Do("tap " + Card(2));
                Assert.Contains("sellCardButton: " + TermDefinition.Instance.Sell + " (disabled)", harness.Screen());
                harness.Do("tap backButton");

                harness.Do("tap " + Card(4));
                harness.Do("tap sellCardButton");
                // Selling card 2 raises SP from 100 to 400, so the sale is worth 300. The server
                // and the client model both drop the card, and the count falls from 5 to 4.
                Assert.Contains("SP : 100 " + TermDefinition.Instance.RightArrow + " 400", harness.Screen());
                harness.Do("tap rightButton");
                Assert.Equal(400, harness.Demo.Sp);
                Assert.Null(ServerCard(harness, 2));
                Assert.Null(GameModel.Current.Card.Cards.GetById(2));
                Assert.Contains("CardCountText: Number of cards  4/50", harness.Screen());
            }
        }

        [Fact]
        public void DeckIsBuiltByDraggingAndSavedOnLeaving()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                harness.Do("tap Deck", 90);
                // Card 4 goes into unit 1's back slot. Cards 1 and 3 cost 1 each and card 4 costs
                // 2, so the cost reads 4/10. Each of the three cards holds 20 troops, so troops
                // read 60/100.
                harness.Do("drag " + Card(2) + " 40,-108");
                Assert.Contains("leftMiddleField/Value: 4/10", harness.Screen());
                Assert.Contains("leftBottomField/Value: 60/100", harness.Screen());

                // The deck reaches the server only when the Deck is left: front 1, middle 3, back
                // 4.
                harness.Do("tap exitButton", 60);
                Assert.Contains("scene: City", harness.Screen());
                var unit = harness.Demo.Units[0];
                Assert.Equal(new int?[] { 1, 3, 4 }, new[] { unit.FrontCardId, unit.MiddleCardId, unit.BackCardId });
            }
        }

        [Fact]
        public void DeckCostIsRaisedWithCp()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                harness.Do("tap Deck", 90);
                // The cost raise is paid with CP. The village limit becomes 12, and the screen
                // shows it as the base 10 plus 2.
                harness.Do("tap costUpButton");
                harness.Do("tap CostShortButton");
                harness.Do("tap rightButton");

                Assert.Equal(300, harness.Demo.Cp);
                Assert.Equal(12, GameModel.Current.City.Villages.GetById(1).CardCostLimit);
                var screen = harness.Screen();
                Assert.Contains("leftMiddleField/Value: 2/10(+2)", screen);
                Assert.Contains("costComponentPrefab(Clone)#2/CostDateText: " + TermDefinition.Instance.InvalidAddCost, screen);
            }
        }

        [Fact]
        public void TroopsAreTrainedWithManaAndCancelled()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                harness.Do("tap Deck", 90);
                harness.Do("tap " + Card(2));
                harness.Do("tap troopButton");
                harness.Do("type productionInputField 5");
                harness.Do("tap productionButton");
                harness.Do("tap rightButton");

                // Five troops for card 4 cost 50 mana (3000 to 2950), and cancelling refunds the
                // whole 3000.
                var queue = harness.Demo.QueueTroop.Single();
                Assert.Equal(4, (int)queue["card_id"]);
                Assert.Equal(5, (int)queue["troop_count"]);
                Assert.Equal(2950, (int)harness.Demo.Mana);
                Assert.Contains("troopButton: " + TermDefinition.Instance.CancelProduction, harness.Screen());

                harness.Do("tap troopButton");
                harness.Do("tap rightButton");
                Assert.Empty(harness.Demo.QueueTroop);
                Assert.Equal(3000, (int)harness.Demo.Mana);
                Assert.Contains("troopButton: " + TermDefinition.Instance.ProduceServant, harness.Screen());

                // a production whose time is up adds its troops to the card
                harness.Do("tap troopButton");
                harness.Do("type productionInputField 5");
                harness.Do("tap productionButton");
                harness.Do("tap rightButton");
                // Moving the server clock ten minutes ahead finishes the queued production. After
                // the sync, card 4's 20 troops plus the 5 trained make 25.
                var later = DateTime.Now.AddMinutes(10);
                harness.Server.Clock = () => later;
                harness.Synchronize();
                Assert.Empty(harness.Demo.QueueTroop);
                Assert.Equal(25, GameModel.Current.Card.Cards.GetById(4).TroopCount);
            }
        }

        [Fact]
        public void UnionLevelUpUsesUpTheMaterial()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                harness.Do("tap Union", 90);
                // Card 5 is the base and card 2 the material. Union count 0 costs 100 SP, so SP
                // goes from 100 to 0. Card 2 is consumed and card 5's union count becomes 1.
                harness.Do("drag " + Card(1) + " " + BaseSlot);
                harness.Do("drag " + Card(4) + " " + MaterialSlot);
                harness.Do("tap unionButton");
                harness.Do("tap unionWindowGameObject/unionButton");
                harness.Do("tap acceptButton");
                harness.Do("tap acceptButton", 300);
                harness.Do("tap nextButton");

                Assert.Contains("(+31)", harness.Screen());
                Assert.Null(ServerCard(harness, 2));
                Assert.Equal(1, ServerCard(harness, 5).UnionCount);
                Assert.Equal(0, harness.Demo.Sp);
                Assert.Equal(1, GameModel.Current.Card.Cards.GetById(5).UnionCount);

                harness.Do("tap historyButton", 60);
                Assert.Contains("scene: UnionHistory", harness.Screen());
            }
        }

        [Fact]
        public void SkillIsAddedByUnionPaidWithCp()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                harness.Do("tap Union", 90);
                harness.Do("tap addSkillDeckButton");
                harness.Do("drag " + Card(1) + " " + BaseSlot);
                harness.Do("drag " + Card(4) + " " + MaterialSlot);
                harness.Do("tap unionButton");
                // The base success rate is 50%; choosing the CP option raises it to 55.0%.
                Assert.Contains("successRateValue: 50%", harness.Screen());
                harness.Do("tap selectButton");
                Assert.Contains("rateCpValue: 55.0%", harness.Screen());
                harness.Do("tap cpButton");
                harness.Do("tap rightButton");
                harness.Do("tap acceptButton");
                harness.Do("tap acceptButton");

                Assert.Contains(TermDefinition.Instance.UnionAddSkillSuccessMessage, harness.Screen());
                Assert.Equal(new[] { 1, 4 }, ServerCard(harness, 5).Skills.Select(s => s.SkillId));
                Assert.Equal(400, harness.Demo.Cp);
                Assert.Null(ServerCard(harness, 2));
            }
        }

        [Fact]
        public void SkillIsDeletedStockedAndLearnedFromTheStock()
        {
            // The seed gives Morgath skills 2 and 4, with skill 4 at level 2, on top of the skill
            // 1 he already holds.
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(demo =>
            {
                var morgath = demo.Cards.First(c => c.CardId == 5);
                morgath.Skills.Add(new SkillState { SkillId = 2 });
                morgath.Skills.Add(new SkillState { SkillId = 4, Level = 2, Exp = 100 });
            }, closeGuide: false))
            {
                harness.Do("tap Deck", 90);
                harness.Do("tap " + Card(1));
                harness.Do("tap skillOutlinePrefab(Clone)#2/Button");
                // Deleting the second skill (skill 2) costs 10 SP, taking it from 100 to 90.
                harness.Do("tap deleteButton");
                harness.Do("tap rightButton");
                harness.Do("tap rightButton");
                Assert.Equal(new[] { 1, 4 }, ServerCard(harness, 5).Skills.Select(s => s.SkillId));
                Assert.Equal(90, harness.Demo.Sp);

                harness.Do("tap skillOutlinePrefab(Clone)#2/Button");
                Assert.Contains("stokNumText: " + string.Format(TermDefinition.Instance.StockNum, 0, 10), harness.Screen());
                // The stock starts at 0 of 10. Stocking skill 4 takes it off card 5 and moves it
                // into the server's skill stock.
                harness.Do("tap stockButton");
                harness.Do("tap rightButton");
                harness.Do("tap rightButton");
                Assert.Equal(new[] { 1 }, ServerCard(harness, 5).Skills.Select(s => s.SkillId));
                Assert.Equal(4, (int)harness.Demo.SkillStock.Single()["skill"]["skill_id"]);
                Assert.Equal(450, harness.Demo.Cp);

                harness.Do("tap backButton");
                harness.Do("tap " + Card(5));
                harness.Do("tap skillUnionAddButton");
                harness.Do("tap SkillDetailItem(Clone)/Button");
                harness.Do("tap confirmButton");
                // Card 1 learns skill 4 from the stock at level 2, and the stock is empty
                // afterwards.
                Assert.Equal(new[] { 1, 4 }, ServerCard(harness, 1).Skills.Select(s => s.SkillId));
                Assert.Equal(2, ServerCard(harness, 1).Skills[1].Level);
                Assert.Empty(harness.Demo.SkillStock);
            }
        }

        // Harmless mistakes: selling a duel card, a deck over its cost, a union without material or without the SP.
        [Fact]
        public void CardMistakesAreRefusedWithAMessage()
        {
            // The seed marks card 3 for duels, sets the cost limit to 3 and leaves SP at 50, which
            // is below the union's 100.
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(demo =>
            {
                demo.Cards.First(c => c.CardId == 3).RegistDuel = true;
                demo.Home.CostLimit = 3;
                demo.Sp = 50;
            }, closeGuide: false))
            {
                harness.Do("tap Deck", 90);
                harness.Do("tap " + Card(3));
                harness.Do("tap sellCardButton");
                Assert.Contains(TermDefinition.Instance.DuelSellCardErrorMessage, harness.Screen());
                harness.Do("tap rightButton");
                harness.Do("tap backButton");
                Assert.NotNull(ServerCard(harness, 3));

                // Unit 1's cost of 2 plus card 4's 2 makes 4, over the limit of 3. Leaving is
                // refused, the game stays on the Deck, and nothing is saved.
                harness.Do("drag " + Card(2) + " 40,-108");
                harness.Do("tap exitButton", 60);
                Assert.Contains(TermDefinition.Instance.CardOverCostAndTroopMessage, harness.Screen());
                Assert.Contains("scene: Deck", harness.Screen());
                Assert.Null(harness.Demo.Units[0].BackCardId);
                harness.Do("tap rightButton");

                harness.Do("tap Union", 90);
                harness.Do("drag " + Card(1) + " " + BaseSlot);
                harness.Do("tap unionButton");
                Assert.Contains(TermDefinition.Instance.UnionCardNotSetWarningMessage, harness.Screen());
                harness.Do("tap rightButton");

                // With the material set, the union fails only for lack of SP, and card 2 is left
                // on the server.
                harness.Do("drag " + Card(4) + " " + MaterialSlot);
                harness.Do("tap unionButton");
                Assert.Contains(TermDefinition.Instance.PointIsNotEnough, harness.Screen());
                Assert.NotNull(ServerCard(harness, 2));
            }
        }

        // The card rules: the list order (with the base card's skill filter) and its pages.
        [Fact]
        public void CardOrderSortsAndTheListPages()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                var cards = GameModel.Current.Card.Cards.ToList();
                var vms = cards.Select(c => new CardViewModel { Card = c }).ToList();
                Func<CardOrderType, CardCharacter, bool, IEnumerable<int>> order = (type, baseCard, descending) =>
                    CardOrder.Get(type, baseCard, descending).Sort(vms).Select(vm => vm.Card.CardId).ToList();

                // "up" lists the greatest first; cost ties fall back on the card number, then the id
                Assert.Equal(new[] { 5, 2, 4, 3, 1 }, order(CardOrderType.Cost, null, false));
                // Cost "down" puts the cost-1 cards 1 and 3 first and card 5 last, the reverse of
                // "up".
                Assert.Equal(new[] { 1, 3, 4, 2, 5 }, order(CardOrderType.Cost, null, true));
                Assert.Equal(new[] { 5, 2, 4, 1, 3 }, order(CardOrderType.CombatPower, null, false));
                // with a base card, the skill order keeps the cards sharing a skill, the base card's own skill first
                Assert.Equal(new[] { 5, 1 }, order(CardOrderType.SkillId, cards.First(c => c.CardId == 1), false).OrderByDescending(id => id));
                // element resistance: the greatest of master and card resistance, up to 100
                cards.First(c => c.CardId == 3).ElementResistance = new List<int?> { 0, 95, 0, 0, 0, 0 };
                // Card 4's resistance of 200 is capped at 100, which still ranks it above card 3's
                // 95.
                cards.First(c => c.CardId == 4).ElementResistance = new List<int?> { 0, 0, 0, 200, 0, 0 };
                Assert.Equal(new[] { 4, 3 }, order(CardOrderType.ElementResistance, null, false).Take(2));

                // Two items per page over 5 cards gives 3 pages. PageIndex counts from 0, so the
                // last page is 2 and holds one card. PageRight stops there, and PageTop goes back
                // to a full page.
                var list = new CardListViewModel(2) { Source = cards };
                Assert.Equal(3, list.PageNum);
                Assert.False(list.CanPageLeft);
                list.PageEnd();
                Assert.Equal(2, list.PageIndex);
                Assert.Equal(1, list.CurrentPageItems.Count);
                Assert.False(list.CanPageRight);
                list.PageRight();
                Assert.Equal(2, list.PageIndex);
                list.PageTop();
                Assert.Equal(2, list.CurrentPageItems.Count);
                // a card set in the deck stays so when the list is loaded again
                list.SetIsDeckSet(3, true);
                list.Source = cards;
                list.PageRight();
                Assert.Equal(3, list.CurrentPageItems[0].Card.CardId);
                Assert.True(list.CurrentPageItems[0].IsDeckSet);
            }
        }

        // The cost rules: a deck's cost and troops (with troops in production), the union cost by union count, the
        // village's limits, and the limit break's rarity, cost and element.
        [Fact]
        public void CostAndLimitBreakRules()
        {
            using (var harness = new Harness().StopClock(DateTime.Now).LogIn(closeGuide: false))
            {
                var cards = GameModel.Current.Card.Cards;
                double cost;
                int troops;
                // This queues 7 troops for card 4. Cards 1 and 4 cost 1 + 2 = 3 and hold 20 + 20
                // troops, and adding the 7 queued gives 47. The unknown id 99 and the null slot
                // add nothing.
                GameModel.Current.Card.TroopQueue.Add(new QueueTroop(9, "", GameModel.Current.Now.AddHours(1).ToString(), (int)QueueOperationKind.TrainTroops, 4, 7, null));
                cards.GetTotalCost(new int?[] { 1, null, 4, 99 }, out cost, out troops);
                Assert.Equal(3.0, cost);
                Assert.Equal(47, troops);

                var morgath = cards.GetById(5);
                // Select is lazy, so each count is set just before its cost is read while
                // Assert.Equal enumerates. The cost goes 100, 200, then stays at 400 from union
                // count 2 upward.
                var costs = new[] { 0, 1, 2, 3, 9 }.Select(count => { morgath.UnionCount = count; return cards.GetUnionLevelUpCost(5); });
                Assert.Equal(new[] { 100, 200, 400, 400, 400 }, costs);

                // Values equal to the limits pass. Going over either the cost (10.5) or the troops
                // (101) fails.
                var village = new Village { CardCostLimit = 10, VillageTroopMax = 100 };
                Assert.True(village.ValidateCost(10, 100));
                Assert.False(village.ValidateCost(10.5, 0));
                Assert.False(village.ValidateCost(1, 101));

                var union = GameModel.Current.Card.Union;
                Func<int, int, int?, CardCharacterMaster> material = (rarity, materialCost, element) =>
                    new CardCharacterMaster { LimitBreakTargetRarity = new List<int?> { rarity }, Cost = materialCost, Element = 1, LimitBreakTargetElement = element };
                // Against card 5, the material with rarity 4, cost 3 and element 6 (or no element)
                // passes. Changing any one of these (rarity 3, cost 2, element 1) fails it.
                Assert.True(union.CheckLimitBreak(5, new[] { material(4, 3, 6) }, false));
                Assert.True(union.CheckLimitBreak(5, new[] { material(4, 3, null) }, false));
                Assert.False(union.CheckLimitBreak(5, new[] { material(3, 3, 6) }, false));
                Assert.False(union.CheckLimitBreak(5, new[] { material(4, 2, 6) }, false));
                Assert.False(union.CheckLimitBreak(5, new[] { material(4, 3, 1) }, false));
                Assert.False(union.CheckLimitBreak(1, new[] { material(1, 1, null) }, false));
                // At limit break level 3, card 5 is reported as already at its maximum.
                morgath.LimitBreakLevel = 3;
                Assert.Equal(UnionModel.LimitBreakability.IsMax, union.IsLimitBreakMaxValid(5, new[] { 5 }));
            }
        }
    }
}
