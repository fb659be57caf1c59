/*
 * These tests drive the game through a Harness that boots with a stopped server clock and logs in
 * as player 1004, after a callback has edited that stub player. Each step runs a UI command
 * through Do ("tap", "drag", "type", "touch" or "hook", with an optional frame count). The test
 * then checks three things: the text dump from Screen, the guides that Guides() reads off the live
 * TutorialView objects, and the stub server's player state. Server progress only reaches the game
 * once Later has moved the clock forward and a "hook Synchronize true" has run. GameModel.Current
 * and TermDefinition.Instance are static and shared by all tests, and the last test sets
 * GameModel.Current.User.KeyQuest directly before calling
 * TutorialViewModel.GetCurrentQuestTutorial.
 */
using System;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Player = FennoRo.Stubs.Player;

namespace FennoRo.Tests
{
    // The tutorial jobs, each from the program's start with the seed's Novice (1004), a lord of world 1 still in the
    // tutorial, on the key quest the test gives him, logged in at noon on a stopped server clock (in the tutorial the game
    // goes to Quest, the quest page); then TutorialViewModel.GetTutorial's rules. The key quests of the server: 20 castle
    // Lv2, 3 storehouse, 4 a card in the unit, 16 troops, 5 a sortie, 26 a hunt (the tutorial's), 27 storehouse Lv2 (after it).
    public class TutorialJobsTests
    {
        /// <summary>
        /// The first card thumbnail's button in the card panel. A later one is reached by adding
        /// "#n" after the thumbnail's name, as with "#2" in the duel test.
        /// </summary>
        const string Card = "cardPanelPrefab(Clone)/CardThumbnail(Clone)/Button";

        /// <summary>
        /// Looks the player up in the server state on every call, so a read after a command sees
        /// whatever the server has just changed.
        /// </summary>
        static Player Novice(Harness harness)
        {
            return harness.Server.State.PlayerById(1004);
        }

        /// <summary>
        /// The new time is worked out before the clock is replaced, and the lambda returns that
        /// fixed instant, so the clock stays stopped. Writing Clock = () =&gt;
        /// Clock().AddSeconds(seconds) would make the lambda call itself. Example: noon plus 200
        /// gives 12:03:20 on every later read.
        /// </summary>
        static void Later(Harness harness, int seconds)
        {
            var now = harness.Server.Clock().AddSeconds(seconds);
            harness.Server.Clock = () => now;
        }

