/*
 * Drives the shop after login through the Harness. It covers buying an item with CP, the charge
 * screens of each store option, a platform purchase, the lot page, activation, and the confirm
 * popups called directly on GameModel. The demo player starts with 500 CP. The charge paths shown
 * are answered unpaid, so the tests check that CP stay at 500 both on the server and in the
 * client's user point. Button paths use "/" for a child and "#2" for the second object with that
 * name.
 */
using System;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;
using Xunit;

namespace FennoRo.Tests
{
    // The jobs of the shop and the CP charge, each run from the program's start in the host (DemoLord, 500 CP).
    public class ShopJobsTests
    {
        /// <summary>
        /// The first purchase button costs 100 CP and the second costs 600 CP, as the confirm
        /// dialogs below show.
        /// </summary>
        const string Gold7Days = "shopItemPrefab(Clone)/purchaseButton(Clone)";
        const string Gold30Days = "shopItemPrefab(Clone)/purchaseButton(Clone)#2";
        const string FirstProduct = "cpItemPrefab(Clone)/purchaseButtonPrefab(Clone)";

        [Fact]
        public void ShopBuysAnItemWithCpAndOffersTheChargeWhenShort()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap Shop", 90);
                var screen = harness.Screen();
                Assert.Contains("itemName: Gold Bonus", screen);
                Assert.Contains("priceLower: 600CP", screen);

                harness.Do("tap " + Gold7Days);
                // The confirm dialog compares the 500 CP held with the 100 CP price.
                Assert.Contains("You have 500 CP / needs 100 CP", harness.Screen());
                harness.Do("tap rightButton", 60);
                Assert.Contains("dialogText: Gold Bonus purchased.", harness.Screen());
                // Accepting leaves 400 CP and stores a single charge status whose charge_group_id
                // is 3.
                Assert.Equal(400, harness.Demo.Cp);
                Assert.Equal(3, (int)harness.Demo.ChargeStatus.Single()["charge_group_id"]);

                harness.Do("tap rightButton", 90);
                screen = harness.Screen();
                Assert.Contains("cpText: Current CP: 400", screen);
                // After the purchase the shop shows 400 CP, and the bought item's button is
                // labelled ExtendDays.
                Assert.Contains("purchaseButton(Clone): " + TermDefinition.Instance.ExtendDays, screen);

