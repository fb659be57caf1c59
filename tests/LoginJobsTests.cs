/*
 * Drives the start-up and login screens through a Harness. The Harness boots the program and runs
 * taps, typing and hooks given as text commands, and Screen renders the current scene as "name:
 * text" lines. Each test asserts on that text, on the harness server's stored state, on
 * PlayerPrefs and on GameModel.Current. The paths covered are the user search login, title sign-in
 * and world selection, a world in history mode, world switching, registration with its name and
 * direction checks, platform sign-in binding, and the campaign and bonus screens shown before
 * City.
 */
using System;
using System.Linq;
using FennoRo.Models;
using UnityEngine;
using Xunit;

namespace FennoRo.Tests
{
    // The jobs of the start and the login, each run from the program's start in the host.
    public class LoginJobsTests
    {
        /// <summary>
        /// From the first screen, back and then start leads to WorldSelection, as the next test's
        /// first assertion shows.
        /// </summary>
        static void TitleToWorldSelection(Harness harness)
        {
            harness.Do("tap backButton", 60);
            harness.Do("tap startButton", 60);
        }

        [Fact]
        public void ForceLoginSearchesUsersAndLogsInToCity()
        {
            using (var harness = new Harness())
            {
                harness.Quiet();
                harness.Boot();

                // no user picked: the server refuses, and the button still logs in
                harness.Do("tap loginButton", 120);
                Assert.Contains("scene: ForceLogin", harness.Screen());
                Assert.DoesNotContain("loginButton: Logout", harness.Screen());

                // A non-numeric id makes the search throw a FormatException, which shows up in
                // Player.Exceptions while the scene stays ForceLogin.
                harness.Do("type userIdInput abc");
                harness.Do("tap searchButton");
                Assert.Contains(Player.Exceptions, e => e is FormatException);
                Assert.Contains("scene: ForceLogin", harness.Screen());

                // With the id cleared, the search goes by name: "Demo" matches 1001:DemoLord but
                // not 1002:Rival.
                harness.Do("type userIdInput ");
                harness.Do("type userNameInput Demo");
                harness.Do("tap searchButton");
                Assert.Contains("1001:DemoLord", harness.Screen());
                Assert.DoesNotContain("1002:Rival", harness.Screen());

                harness.Do("tap loginButton", 120);
                Assert.Contains("scene: City", harness.Screen());
                Assert.Equal("DemoLord", GameModel.Current.User.SimpleUser.UserName);
                // The login also loads the master data, so the card master is not empty on
                // arriving in City.
                Assert.NotEmpty(GameModel.Current.Master.Cards.Data);
            }
        }

        [Fact]
        public void TitleLoginStoresTheAccountAndGoesToWorldSelection()
        {
            using (var harness = new Harness().Boot())
            {
                TitleToWorldSelection(harness);

                Assert.Contains("scene: WorldSelection", harness.Screen());
                // The account is found by the login token held in GameModel. Its FirstOwnerId is
                // saved in PlayerPrefs, and IsActivated is set to 1.
                var account = harness.Server.State.Accounts[GameModel.Current.LoginInfo.LoginToken];
                Assert.Equal(account.FirstOwnerId, PlayerPrefs.GetString("FirstOwnerId"));
                Assert.Equal(1, PlayerPrefs.GetInt("IsActivated"));
            }
        }

        [Fact]
        public void WorldSelectionShowsTheWorldAndEntersIt()
        {
            using (var harness = new Harness())
            {
                harness.Quiet();
                // The demo player's token is stored before Boot, so the start signs in as that
                // account.
                harness.StoreLoginToken("demo-login-token");
                harness.Boot();
                TitleToWorldSelection(harness);

                var screen = harness.Screen();
                Assert.Contains("worldComment: The open world of the stand-in", screen);
                Assert.Contains("startButton: Enter the game", screen);

                // Picking the second world shows its maintenance comment and disables
                // registration.
                harness.Do("tap worldListItemPrefab(Clone)#2");
                screen = harness.Screen();
                Assert.Contains("worldComment: World Ro is in maintenance.", screen);
                Assert.Contains("registButton: Register (disabled)", screen);

                harness.Do("tap worldListItemPrefab(Clone)");
                harness.Do("tap startButton", 120);
                Assert.Contains("scene: City", harness.Screen());
                // Entering the world saves the login in PlayerPrefs: IsLogin becomes "true" and
                // LoginWorldId becomes 1.
                Assert.Equal("true", PlayerPrefs.GetString("IsLogin"));
                Assert.Equal(1, PlayerPrefs.GetInt("LoginWorldId"));
            }
        }