        // The guides shown: "arrow x,y", "finger" or the goddess's words.
        static string[] Guides()
        {
            // Covers every TutorialView in the scene. Ordinal sorting makes the array independent
            // of the order the views are found in, and it puts capitals before lowercase, so
            // "Storehouse establishing select panel" comes before "arrow -87,71".
            return UnityEngine.Object.FindObjectsOfType(typeof(TutorialView)).Cast<TutorialView>().Select(view =>
            {
                // Uses the world position rounded to whole units, so -86.6 becomes -87.
                var at = Mathf.RoundToInt(view.transform.position.x) + "," + Mathf.RoundToInt(view.transform.position.y);
                var words = view.GetComponentsInChildren<SpriteText>().Select(t => t.Text).FirstOrDefault();
                // FirstOrDefault gives null when the view has no SpriteText child. Only in that
                // case does the "arrow" child's active flag choose between an arrow with a
                // position and a finger.
                return words ?? (view.transform.Find("arrow").gameObject.active ? "arrow " + at : "finger");    // the finger moves
            }).OrderBy(x => x, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Follows the storehouse tutorial from City through construction to the build wait, and
        /// then to the step clear once the server's clock has passed the build time.
        /// </summary>
        [Fact]
        public void CityTutorialGuidesTheStorehouseFromItsPanelToTheWaitAndItsEnd()
        {
            // Printed records the program's output lines, and Take hands back what has gathered
            // since the last Take. The login callback sets the key quest and the castle level on
            // the stub player before the game logs in.
            using (var printed = new Printed())
            using (var harness = new Harness().StopClock().LogIn(p => { p.KeyQuestId = (int)QuestID.StorehouseEstablishing; p.Home.Facilities.First(f => f.FacilityId == (int)FacilityMaster.FacilityIdDefinitions.Castle).Level = 2; }, 1004))
            {
                Assert.Contains("scene: Quest", harness.Screen());
                // The tutorial's start in Quest opens the world's quest page with the session id
                // as TSSID.
                Assert.Contains("OpenURL: " + harness.Server.WorldBaseUrl(1) + "/quest/index.php?TSSID=" + Novice(harness).SessionId, printed.Take());
                harness.Do("tap City", 90);
                // the first free panel that may hold it (the fourth), and the goddess
                Assert.Equal(new[] { "Storehouse establishing select panel", "arrow -87,71" }, Guides());

                // "#4" picks the fourth Facility clone, the free panel the arrow points at.
                harness.Do("tap Facility(Clone)#4/facilityButton");
                Assert.Equal(new[] { "arrow -75,-88" }, Guides());    // the Storehouse in the construction menu
                harness.Do("tap ConstructionListItem(Clone)#2/ConstructionButton");
                Assert.Contains("facilityDetailPanel/background/title: Storehouse - Lv.1", harness.Screen());
                Assert.Equal(new[] { "arrow 0,-70" }, Guides());
                harness.Do("tap constructionButton");
                Assert.Equal(new[] { "arrow 42,0" }, Guides());
                harness.Do("tap rightButton", 60);
                // Once construction is confirmed the arrows stop and only the goddess's waiting
                // words remain.
                Assert.Equal(new[] { "The storehouse takes 120 seconds to build. Please wait." }, Guides());

                // built on the server's clock: the server moves the quest on, the game says the tutorial step is cleared
                Later(harness, 200);
                // 200 seconds is past the 120-second build, so this synchronize lets the server
                // finish the storehouse and move the key quest from 3 to 4.
                harness.Do("hook Synchronize true", 90);
                Assert.Equal(4, Novice(harness).KeyQuestId);
                // The server and the client are both checked, since the dialog depends on the
                // client's copy of the key quest.
                Assert.Equal(4, GameModel.Current.User.KeyQuest.QuestId);
                var screen = harness.Screen();
                Assert.Contains("dialogText: " + TermDefinition.Instance.ClearTutorialMessage, screen);
                Assert.Contains("rightButton: Go to Quest", screen);
                harness.Do("tap rightButton", 90);
                Assert.Contains("scene: Quest", harness.Screen());
            }
        }

        [Fact]
        public void DeckTutorialSetsTheUnitThenTrainsTroops()
        {
            // Starts on the quest to put a card in the unit (4). After it, quest 16 (troops) is
            // expected to follow.
            using (var harness = new Harness().StopClock().LogIn(p => p.KeyQuestId = (int)QuestID.SetupUnit, 1004))
            {
                // the key quest's panel in City leads to its scene
                harness.Do("tap City", 90);
                harness.Do("tap questButtonPrefab(Clone)");
                Assert.Contains("KeyQuestPanel(Clone)/header: Your first unit", harness.Screen());
                harness.Do("tap KeyQuestPanel(Clone)/navigationButton", 90);
                Assert.Contains("scene: Deck", harness.Screen());
                Assert.Equal(new[] { TermDefinition.Instance.SetupUnitMessage, "finger" }, Guides());

                // Dropping the first card on a unit slot sets the first unit's front card on the
                // server.
                harness.Do("drag " + Card + " -96,-108", 60);
                Assert.NotNull(Novice(harness).Units[0].FrontCardId);
                Assert.Contains("dialogText: " + TermDefinition.Instance.ClearTutorialMessage, harness.Screen());
                harness.Do("tap rightButton", 90);
                harness.Do("hook Synchronize true", 60);    // as the quest page has the game take the next quest
                Assert.Equal(16, GameModel.Current.User.KeyQuest.QuestId);

                harness.Do("tap Deck", 120);
                Assert.Equal(new[] { "arrow -166,136" }, Guides());    // a card that can train
                harness.Do("tap " + Card);
                Assert.Equal(new[] { "arrow 38,-58" }, Guides());
                harness.Do("tap troopButton");
                Assert.Equal(new[] { "arrow 42,-72" }, Guides());
                // Five troops are ordered; the right button then queues one troop production on
                // the server and moves the key quest to 5.
                harness.Do("type productionInputField 5");
                harness.Do("tap productionButton");
                Assert.Equal(new[] { "arrow 42,-28" }, Guides());
                harness.Do("tap rightButton", 60);
                Assert.Single(Novice(harness).QueueTroop);
                Assert.Equal(5, Novice(harness).KeyQuestId);
                Assert.Contains("dialogText: " + TermDefinition.Instance.ClearTutorialMessage, harness.Screen());
            }
        }

        [Fact]
        public void DuelEntryTutorialPointsAtTheDeckThenAtTheEntry()
        {
            // Only the first unit's front card is set and the seeded key quest is kept, so the
            // duel screen has a card to build from.
            using (var harness = new Harness().StopClock().LogIn(p => p.Units[0].FrontCardId = p.Cards[0].CardId, 1004))
            {
                harness.Do("tap Duel", 90);
                Assert.Equal(new[] { "Tutorial duel deck edit balloon", "arrow 0,34" }, Guides());
                harness.Do("tap deckButton", 120);
                Assert.Equal(new[] { "Tutorial duel entry ready balloon" }, Guides());
                // Two cards are dropped on duel slots. The check below counts the non-null entries
                // in the duel's card list.
                harness.Do("drag " + Card + " 40,-108");
                harness.Do("drag cardPanelPrefab(Clone)/CardThumbnail(Clone)#2/Button -28,-108");
                Assert.Equal(new[] { "Tutorial duel entry balloon", "arrow 0,38" }, Guides());
                harness.Do("tap duelEntryButton");
                harness.Do("tap rightButton", 60);
                Assert.Equal(2, Novice(harness).Duel.CardIds.Count(id => id != null));
            }
        }

        [Fact]
        public void TroopDispatchThenDungeonEntryTutorialsEndTheTutorial()
        {
            // The sortie quest needs a unit that can leave, so the first unit is given a front
            // card.
            using (var harness = new Harness().StopClock().LogIn(p => { p.KeyQuestId = (int)QuestID.TroopDispatch; p.Units[0].FrontCardId = p.Cards[0].CardId; }, 1004))
            {
                // the Map: the free land of power 1 next to the castle (-30,30), north of it
                harness.Do("tap Map", 90);
                var guides = Guides();
                Assert.Contains("Troop dispatch location", guides);
                Assert.Contains(guides, g => g.StartsWith("arrow "));
                // Screen coordinates on the map's button. The existing note names the land they
                // hit.
                harness.Do("touch MapController/button 128 366");
                Assert.Equal(new[] { "arrow 130,66" }, Guides());    // the outline's dispatch button
                harness.Do("tap MapTileOutlinePanel/dispatchButton", 60);
                Assert.Equal(new[] { "arrow 0,40" }, Guides());
                harness.Do("tap sortieButton");
                harness.Do("tap rightButton", 60);
                // The queued battle carries 302, the same value the later test passes as move_type
                // to dispatch_unit.
                Assert.Equal(302, (int)Novice(harness).QueueBattle.Single()["operation_kind_id"]);
                Assert.Contains("dialogText: " + TermDefinition.Instance.ClearTutorialMessage, harness.Screen());
                harness.Do("tap rightButton", 90);
                // Four hours on the stopped clock, then two synchronizes, as the notes on the next
                // lines say.
                Later(harness, 4 * 3600);
                harness.Do("hook Synchronize true", 60);    // the land taken,
                harness.Do("hook Synchronize true", 60);    // the unit home

                harness.Do("tap Dungeon", 90);
                Assert.Equal(new[] { "Tutorial dungeon entry search balloon", "arrow 0,-44" }, Guides());
                harness.Do("tap dungeonItemPrefab(Clone)/huntButton");
                Assert.Equal(new[] { "Tutorial dungeon entry time select balloon", "arrow 0,34" }, Guides());
                harness.Do("tap selectButtons1");
                harness.Do("tap DungeonUnitSelectionPanel(Clone)/huntButton");
                harness.Do("tap rightButton", 60);
                // The hunt is the tutorial's quest 26, so right after the hunt the server shows
                // both of the changes checked below.
                Assert.Single(Novice(harness).Hunts);
                // the last of the tutorial's quests: the tutorial ends on the server, the key quests go on
                Assert.False(Novice(harness).IsTutorial);
                Assert.Equal(27, Novice(harness).KeyQuestId);
                // the game says so once the player leaves the dungeon's reports
                Assert.DoesNotContain("dialogText", harness.Screen());
                harness.Do("tap City", 90);
                Assert.Contains("dialogText: " + TermDefinition.Instance.ClearTutorialMessage, harness.Screen());
            }
        }

        [Fact]
        public void KeyQuestAfterTheTutorialHasItsBalloonPanelAndFinishedPanel()
        {
            // Sets up the state after the tutorial: the quest to raise the storehouse (27), a Lv1
            // storehouse on panel 4, money and mana for the extension, and a front card for the
            // later dispatch. With closeGuide false, the goddess's balloon is still on screen at
            // the first check.
            using (var printed = new Printed())
            using (var harness = new Harness().StopClock().LogIn(p =>
            {
                p.IsTutorial = false;
                p.KeyQuestId = (int)QuestID.StorehouseLevelUpTo2;
                p.Home.Facilities.First(f => f.FacilityId == 200).Level = 2;
                p.Home.Facilities.Add(new FennoRo.Stubs.FacilityState { PanelId = 4, FacilityId = (int)FacilityMaster.FacilityIdDefinitions.Storehouse, Level = 1 });
                p.Money = p.Mana = 4000;
                p.Crystal = 10;
                p.Units[0].FrontCardId = p.Cards[0].CardId;
            }, 1004, closeGuide: false))
            {
                var screen = harness.Screen();
                Assert.Contains("scene: City", screen);
                Assert.Contains("GoddessBalloon(Clone)/balloonText: The harvest needs more room.", screen);
                harness.Do("tap leftButton");    // the recommended alliances, to a lord in none
                harness.Do("tap questButtonPrefab(Clone)");
                screen = harness.Screen();
                Assert.Contains("KeyQuestPanel(Clone)/header: A bigger storehouse", screen);
                Assert.Contains("KeyQuestPanel(Clone)/requirement: Raise the Storehouse to Lv.2", screen);
                Assert.DoesNotContain("KeyQuestPanel(Clone)/navigationButton", screen);    // its scene is City
                // Throws away the output gathered so far, so the next Take only holds what the
                // info button opens.
                printed.Take();
                harness.Do("tap infoButton", 90);
                Assert.Contains("scene: Quest", harness.Screen());
                // After the tutorial, the quest page URL also carries the key quest's id.
                Assert.Contains("/quest/index.php?TSSID=" + Novice(harness).SessionId + "&quest_id=27", printed.Take());
                harness.Do("tap City", 90);

                // a unit out (the battle queue view closes the City's panel when none is), the storehouse raised on the server's clock
                var novice = Novice(harness);
                // The unit is dispatched straight through the server's RPC rather than through the
                // UI. The assertion needs rpcoderError to be null.
                Assert.Null(harness.Server.Call("/battle/dispatch_unit.php", new JObject { ["TSSID"] = novice.SessionId, ["unit_id"] = novice.Units[0].UnitId, ["move_type"] = 302, ["target_x"] = -30, ["target_y"] = 29 })["rpcoderError"]);
                harness.Do("tap Facility(Clone)#4/facilityButton");
                harness.Do("tap extensionButton");
                harness.Do("tap rightButton", 60);
                // 1000 seconds lets the storehouse's extension finish before the synchronize.
                Later(harness, 1000);
                harness.Do("hook Synchronize true", 90);
                // Once quest 27 is done, the server's key quest is 0, and the game shows the
                // finished panel with the achievement term after its header.
                Assert.Equal(0, Novice(harness).KeyQuestId);
                screen = harness.Screen();
                Assert.Contains("KeyQuestFinishedPanel(Clone)/header: A bigger storehouse" + TermDefinition.Instance.KeyQuestAchievement, screen);
                Assert.Contains("KeyQuestFinishedPanel(Clone)/rewards: Money 500", screen);
                harness.Do("tap KeyQuestFinishedPanel(Clone)/navigationButton", 90);
                Assert.Contains("scene: Quest", harness.Screen());
            }
        }

        [Fact]
        public void QuestNavigationShowsItsPagesAndMovesToTheQuestsScene()
        {
            // No callback here, so the seeded Novice still starts on the Quest page.
            using (var harness = new Harness().StopClock().LogIn(userId: 1004))
            {
                Assert.Contains("scene: Quest", harness.Screen());
                // Opens the quest navigation's City pages through a hook.
                harness.Do("hook StartQuestNaviShow QuestNavi_City");
                var screen = harness.Screen();
                Assert.Contains("questNavigation/explanation: The City is your castle and its panels.", screen);
                // The navigation has two pages. The previous button is disabled on the first, the
                // next button on the last, and only the last offers the scene change.
                Assert.Contains("questNavigation/panelPrevButton:  (disabled)", screen);
                Assert.DoesNotContain("changeSceneButton", screen);
                harness.Do("tap panelNextButton");
                screen = harness.Screen();
                Assert.Contains("questNavigation/explanation: Tap an empty panel to build, a built one to raise it.", screen);
                Assert.Contains("questNavigation/panelNextButton:  (disabled)", screen);
                Assert.Contains("changeSceneButton: Go to City", screen);
                harness.Do("tap changeSceneButton", 90);
                Assert.Contains("scene: City", harness.Screen());
            }
        }

        // GetTutorial: the current key quest's tutorial of that name, none without a quest, for a quest without
        // tutorials or for a name the quest's tutorials lack.
        [Fact]
        public void TutorialOfTheCurrentKeyQuestByName()
        {
            // GetCurrentQuestTutorial reads GameModel.Current.User.KeyQuest, so each case sets
            // that field directly.
            using (new Harness().StopClock().LogIn(userId: 1004))
            {
                var user = GameModel.Current.User;
                user.KeyQuest = null;
                Assert.Null(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator));

                user.KeyQuest = new Quest { QuestId = (int)QuestID.StorehouseEstablishing };
                var waiting = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.WaitingQueueMessage);
                // Both sides are packed into object arrays so that one assertion covers the quest,
                // type, duplicate flag and text together.
                Assert.Equal(new object[] { QuestID.StorehouseEstablishing, TutorialType.Goddess, false, TermDefinition.Instance.StorehouseEstablishingWaitingQueueMessage },
                    new object[] { waiting.QuestID, waiting.Type, waiting.Duplicate, waiting.Text });
                Assert.Null(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SelectionOutlinePanelIndicator));    // a level-up's

                // the deck's quests under the names DeckTutorialController knows them by
                user.KeyQuest = new Quest { QuestId = (int)QuestID.HeroSummoning };
                Assert.Equal(TutorialType.Finger, TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator).Type);
                user.KeyQuest = new Quest { QuestId = (int)QuestID.LeaderSelection };
                // The tutorial found for LeaderSelection carries TroopProduction as its QuestID,
                // so a tutorial's QuestID need not equal the current key quest's.
                Assert.Equal(QuestID.TroopProduction, TutorialViewModel.GetCurrentQuestTutorial(TutorialName.ConfirmButtonIndicator).QuestID);

                // Quest 1 has no tutorials, so any name gives null.
                user.KeyQuest = new Quest { QuestId = 1 };
                Assert.Null(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator));
            }
        }
    }
}
