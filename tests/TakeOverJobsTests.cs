using System.Collections.Generic;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;
using Xunit;

namespace FennoRo.Tests
{
    // The take-over of cards to a new world, each job run from the program's start in the host: Title →
    // WorldSelection → Pohjola (world 4, open for take-over) → register. The demo account's sources: Fenno
    // (world 1, DemoLord, 5 cards, an SR among them) and Kalevala (world 3, DemoSage, 3 cards, one strong).
    public class TakeOverJobsTests
    {
        static Harness ToTakeOverWorld()
        {
            var harness = new Harness();
            // Stored before Boot. The host's players are looked up by this same token below.
            harness.StoreLoginToken("demo-login-token");
            harness.Boot();
            harness.Do("tap backButton", 60);
            harness.Do("tap startButton", 60);
            // The fourth world item is Pohjola, world 4.
            harness.Do("tap worldListItemPrefab(Clone)#4");
            harness.Do("tap registButton", 150);
            return harness;
        }

        // The main world (all its cards are carried): Fenno is the first item, Kalevala the third.
        static void ChooseMainWorld(Harness harness, string item)
        {
            harness.Do("tap closeButton", 10);
            harness.Do("tap " + item + "/selectionButton", 10);
            harness.Do("tap rightButton", 150);
        }

        // Fenno as the main world; Kalevala's 3 cards are within the limit of 3, so all are set: Done, Next.
        static void ToConfirmation(Harness harness)
        {
            ChooseMainWorld(harness, "worldListItemPrefab(Clone)");
            harness.Do("tap rightButton", 10);
            harness.Do("tap exitButton");
            harness.Do("tap confirmPanelObject/nextButton", 150);
        }

        // Kalevala as the main world; Fenno's 5 cards (the list, newest first: the SR Morgath, Garrick, Miria, Sylph, Aldric) follow.
        static void ToFennoCards(Harness harness)
        {
            ChooseMainWorld(harness, "worldListItemPrefab(Clone)#3");
            harness.Do("tap rightButton", 10);
        }

        // A card of the list dragged to one of the five slots below it (x -160, -80, 0, 80, 160).
        static void Drag(Harness harness, int place, int slot)
        {
            // Slot 0 lands at x -160 and slot 4 at x 160. Place 1 has no "#" suffix, since the
            // first object of a path is named bare.
            harness.Do("drag cardPanelManager/cardPanelPrefab(Clone)/CardThumbnail(Clone)" + (place > 1 ? "#" + place : "") + "/Button " + (slot * 80 - 160) + ",0", 10);
        }

        [Fact]
        public void ChoosesTheWorldToTakeOverFrom()
        {
            using (var harness = ToTakeOverWorld())
            {
                var screen = harness.Screen();
                Assert.Contains("scene: TakeOverWorld", screen);
                Assert.Contains("noticeMessage: 3 cards can be taken over.", screen);
                Assert.Contains("worldListItemPrefab(Clone)/userName: DemoLord", screen);
                Assert.Contains("worldListItemPrefab(Clone)/cardNum: 5", screen);
                Assert.Contains("worldListItemPrefab(Clone)#2/selectionButton: Take over main world (disabled)", screen);
                Assert.Contains("worldListItemPrefab(Clone)#3/userName: DemoSage", screen);

                ChooseMainWorld(harness, "worldListItemPrefab(Clone)#3");
                // Choosing the third item makes world 3 the main world. The cards screen then
                // shows the other source, Fenno.
                Assert.Equal(3, GameModel.Current.TakeOver.SelectWorldId);
                screen = harness.Screen();
                Assert.Contains("scene: TakeOverCards", screen);
                Assert.Contains("titleDeck: Take over cards (Fenno)", screen);
            }
        }