        // A world that has ended (is_history_mode) opens the player's profile page; the footer goes on, and the same
        // account's world that has not ended is played as before.
        [Fact]
        public void HistoryLoginOpensTheProfile()
        {
            using (var printed = new Printed())
            using (var harness = new Harness())
            {
                harness.Quiet();
                harness.StoreLoginToken("rival-login-token");
                harness.Boot();
                TitleToWorldSelection(harness);
                harness.Do("tap worldListItemPrefab(Clone)#5");
                // The output printed so far is taken first, so the next Take is checked only
                // against what the start button printed.
                printed.Take();
                harness.Do("tap startButton", 120);
                Assert.Contains("scene: Profile", harness.Screen());
                // The profile page is opened for world 5, with the user's TssID in its query.
                Assert.Contains("/world/5/profile/index.php?TSSID=" + GameModel.Current.User.TssID, printed.Take());
                harness.Do("tap City", 90);
                Assert.Contains("scene: City", harness.Screen());

                // Back on the title, the account's other world is picked; it opens as usual and
                // IsHistoryMode is false.
                harness.Do("tap Title", 90);
                harness.Do("tap wordItem(Clone)/radioButtonPrefab(Clone)");
                harness.Do("tap startButton", 120);
                Assert.Contains("worldInfoText: Fenno", harness.Screen());
                Assert.False(GameModel.Current.LoginInfo.IsHistoryMode);
            }
        }

        [Fact]
        public void WorldSwitchingListsTheRegisteredWorldsAndSwitches()
        {
            using (var harness = new Harness())
            {
                harness.Quiet();
                harness.StoreLoginToken("demo-login-token");
                harness.Boot();
                TitleToWorldSelection(harness);
                harness.Do("tap startButton", 120);

                // From City, Title leads to WorldSwitching, which lists Fenno and no world named
                // Ro.
                harness.Do("tap Title", 90);
                var screen = harness.Screen();
                Assert.Contains("scene: WorldSwitching", screen);
                Assert.Contains("radioButtonPrefab(Clone): Fenno", screen);
                Assert.DoesNotContain(": Ro", screen);

                harness.Do("tap startButton", 120);
                Assert.Contains("scene: City", harness.Screen());
            }
        }

        [Fact]
        public void RegistrationStoresTheUserAndLogsIn()
        {
            using (var harness = new Harness())
            {
                harness.Quiet();
                harness.Boot();
                TitleToWorldSelection(harness);
                harness.Do("tap registButton", 60);
                Assert.Contains("scene: UserRegistration", harness.Screen());

                // These taps walk through the conversation, the name entry and the accept.
                // Afterwards the server holds a player named Newbie with the client's login token,
                // and the flow ends at LoginBonus.
                harness.Do("tap goddessSpeech/conversationView/tapButton", 90);
                harness.Do("tap goddessSpeech/conversationView/tapButton");
                harness.Do("type nameInputField Newbie");
                harness.Do("tap nextButton");
                harness.Do("tap AcceptButton", 120);
                harness.Do("tap goddessSpeech/conversationView/tapButton", 90);
                harness.Do("tap goddessSpeech/conversationView/tapButton", 120);

                var player = harness.Server.State.Players.Single(p => p.Name == "Newbie");
                Assert.Equal(GameModel.Current.LoginInfo.LoginToken, player.LoginToken);
                Assert.Equal("Newbie", GameModel.Current.User.SimpleUser.UserName);
                Assert.Contains("scene: LoginBonus", harness.Screen());
            }
        }

