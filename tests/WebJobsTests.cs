/*
 * Runs xUnit tests that drive the game through a Harness. A test first boots it or logs it in,
 * then sends it text commands such as tap, touch, type and hook, and reads the screen back as
 * text. Hook commands carry the messages a web page sends the game. Where a Printed capture is
 * open, tests take its text to check the URL handed to OpenURL. Tests also set and read
 * GameModel.Current directly to prepare state or check results, and every test holds its harness
 * in a using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FennoRo.Models;
using UnityEngine;
using Xunit;

namespace FennoRo.Tests
{
    // The web pages, the web hook and the debug tools, each run from the program's start in the host.
    public class WebJobsTests
    {
        /// <summary>
        /// Checks that each footer and hook page opens with the session, and that special pages use
        /// the server's base URL instead of the world's HTML base.
        /// </summary>
        [Fact]
        public void WebPagesOpenWithTheSession()
        {
            // The Printed capture is opened before the harness, so output from the login is
            // captured too.
            using (var printed = new Printed())
            using (var harness = new Harness().LogIn(closeGuide: false))
            {
                var session = GameModel.Current.User.TssID;
                var html = GameModel.Current.HtmlBaseURL;
                // Holds pairs of a scene name and its page path, read by the loop two at a time.
                // With i = 0, the test taps Mail, expects "scene: Mail", and expects an OpenURL of
                // the HTML base plus "/mail/inbox.php?TSSID=" and the session.
                var pages = new[] { "Mail", "/mail/inbox.php", "Help", "/help/", "InGameNews", "/tips/index.php", "Alliance", "/alliance/index.php",
                    "Profile", "/profile/index.php", "Report", "/report/list.php", "Ranking", "/ranking/index.php", "Quest", "/quest/index.php" };
                for (var i = 0; i < pages.Length; i += 2)
                {
                    // Taking the printed text before the tap leaves the Take below with only what
                    // this tap printed.
                    printed.Take();
                    harness.Do("tap " + pages[i], 60);
                    Assert.Contains("scene: " + pages[i], harness.Screen());
                    Assert.Contains("OpenURL: " + html + pages[i + 1] + "?TSSID=" + session, printed.Take());
                }

                // With ShowPresent set, tapping Mail opens the present page with
                // "&from_unity=true" instead of the inbox.
                GameModel.Current.HtmlData.ShowPresent = true;    // as the duel's rank panel does
                harness.Do("tap Mail", 60);
                Assert.Contains("OpenURL: " + html + "/present/index.php?TSSID=" + session + "&from_unity=true", printed.Take());

                // A ChangeScene hook opens the Social page just as a footer tap would, with the
                // same TSSID query.
                harness.Do("hook ChangeScene Social", 60);
                Assert.Contains("scene: Social", harness.Screen());
                Assert.Contains("OpenURL: " + html + "/social/index.php?TSSID=" + session, printed.Take());

                // the world present box is the server's page for the Mobage user, outside the world
                GameModel.Current.Mobage.MobageUserID = "4242";    // as the Mobage sign-in does
                // Expects a URL built from the server's base URL, the Mobage user ID 4242 and the
                // hash that CreateUserHash gives for "4242".
                harness.Do("hook ChangeScene WorldPresentBox", 60);
                Assert.Contains("OpenURL: " + harness.Server.BaseUrl + "/present/world_index.php?mobage_user_id=4242&user_id_hash="
                    + GameModel.Current.Mobage.CreateUserHash("4242"), printed.Take());
                // Opening the world present box must leave the world's HTML base URL as it was.
                Assert.Equal(html, GameModel.Current.HtmlBaseURL);

                GameModel.Current.LoginInfo.LoginToken = "demo-login-token";
                harness.Do("hook ChangeScene StopAccountExplanation", 60);
                // The login token set above goes into the t parameter, and the form is opened with
                // s=1.
                Assert.Contains("OpenURL: " + harness.Server.BaseUrl + "/form/explanation_form.php?t=demo-login-token&s=1", printed.Take());
                // Closing the web view with true ends on the Title scene.
                harness.Do("hook WebViewClose true", 60);    // the page's back-to-game button
                Assert.Contains("scene: Title", harness.Screen());
            }
        }

        // The map tile detail's owner button (the rival's territory at (22, -22)) opens that owner's profile; the footer works after it.
        [Fact]
        public void MapOwnerButtonOpensTheOwnersProfile()
        {
            using (var printed = new Printed())
            using (var harness = new Harness().LogIn())
            {
                // The map is opened, a tile is touched and its detail is shown before the printed
                // text is taken, so only the owner button's output is checked.
                harness.Do("tap Map", 90);
                harness.Do("touch MapController/button 320 24");
                harness.Do("tap detailButton");
                printed.Take();
                harness.Do("tap ownerButton", 60);
                Assert.Contains("scene: ProfileForMap", harness.Screen());
                // Expects id=1002, the owner of the touched tile, after the session in the profile
                // URL.
                Assert.Contains("/profile/index.php?TSSID=" + GameModel.Current.User.TssID + "&id=1002", printed.Take());
                harness.Do("tap City", 90);
                Assert.Contains("scene: City", harness.Screen());
            }
        }

        // The world present box before a world login (as the Mobage sign-in page sends it): a page outside the world, no footer.
        [Fact]
        public void WorldPresentBoxOpensBeforeAWorldLogin()
        {
            using (var printed = new Printed())
            using (var harness = new Harness().Boot())
            {
                // Booting without a login still lets the hook open the page, with whatever Mobage
                // user ID is set at that point.
                harness.Do("hook ChangeScene WorldPresentBox", 60);
                Assert.Contains("scene: WorldPresentBox", harness.Screen());
                var log = printed.Take();
                Assert.Contains("OpenURL: " + harness.Server.BaseUrl + "/present/world_index.php?mobage_user_id=", log);
                // No exception may appear in the printed text.
                Assert.DoesNotContain("Exception", log);
            }
        }

        // The device web view's own messages: a load error shows the error and the page's reload object, whose
        // button opens the page again.
        [Fact]
        public void WebViewLoadErrorTakesThePageReloadPath()
        {
            using (var printed = new Printed())
            using (var harness = new Harness().LogIn(closeGuide: false))
            {
                var received = new List<string>();
                harness.Do("tap Report", 60);
                // The handler is added after the Report tap, so the list holds only the hook
                // messages sent below.
                GameModel.Current.HookController.MessageReceived += (name, value) => received.Add(name + ":" + value);
                harness.Do("hook WebViewLoadFinished done");
                // Exactly one message arrives, as name and value joined by a colon.
                Assert.Equal(new[] { "WebViewLoadFinished:done" }, received);

                harness.Do("hook WebViewLoadError net::ERR_CONNECTION_REFUSED");
                var screen = harness.Screen();
                Assert.Contains("dialogText: " + TermDefinition.Instance.NetworkError, screen);
                Assert.Contains("reloadButton(Clone): " + TermDefinition.Instance.ReloadText, screen);
                Assert.Contains("WebViewLoadError:net::ERR_CONNECTION_REFUSED", received);
                // A load error shows the network error dialog and the reload button, and leaves no
                // web page marked open.
                Assert.False(GameModel.Current.WebViewController.IsOpenWebPage);

                // The dialog's right button is tapped before the reload button is.
                harness.Do("tap rightButton");
                printed.Take();
                harness.Do("tap reloadButton(Clone)", 60);
                Assert.Contains("scene: Report", harness.Screen());
                Assert.Contains("/report/list.php?TSSID=" + GameModel.Current.User.TssID, printed.Take());
                // Reloading marks the page open again.
                Assert.True(GameModel.Current.WebViewController.IsOpenWebPage);
            }
        }

        /// <summary>
        /// Sends each kind of web hook in turn: point update, resource update, synchronize, the two
        /// scene changes, and an error that moves to a target scene.
        /// </summary>
        [Fact]
        public void WebHookChangesSceneUpdatesPointsAndResourcesSynchronizesAndReportsErrors()
        {
            using (var harness = new Harness().LogIn(closeGuide: false))
            {
                var demo = harness.Demo;
                // Only cp and kp are checked on screen; sp is sent but not asserted.
                harness.Do("hook UpdateUserPoint {\"sp\":100,\"cp\":800,\"kp\":7}");
                var screen = harness.Screen();
                Assert.Contains("cpText: 800", screen);
                Assert.Contains("kpText: 7", screen);

                // Starts from the server's own resource status for the demo user, so only the fame
                // values differ. The screen then shows current/total, here 150/400.
                var status = harness.Server.JResourceStatus(demo);
                status["fame"]["current"] = 150;
                status["fame"]["total"] = 400;
                harness.Do("hook UpdateResourceStatus " + status.ToString(Newtonsoft.Json.Formatting.None));
                Assert.Contains("fameText: 150/400", harness.Screen());

                // The value is changed on the demo user before the hook, so the 900 shown
                // afterwards must come from the synchronize.
                demo.Cp = 900;
                harness.Do("hook Synchronize true", 60);
                Assert.Contains("cpText: 900", harness.Screen());

                harness.Do("hook ChangeScene Ranking", 60);
                Assert.Contains("scene: Ranking", harness.Screen());
                harness.Do("hook ChangeSceneBySchema Alliance", 60);
                Assert.Contains("scene: Alliance", harness.Screen());

                // A TRANSITION error shows its message in a dialog and closes the web page. Its
                // targetScene, City, is only reached after the dialog's right button is tapped.
                harness.Do("hook HandleRpcoderError {\"rpcoderError\":{\"errorType\":\"TRANSITION\",\"message\":\"The alliance was dissolved.\",\"targetScene\":\"City\"}}");
                Assert.Contains("dialogText: The alliance was dissolved.", harness.Screen());
                Assert.False(GameModel.Current.WebViewController.IsOpenWebPage);
                harness.Do("tap rightButton", 60);
                Assert.Contains("scene: City", harness.Screen());
            }
        }

        // A schema link needs a login; the map hooks set the map's place and open the Map scene (a tile's detail, a village).
        [Fact]
        public void WebHookSchemaNeedsLoginAndMapHooksSetThePlace()
        {
            using (var printed = new Printed())
            using (var harness = new Harness().Boot())
            {
                // Before a login, a schema link lands on ForceLogin, and the taps below log in to
                // reach City.
                harness.Do("hook ChangeSceneBySchema HtmlView", 60);
                Assert.Contains("scene: ForceLogin", harness.Screen());
                harness.Do("tap searchButton");
                harness.Do("tap loginButton", 120);
                harness.Do("tap closeButton", 60);
                harness.Do("tap NextButton", 90);
                Assert.Contains("scene: City", harness.Screen());

                var map = GameModel.Current.Map;
                // Village 99 is not the player's, so no tile detail is set and the Map scene is
                // not opened.
                harness.Do("hook OpenMap 99", 60);    // no village of the player
                Assert.False(map.isTileDetail);
                Assert.DoesNotContain("scene Map", printed.Take());

                harness.Do("hook ShowTileDetail {\"x\":3,\"y\":4}", 90);
                Assert.Equal(new Point(3, 4), map.CurrentTilePoint);
                // isTileDetail is false again because the Map scene used it to show the tile at
                // (3, 4).
                Assert.False(map.isTileDetail);    // the Map scene has shown the tile's detail
                Assert.Contains("MapTileDetailPanel/background/title: Empty tile name:Empty land", harness.Screen());

                // Opening village 1 selects it and moves the map to its tile, (20, -20).
                harness.Do("hook OpenMap 1");
                Assert.Equal(1, GameModel.Current.City.CurrentVillageId);
                Assert.Equal(new Point(20, -20), map.CurrentTilePoint);
            }
        }

        // The harmless mistake: a page names a scene that doesn't exist; the game logs it and stays where it is.
        [Fact]
        public void WebHookToASceneThatDoesNotExistStaysInTheScene()
        {
            using (var printed = new Printed())
            using (var harness = new Harness().Boot())
            {
                // An unknown scene name is only logged; the screen stays on ForceLogin and no
                // exception is recorded.
                harness.Do("hook ChangeScene Nowhere", 60);
                Assert.Contains("scene Nowhere is not in the build", printed.Take());
                Assert.Contains("scene: ForceLogin", harness.Screen());
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Uses the URL panel in HtmlView to type a URL, save it under a name, open it, and refill
        /// the inputs from the saved bookmark.
        /// </summary>
        [Fact]
        public void UrlPanelOpensATypedUrlAndKeepsOneBookmark()
        {
            using (var printed = new Printed())
            using (var harness = new Harness().Boot())
            {
                var url = harness.Server.BaseUrl + "/world/1/help/index.php";
                harness.Do("hook ChangeScene HtmlView", 60);
                // The URL panel stays hidden until callUrlPanelBtn is tapped.
                Assert.DoesNotContain("urlInput", harness.Screen());
                harness.Do("tap callUrlPanelBtn");
                harness.Do("type urlInput " + url);
                harness.Do("type nameInput help");
                harness.Do("tap recordBookmarkBtn");
                // The recorded bookmark appears as a button labeled with the name typed in.
                Assert.Contains("bookmarkBtn: help", harness.Screen());
                printed.Take();
                // Opening the typed URL also hides the panel.
                harness.Do("tap openHtmlBtn");
                Assert.Contains("OpenURL: " + url, printed.Take());
                Assert.DoesNotContain("urlInput", harness.Screen());

                harness.Do("hook ChangeScene HtmlView", 60);
                harness.Do("tap callUrlPanelBtn");
                // Tapping the bookmark refills both inputs, and PlayerPrefs holds the URL under
                // keyCheckDesignUrl.
                harness.Do("tap bookmarkBtn");
                var screen = harness.Screen();
                Assert.Contains("urlInput: " + url, screen);
                Assert.Contains("nameInput: help", screen);
                Assert.Equal(url, PlayerPrefs.GetString(UrlPanelController.keyCheckDesignUrl));
            }
        }

        /// <summary>
        /// Covers the log console seen at boot, and the FPS and memory display that
        /// MapDebugDisplay's button turns on and off.
        /// </summary>
        [Fact]
        public void DebugDisplaysShowTheLogFramesPerSecondAndMemory()
        {
            using (var harness = new Harness().Boot())
            {
                Assert.Contains("DebugConsole/ConsoleObject/mover/ListItemPrehub(Clone): ", harness.Screen());
                harness.Do("tap searchButton");
                // The console lists the ForceLogin user response once searchButton has been
                // tapped.
                Assert.Contains(" : GetForceLoginUser responded", harness.Screen());

                harness.Do("hook ChangeScene HtmlView", 60);
                Assert.DoesNotContain("FPS", harness.Screen());
                harness.Do("tap MapDebugDisplay/button", 40);
                // The load error is raised while the display is on, so its dialog text also shows
                // on the debug display as ErrorDialog.
                harness.Do("hook WebViewLoadError x");
                var screen = harness.Screen();
                Assert.Contains("gui     30.00 FPS", screen);
                Assert.Contains("gui     ANDROID : ", screen);
                Assert.Contains("ErrorDialog:" + TermDefinition.Instance.NetworkError, screen);

                // Closing the dialog and tapping the button again clears both the FPS line and the
                // ErrorDialog line.
                harness.Do("tap rightButton");
                harness.Do("tap MapDebugDisplay/button");
                screen = harness.Screen();
                Assert.DoesNotContain("FPS", screen);
                Assert.DoesNotContain("ErrorDialog:", screen);
            }
        }

        [Fact]
        public void ClearUserLogClearsTheLoginToken()
        {
            using (var harness = new Harness())
            {
                // The token is stored before Boot, so the game starts with it.
                harness.StoreLoginToken("demo-login-token");
                harness.Boot();
                harness.Do("hook ChangeScene ClearUserLog", 60);
                Assert.Contains("message: " + TermDefinition.Instance.ClearUserLogCaution, harness.Screen());

                harness.Do("tap clearLogButton");
                var screen = harness.Screen();
                Assert.Contains("message: " + TermDefinition.Instance.ClearUserLogFinished, screen);
                Assert.DoesNotContain("clearLogButton", screen);
                // Clearing the log empties the token file at temporaryCachePath plus
                // "LoginToken.dat" and the in-memory token.
                Assert.Equal("", File.ReadAllText(Application.temporaryCachePath + "LoginToken.dat"));
                Assert.Equal("", GameModel.Current.LoginInfo.LoginToken);

                // The back button returns to Title.
                harness.Do("tap backButton", 60);
                Assert.Contains("scene: Title", harness.Screen());
            }
        }
    }
}