        [Fact]
        public void ChoosesTheCardsToCarry()
        {
            using (var harness = ToTakeOverWorld())
            {
                // Fenno's 5 cards, more than the limit of 3: none is set; Aldric is made strong
                harness.Server.State.FindPlayer("demo-login-token", 1).Cards.Single(c => c.CardId == 1).Status = new List<double> { 6000, 6000, 2000, 2500, 1000, 2, 40 };
                ToFennoCards(harness);
                Assert.Contains("takeOverCardCount: 0/3", harness.Screen());
                // Place 2 of the newest-first list, Garrick, goes to the first slot.
                Drag(harness, 2, 0);
                Assert.Contains("takeOverCardCount: 1/3", harness.Screen());
                harness.Do("tap exitButton");
                // Done is refused until exactly 3 cards are set.
                Assert.Contains("dialogText: Choose 3 cards.", harness.Screen());
                harness.Do("tap rightButton");
                Drag(harness, 3, 1);
                Drag(harness, 4, 2);
                Assert.Contains("takeOverCardCount: 3/3", harness.Screen());

                // going back with cards set asks first; Done warns of the SR and the strong card left behind
                harness.Do("tap backButton");
                Assert.Contains("dialogText: Take over set card warning", harness.Screen());
                // The left button keeps the set cards and stays on the screen.
                harness.Do("tap leftButton");
                harness.Do("tap exitButton");
                var terms = TermDefinition.Instance;
                // Both kinds left behind are named: the SR and the one with combat power 10000.
                Assert.Contains("dialogText: " + string.Format(terms.TakeOverImportantCardsDialogMessage, terms.TakeOverImportantCardsOfSR + terms.And
                    + string.Format(terms.TakeOverImportantCardsOfCombatPower, 10000) + terms.Of + terms.Card), harness.Screen());
                harness.Do("tap rightButton");
                var screen = harness.Screen();
                Assert.Contains("takeOverCardsOfWorldMessage: Fenno: 3 cards", screen);
                Assert.Contains("cardNameButton: Sylph Archer", screen);
                harness.Do("tap confirmPanelObject/nextButton", 150);
                Assert.Contains("scene: TakeOverConfirmation", harness.Screen());
                var chosen = GameModel.Current.TakeOver.SubWorldCards.Single();
                Assert.Equal(1, chosen.WorldId);
                // Places 2, 3 and 4 of the list are cards 4, 3 and 2, in the order they were
                // dragged.
                Assert.Equal(new[] { 4, 3, 2 }, chosen.CardId);
            }
        }

        [Fact]
        public void ConfirmationShowsCpItemsAndCardsPerWorld()
        {
            using (var harness = ToTakeOverWorld())
            {
                ToConfirmation(harness);

                var screen = harness.Screen();
                Assert.Contains("worldName: Take over after world:Pohjola", screen);
                // These 800 CP are the ones the new player ends up with on top of its own.
                Assert.Contains("cpAmount: CP:800", screen);
                Assert.Contains("tickets1: Gacha ticket×3", screen);
                Assert.Contains("tickets2: Stamina potion×3", screen);
                Assert.Contains("cardsOfMainWorld: All cards of Fenno", screen);
                Assert.Contains("takeOverCardsOfWorld: Kalevala: 3 cards", screen);
                Assert.Contains("cardNameButton: Sylph Archer", screen);
                Assert.Contains("combatPower: Combat power / 11500", screen);
            }
        }

        [Fact]
        public void RegistersWithTheCarriedCardsAndTheNextLoginFindsThem()
        {
            using (var harness = ToTakeOverWorld())
            {
                // Kalevala's cards and three of Fenno's: no SR or strong card is left behind, so no warning
                ToFennoCards(harness);
                // Places 1 to 3 carry Morgath, Garrick and Miria, so the SR goes along. Aldric,
                // without a raised status here, is not strong.
                Drag(harness, 1, 0);
                Drag(harness, 2, 1);
                Drag(harness, 3, 2);
                Drag(harness, 4, 3);    // no fourth slot for a limit of 3
                Assert.Contains("takeOverCardCount: 3/3", harness.Screen());
                harness.Do("tap exitButton");
                harness.Do("tap confirmPanelObject/nextButton", 150);
                harness.Do("tap decisionButton", 120);
                // The name field starts with the main world's name, Kalevala's DemoSage.
                Assert.Contains("nameInputField: DemoSage", harness.Screen());
                harness.Do("tap nextButton");
                harness.Do("tap AcceptButton", 120);
                harness.Do("tap goddessSpeech/conversationView/tapButton", 90);
                harness.Do("tap goddessSpeech/conversationView/tapButton", 120);
                Assert.Contains("scene: LoginBonus", harness.Screen());

                var state = harness.Server.State;
                var player = state.FindPlayer("demo-login-token", 4);
                // Fenno's cards with id 3 or more are the three dragged, followed by all of
                // Kalevala's.
                var carried = state.FindPlayer("demo-login-token", 1).Cards.Where(c => c.CardId >= 3).Concat(state.FindPlayer("demo-login-token", 3).Cards).Select(c => c.CardNumber);
                Assert.Equal("DemoSage", player.Name);
                Assert.Equal(8, player.Cards.Count);    // the 2 starting cards and the 6 carried
                // Skip(2) drops the starting cards. Both sides are sorted, so only the card
                // numbers must match and not their order.
                Assert.Equal(carried.OrderBy(n => n), player.Cards.Skip(2).Select(c => c.CardNumber).OrderBy(n => n));
                // The new player's 50 CP plus the 800 carried.
                Assert.Equal(50 + 800, player.Cp);
                Assert.Equal(3, player.Items["Gacha ticket"]);

                // log in again: City's footer, WorldSwitching, Pohjola (the third registered world)
                harness.Do("tap NextButton", 90);
                harness.Do("tap Title", 90);
                // The third registered world's radio button selects Pohjola.
                harness.Do("tap wordItem(Clone)#3/radioButtonPrefab(Clone)");
                Assert.Contains("worldName: Pohjola", harness.Screen());
                harness.Do("tap startButton", 150);
                Assert.Contains("scene: City", harness.Screen());
                Assert.Equal(4, GameModel.Current.World.WorldId);
                var cards = GameModel.Current.Card.Cards;
                Assert.Equal(8, cards.Count());
                Assert.Contains(cards, c => c.Status[1] == 6000);
            }
        }