        // The code's checks on the name and the starting place.
        [Fact]
        public void RegistrationChecksTheNameAndTheDirection()
        {
            using (var harness = new Harness())
            {
                // The capacity is lowered before Boot; with it at 1, the NE direction reports no
                // vacancy in this run.
                harness.Server.State.World(1).DirectionCapacity = 1;
                harness.Boot();
                TitleToWorldSelection(harness);
                harness.Do("tap registButton", 60);
                harness.Do("tap goddessSpeech/conversationView/tapButton", 90);
                harness.Do("tap goddessSpeech/conversationView/tapButton");

                // With the name still empty, the confirm button is disabled.
                Assert.Contains("nextButton: Confirm (disabled)", harness.Screen());

                // the field takes 12 characters at most, so the name never reaches the length check's message
                harness.Do("type nameInputField ThirteenChars");
                harness.Do("tap nextButton");
                // The field kept 12 of the 13 typed characters, so the confirm screen shows
                // "ThirteenChar".
                Assert.Contains("Name : ThirteenChar / ", harness.Screen());

                harness.Do("tap SelectPositionButton", 60);
                harness.Do("tap directionNEButton");
                Assert.Contains(TermDefinition.Instance.NoVacancyDirection, harness.Screen());
                // Moving right and choosing NW asks to confirm a north-west start, with that term
                // filled into ConfirmStartingLocation.
                harness.Do("tap rightButton");
                harness.Do("tap directionNWButton");
                Assert.Contains(string.Format(TermDefinition.Instance.ConfirmStartingLocation, TermDefinition.Instance.NorthWest), harness.Screen());

                // neither the full direction nor the declined one is sent: the player starts in a random one
                harness.Do("tap leftButton");
                harness.Do("tap backButton");
                harness.Do("tap AcceptButton", 120);
                Assert.Equal(0, harness.Server.State.Players.Single(p => p.Name == "ThirteenChar").DirectionId);
            }
        }

        [Fact]
        public void MobageSignInLeadsToTitleAndBindsTheAccount()
        {
            using (var harness = new Harness())
            {
                harness.Quiet();
                // The host setting is made before Boot. The onLoginRequired hook then opens the
                // sign-in check scene, whose start button leads to Title.
                harness.Host.Settings["mobage_mode"] = "true";
                harness.Boot();

                harness.Do("hook onLoginRequired x", 60);
                Assert.Contains("scene: CheckMobageLogin", harness.Screen());
                harness.Do("tap lightServiceStartButton", 60);
                Assert.Contains("scene: Title", harness.Screen());

                harness.StoreLoginToken("demo-login-token");    // the device holds the demo player's token

                harness.Do("tap startButton", 60);
                harness.Do("tap startButton", 120);
                GameModel.Current.SceneChanger.Change("ChargeCP");    // as the shop's Buy does when the CP are short
                Player.Frames(60);
                harness.Do("hook onLoginRequired x");
                // After the scene change, a login request shows a dialog whose right button is
                // Accept, and accepting leads to the confirm login scene.
                Assert.Contains("rightButton: " + TermDefinition.Instance.Accept, harness.Screen());
                harness.Do("tap rightButton", 60);
                Assert.Contains("scene: MobageConfirmLogin", harness.Screen());

                // The login-complete hook with 4242 stores that id on the account of the demo
                // token and shows the completion message.
                harness.Do("hook onLoginComplete 4242");
                Assert.Contains(TermDefinition.Instance.MobageLoginCompleteMessage, harness.Screen());
                Assert.Equal("4242", harness.Server.State.Accounts["demo-login-token"].MobageUserId);
                harness.Do("tap rightButton", 60);
                Assert.Contains("scene: Title", harness.Screen());
            }
        }

        [Fact]
        public void CampaignAndLoginBonusAreShownOnceBeforeCity()
        {
            // Unlike the tests that call Quiet, this boot shows Campaign after login, then
            // LoginBonus, then City.
            using (var harness = new Harness().Boot())
            {
                var demo = harness.Demo;
                // Money is read before login, so the bonus can be checked as a gain of at least
                // 500 over that value.
                var money = demo.Money;
                harness.Do("tap searchButton");
                harness.Do("tap loginButton", 120);
                Assert.Contains("scene: Campaign", harness.Screen());

                harness.Do("tap closeButton", 60);
                var screen = harness.Screen();
                Assert.Contains("scene: LoginBonus", screen);
                Assert.Contains("Message: Day 1: Gold x500", screen);
                Assert.True(demo.Money >= money + 500);

                harness.Do("tap NextButton", 90);
                Assert.Contains("scene: City", harness.Screen());
                // Changing to City a second time stays in City, so the campaign and the bonus are
                // not shown again.
                GameModel.Current.SceneChanger.Change("City");
                Player.Frames(60);
                Assert.Contains("scene: City", harness.Screen());
            }
        }
    }
}
