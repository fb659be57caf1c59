// Stand-in for the game server (not the real server): the shop and the CP charge. Buying an item
// with CP is the game's own economy: the CP are spent and the item's period is granted. Charging CP
// for money needs a store or billing service (App Store, Google Play, MyCard, Mobage), which is not
// rebuilt: every such call answers unpaid and the CP stay as they were.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public partial class GameServer
    {
        void RegisterShop()
        {
            Route("/charge/buy_item.php", BuyItem);
            Route("/charge/charge_cp.php", NoReceipt);
            Route("/charge/save_receipt.php", NoReceipt);
            Route("/charge/charge_cp_for_googleplay.php", ChargeCpForGooglePlay);
            Route("/mycard/mycard_getinfo_billing.php", MyCardBillingInfo);
            Route("/mycard/mycard_cpcharge_billing.php", MyCardBilling);
            Route("/mycard/mycard_cpcharge_wallet.php", MyCardWallet);
            Route("/mycard/mycard_cpcharge_ingame.php", MyCardInGame);
            Route("/mobage_native/create_transaction.php", CreateTransactionMobage);
            Route("/mobage_native/charge_cp_mobage.php", ChargeCpMobage);
        }

        /// <summary>A charge item that is on sale.</summary>
        JObject ChargeItem(int chargeItemId)
        {
            var item = Master.Data["charge_item_mst"].Cast<JObject>().FirstOrDefault(i => (int)i["charge_item_id"] == chargeItemId);
            if (item == null || !(bool)item["is_sold"]) throw new ServerError(RETENTION, "That item is not on sale.");
            return item;
        }

        /// <summary>Refuses unless the player holds that many SP and CP.</summary>
        static void Afford(Player player, int sp, int cp)
        {
            if (player.Sp < sp) throw new ServerError(RETENTION, "Not enough SP (" + sp + " needed, " + player.Sp + " held).");
            if (player.Cp < cp) throw new ServerError(RETENTION, "Not enough CP (" + cp + " needed, " + player.Cp + " held).");
        }

        static void Pay(Player player, int sp, int cp)
        {
            Afford(player, sp, cp);
            player.Sp -= sp;
            player.Cp -= cp;
        }

        /// <summary>Spends the item's price in CP; an item with a period starts it, or extends the period still running.</summary>
        JObject BuyItem(JObject args)
        {
            var player = State.Session(args);
            var item = ChargeItem((int)args["charge_item_id"]);
            Pay(player, 0, (int)item["price"]);
            var message = (string)item["charge_item_name"] + " purchased.";
            var days = (int?)item["valid_days"];
            if (days != null)
            {
                var group = (int)item["group_id"];
                var status = player.ChargeStatus.FirstOrDefault(s => (int)s["charge_group_id"] == group);
                var from = status != null ? ParseDate((string)status["valid_date"]) : Clock();
                if (from < Clock()) from = Clock();
                if (status == null)
                {
                    status = new JObject { ["charge_group_id"] = group };
                    player.ChargeStatus.Add(status);
                }
                status["valid_date"] = Date(from.AddDays(days.Value));
                message += " Valid until " + status["valid_date"] + ".";
            }
            return new JObject { ["message"] = message, ["login_user_info"] = JLoginUserInfo(player) };
        }

        /// <summary>An App Store receipt: no store here to confirm it, so it is never paid.</summary>
        JObject NoReceipt(JObject args)
        {
            State.Session(args);
            throw new ServerError(RETENTION, "The purchase could not be confirmed: not paid.");
        }

        /// <summary>Google Play purchases: no store here to confirm the signatures, so none is charged.</summary>
        JObject ChargeCpForGooglePlay(JObject args)
        {
            var player = State.Session(args);
            return new JObject { ["user_point"] = JUserPoint(player), ["signed_data"] = new JArray(), ["is_charge"] = false };
        }

        JObject MyCardProduct(string productId)
        {
            var product = Master.Data["mycard_product_mst"].FirstOrDefault(p => (string)p["product_id"] == productId);
            if (product == null) throw new ServerError(RETENTION, "No MyCard product " + productId + ".");
            return (JObject)product;
        }

        /// <summary>The MyCard billing service's answer for a product (the service id, name and price), from the MyCard products.</summary>
        JObject MyCardBillingInfo(JObject args)
        {
            State.Session(args);
            if ((string)args["api_name"] != "ProductQueryForPrice") throw new ServerError(RETENTION, "Unknown MyCard query " + args["api_name"] + ".");
            var product = MyCardProduct((string)args["api_param"]);
            var table = new JObject
            {
                ["Table"] = new JArray(new JObject
                {
                    ["StoreProductServiceId"] = product["service_id"],
                    ["GameProductName"] = product["product_id"],
                    ["Price"] = product["price"],
                }),
            };
            return new JObject { ["result"] = table.ToString(Newtonsoft.Json.Formatting.None) };
        }

        /// <summary>MyCard billing gives no auth code here: the billing service is not there, so nothing is paid.</summary>
        JObject MyCardBilling(JObject args)
        {
            State.Session(args);
            MyCardProduct((string)args["item_id"]);
            throw new ServerError(RETENTION, "MyCard billing is not available: not paid.");
        }

        /// <summary>The MyCard wallet: no wallet sign-in (status 0), so nothing is paid.</summary>
        JObject MyCardWallet(JObject args)
        {
            State.Session(args);
            MyCardProduct((string)args["item_id"]);
            return new JObject { ["status"] = 0, ["auth_code"] = null, ["mycard_login_url"] = null };
        }

        /// <summary>A MyCard point card: no MyCard service here to redeem it, so it is never paid.</summary>
        JObject MyCardInGame(JObject args)
        {
            State.Session(args);
            throw new ServerError(RETENTION, "The MyCard card could not be redeemed: not paid.");
        }

        /// <summary>A Mobage payment starts with a transaction; the Mobage payment service is not there to complete it.</summary>
        JObject CreateTransactionMobage(JObject args)
        {
            var player = State.Session(args);
            var productId = (string)args["item_id"];
            if (!Master.Data["cp_product_mst"].Any(p => (string)p["product_id"] == productId)) throw new ServerError(RETENTION, "No product " + productId + ".");
            var transaction = new Transaction { Id = "mobage-" + Guid.NewGuid().ToString("N"), UserId = player.UserId, ProductId = productId };
            State.Transactions.Add(transaction);
            return new JObject { ["transaction_id"] = transaction.Id };
        }

        JObject ChargeCpMobage(JObject args)
        {
            State.Session(args);
            var id = (string)args["transaction_id"];
            if (!State.Transactions.Any(t => t.Id == id)) throw new ServerError(RETENTION, "No transaction " + id + ".");
            throw new ServerError(RETENTION, "The Mobage payment is not completed: not paid.");
        }
    }
}