        // A name other than the main world's, then the location choice: the confirmation and the server keep the typed name.
        [Fact]
        public void RegistersTheTypedNameAfterALocationChoice()
        {
            using (var harness = ToTakeOverWorld())
            {
                ToConfirmation(harness);
                harness.Do("tap decisionButton", 120);
                // Fenno is the main world here, so the field starts with DemoLord.
                Assert.Contains("nameInputField: DemoLord", harness.Screen());
                harness.Do("type nameInputField Ilmatar", 10);
                harness.Do("tap nextButton");
                // The location choice comes between typing and confirming and must not lose the
                // typed name.
                harness.Do("tap SelectPositionButton");
                harness.Do("tap directionNEButton");
                harness.Do("tap rightButton");
                Assert.Contains("Name : Ilmatar", harness.Screen());
                harness.Do("tap AcceptButton", 120);
                Assert.Equal("Ilmatar", harness.Server.State.FindPlayer("demo-login-token", 4).Name);
            }
        }

        // The sub worlds: the registered worlds other than the main one, stepped forward and back; the cards set per
        // world.
        [Fact]
        public void SubWorldRules()
        {
            using (var harness = new Harness())
            {
                var model = new TakeOverModel(GameModel.Current);
                model.TakingOverWorldInfo.AddRange(new[]
                {
                    new TakingOverWorldInfo(1, "A", "a", true, 5), new TakingOverWorldInfo(2, "B", null, false, null),
                    new TakingOverWorldInfo(3, "C", "c", true, 4), new TakingOverWorldInfo(5, "E", "e", true, 2),
                });
                model.SelectWorldId = 3;
                // With world 3 as main, the sub worlds are 1 and then 5. World 2, whose flag is
                // false, is skipped.
                Assert.Equal(1, model.GetSubWorld().WorldId);
                Assert.True(model.IsNextSubWorld());
                Assert.True(model.ForwardSubWorld());
                Assert.Equal(5, model.GetSubWorld().WorldId);
                Assert.False(model.IsNextSubWorld());
                Assert.True(model.BackSubWorld());
                Assert.Equal(1, model.GetSubWorld().WorldId);
                // Stepping back from the first sub world fails and stays on world 1.
                Assert.False(model.BackSubWorld());
                Assert.False(model.IsPlayTakeOverWorldSingle());

                model.SetSubWorldCards(1, new List<int> { 7 });
                // A second call for the same world replaces its cards rather than adding to them.
                model.SetSubWorldCards(1, new List<int> { 8, 9 });
                Assert.Equal(new[] { 8, 9 }, model.GetSubWorldCardIds(1));
                // A world with no cards set gives null, not an empty list.
                Assert.Null(model.GetSubWorldCardIds(5));
                // Changing the main world clears every set card. The sub worlds restart from the
                // first, now world 3.
                model.SelectWorldId = 1;
                Assert.Empty(model.SubWorldCards);
                Assert.Equal(3, model.GetSubWorld().WorldId);

                // With only the main world left there is no sub world, and the take-over counts as
                // single.
                model.TakingOverWorldInfo.RemoveAll(w => w.WorldId != 1);
                model.SelectWorldId = 1;
                Assert.Null(model.GetSubWorld());
                Assert.True(model.IsPlayTakeOverWorldSingle());
            }
        }
    }
}