                harness.Do("tap " + Gold30Days);
                // 600 CP are needed against 400 held, so accepting leads to ChargeCP instead of
                // buying, and CP stay at 400.
                Assert.Contains("You have 400 CP / needs 600 CP", harness.Screen());
                harness.Do("tap rightButton", 90);
                Assert.Contains("scene: ChargeCP", harness.Screen());
                Assert.Equal(400, harness.Demo.Cp);
            }
        }

        [Fact]
        public void ChargeCpListsTheProductsAndAPurchaseComesBackUnpaid()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap Shop", 90);
                harness.Do("tap purchaseCPButton", 90);
                var screen = harness.Screen();
                Assert.Contains("scene: ChargeCP_Google", screen);
                Assert.Contains("chargePoint: 100CP", screen);
                Assert.Contains("chargePoint: 1200CP", screen);

                harness.Do("tap " + FirstProduct);
                harness.Do("tap rightButton", 60);
                // the store answers with the purchase data; no store confirms it, so nothing is charged
                harness.Do("hook AndroidPurchaseSignData {\"data\":[\"{\\\"productId\\\":\\\"fennoro.cp100\\\"}\"],\"signatures\":[\"c2ln\"]}", 60);
                screen = harness.Screen();
                Assert.DoesNotContain(TermDefinition.Instance.ChargeCPComplete, screen);
                Assert.Contains("possessionCP: Current CP: 500", screen);

                // The receipt confirmation is refused as not paid, and both the server record and
                // the client model keep 500 CP.
                harness.Do("hook ConfirmReceipt receipt", 60);
                Assert.Contains("not paid", harness.Screen());
                Assert.Equal(500, harness.Demo.Cp);
                Assert.Equal(500, GameModel.Current.User.UserPoint.Cp);
            }
        }

        [Fact]
        public void MyCardGivesTheBillingInfoAndAnswersBothWaysUnpaid()
        {
            using (var harness = new Harness())
            {
                // The host setting is made before LogIn, so the charge screen offers the
                // mycardPurchaseButton route.
                harness.Host.Settings["is_mycard"] = "true";
                harness.LogIn();
                harness.Do("tap Shop", 90);
                harness.Do("tap purchaseCPButton");
                harness.Do("tap mycardPurchaseButton", 90);
                Assert.Contains("scene: ChargeCP_MyCard", harness.Screen());

                harness.Do("tap billingButton");
                // On the billing route, picking the second item in each of the two lists ends in
                // the not-paid message.
                harness.Do("tap mycardSelectCPController/view/scrollList/mover/cpItemPrefab(Clone)#2/selectButton", 60);
                Assert.Contains("view/message: " + TermDefinition.Instance.MyCard_Billing_CPItemListMessage, harness.Screen());
                harness.Do("tap mycardSelectPurchaseController/view/scrollList/mover/cpItemPrefab(Clone)#2/selectButton", 60);
                Assert.Contains("MyCard billing is not available: not paid.", harness.Screen());
                harness.Do("tap rightButton");

                harness.Do("tap eWalletButton");
                Assert.Contains("view/message: " + TermDefinition.Instance.MyCard_EWallet_CPItemListMessage, harness.Screen());
                // On the e-wallet route, selecting an item opens no dialog; the answer comes later
                // through a hook.
                harness.Do("tap mycardSelectPurchaseController/view/scrollList/mover/cpItemPrefab(Clone)/selectButton", 60);
                Assert.DoesNotContain("dialog ", harness.Screen());

                // one purchase dialog listens to the payment page's answer: one result dialog
                harness.Do("hook MyCardResult 0|Not paid|500|0");
                Assert.Contains("dialogText: Not paid", harness.Screen());
                harness.Do("tap rightButton");
                // After closing, no dialog is left, so the one answer opened only one result
                // dialog.
                Assert.DoesNotContain("dialog ", harness.Screen());
                Assert.Equal(500, harness.Demo.Cp);
                Assert.Equal(500, GameModel.Current.User.UserPoint.Cp);
            }
        }

        [Fact]
        public void MobagePurchaseIsAnsweredUnpaid()
        {
            using (var harness = new Harness())
            {
                harness.Host.Settings["mobage_mode"] = "true";
                harness.Quiet().Boot();
                // The sign-in hook is answered before login and again on the charge screen, before
                // any product is tapped.
                harness.Do("hook onLoginComplete 4242", 60);
                harness.Do("tap searchButton");
                harness.Do("tap loginButton", 120);
                harness.Do("tap Shop", 90);
                harness.Do("tap purchaseCPButton", 90);
                harness.Do("hook onLoginComplete 4242", 60);

                harness.Do("tap " + FirstProduct);
                harness.Do("tap rightButton", 60);
                // The purchase leaves exactly one transaction on the server, for user 1001 and the
                // first product, while the CP stay unchanged.
                var transaction = harness.Server.State.Transactions.Single();
                Assert.Equal(1001, transaction.UserId);
                Assert.Equal("fennoro.cp100", transaction.ProductId);
                Assert.Equal(500, harness.Demo.Cp);
                Assert.Contains("possessionCP: Current CP: 500", harness.Screen());
            }
        }

        [Fact]
        public void LotOpensTheGachaPageAndTakesItsUpdates()
        {
            using (var printed = new Printed())
            using (var harness = new Harness().LogIn())
            {
                // Earlier output is taken first, so the later Take holds only what tapping Lot
                // printed: the gacha address with the session id.
                printed.Take();
                harness.Do("tap Lot", 60);
                var session = harness.Demo.SessionId;
                Assert.Contains("OpenURL: " + harness.Server.WorldBaseUrl(1) + "/gacha/index.php?TSSID=" + session, printed.Take());

                // The hook's encoded point data sets the CP text on screen to 200.
                harness.Do("hook UpdateUserPoint %7B%22sp%22%3A100%2C%22cp%22%3A200%2C%22kp%22%3A0%7D");
                Assert.Contains("cpText: 200", harness.Screen());
                harness.Do("hook CardListUpdate x");
                // After the card list update hook, LoadIfInvalid on the card list returns a Task.
                Assert.IsAssignableFrom<Solleren.IteratorTasks.Task>(GameModel.Current.Card.Cards.LoadIfInvalid());
            }
        }

        [Fact]
        public void ActivationShowsThePlatformMenuAndTakesItsAnswer()
        {
            using (var harness = new Harness().LogIn())
            {
                harness.Do("tap Shop", 90);
                harness.Do("tap ActivateButton", 60);
                var screen = harness.Screen();
                Assert.Contains("scene: Activation", screen);
                // The platform panel stays hidden until the activate button is tapped.
                Assert.DoesNotContain("platformSelectPanel", screen);

                harness.Do("tap activateButton");
                screen = harness.Screen();
                Assert.Contains("platformSelectPanel/headerMessage: " + TermDefinition.Instance.SettingAccountMessage, screen);
                Assert.Contains("platformSelectPanel/subMessage: " + TermDefinition.Instance.SettingAccountSubMessage, screen);
                Assert.Contains("platformSelectPanel/backButton: " + TermDefinition.Instance.BackToGameMessage, screen);

                // A true answer shows the success dialog, disables the activate button and marks
                // the login info as activated.
                harness.Do("hook ReceivedActivation true");
                screen = harness.Screen();
                Assert.Contains("dialogText: " + TermDefinition.Instance.ActivationSuccess, screen);
                Assert.Contains("activateButton: " + TermDefinition.Instance.DoActivation + " (disabled)", screen);
                Assert.True(GameModel.Current.LoginInfo.IsActivated);
            }
        }

        // The confirm rules: the price against the CP, the end date against the world's end; and the not-enough popup.
        [Fact]
        public void PurchaseConfirmChecksThePriceAndTheEndDate()
        {
            using (var harness = new Harness().LogIn())
            {
                var game = GameModel.Current;
                var terms = TermDefinition.Instance;
                var bought = 0;
                // Builds the same charge item each time, varying only the price and the number of
                // days.
                Func<int, int, ChargeItemMaster> item = (price, days) => new ChargeItemMaster(3, "Gold Bonus", price, true, days, "", 3);
                // Waits 5 frames, takes the screen, closes the dialog and waits again. Each check
                // therefore starts with no dialog open, and the buy callback of a closed dialog
                // never runs.
                Func<string> dialog = () => { Player.Frames(5); var s = harness.Screen(); game.CloseDialog(); Player.Frames(5); return s; };

                // 600 CP against the 500 held gives the not-enough message instead of a confirm.
                game.ShopConfirmPurchasePopup(item(600, 7), "", () => bought++);
                Assert.Contains(terms.NotEnoughCPWannaBuyCP, dialog());

                // 100 CP fits, so the confirm warns that CP are not refunded, and its right button
                // runs the callback once.
                game.ShopConfirmPurchasePopup(item(100, 7), "", () => bought++);
                Player.Frames(5);
                var screen = harness.Screen();
                Assert.Contains(terms.CannotRefundCP, screen);
                harness.Do("tap rightButton");
                Assert.Equal(1, bought);

                // 100 days reach past the world's end, so the confirm adds the
                // CPBackAferWorldEndMessage text.
                game.ShopConfirmPurchasePopup(item(100, 100), "", () => bought++);
                Assert.Contains(terms.CPBackAferWorldEndMessage, dialog());

                // An end date one day after the world's end refuses the purchase, with a
                // single-button dialog naming the item.
                var pastTheEnd = game.WorldEndDate.AddDays(1).ToString();
                game.ShopConfirmPurchasePopup(item(100, 7), pastTheEnd, () => bought++);
                screen = dialog();
                Assert.Contains(string.Format(terms.CannotBuyMoreThanThis, "Gold Bonus"), screen);
                Assert.DoesNotContain("leftButton", screen);

                var called = false;
                game.ShopNotEnoughCPPopup(600, () => called = true);
                Player.Frames(5);
                harness.Do("tap rightButton");
                Assert.True(called);

                // With IsSoldCp false, the not-enough popup offers only Back and no Buy. Bought is
                // still 1, so none of the closed dialogs made a purchase.
                game.User.IsSoldCp = false;
                game.ShopNotEnoughCPPopup(600);
                screen = dialog();
                Assert.Contains("rightButton: " + terms.Back, screen);
                Assert.DoesNotContain(terms.Buy, screen);
                Assert.Equal(1, bought);
            }
        }
    }
}
