// Stand-in for the game server (not the real server): the take-over of cards to a new world. A world
// open for take-over lists the account's earlier worlds (its players there, their cards, CP and items);
// the registration there carries all cards of the chosen main world, the chosen cards of each other
// world (up to the world's limit), the CP and the items. The transfer offer's first bonus is given once.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public partial class GameServer
    {
        /// <summary>The CP of the transfer offer's first bonus.</summary>
        public const int TransferOfferRewardCp = 100;

        void RegisterTakeOver()
        {
            Route("/startup/taking_over_world.php", TakingOverWorld);
            Route("/startup/sub_world_card_character.php", SubWorldCardCharacter);
            Route("/startup/take_over_regist.php", TakeOverRegist);
            Route("/charge/transfer_offer_reward.php", TransferOfferReward);
        }

        /// <summary>The take-over world of the call and the account's players of the other worlds (its sources).</summary>
        List<Player> TakeOverSources(JObject args, out World world)
        {
            world = ArgWorld(args, "world_id");
            if (!world.TakingOver) throw new ServerError(RETENTION, "world " + world.Name + " takes over no cards");
            var token = (string)args["login_token"];
            var id = world.Id;
            return State.Players.Where(p => !string.IsNullOrEmpty(token) && p.LoginToken == token && p.WorldId != id).ToList();
        }

        JObject TakingOverWorld(JObject args)
        {
            World world;
            var sources = TakeOverSources(args, out world);
            var id = world.Id;
            return new JObject
            {
                ["taking_over_world"] = new JArray(State.Worlds.Where(w => w.Id != id).Select(w =>
                {
                    var player = sources.FirstOrDefault(p => p.WorldId == w.Id);
                    return new JObject
                    {
                        ["world_id"] = w.Id,
                        ["world_name"] = w.Name,
                        ["user_name"] = player != null ? player.Name : null,
                        ["regist_flg"] = player != null,
                        ["card_count"] = player != null ? player.Cards.Count : (int?)null,
                    };
                })),
                ["cp"] = sources.Sum(p => p.Cp),
                ["taking_over_items"] = new JArray(Items(sources).Select(i => new JObject { ["item_name"] = i.Key, ["item_count"] = i.Value })),
                ["taking_over_card_num"] = world.TakingOverCardNum,
            };
        }

        static Dictionary<string, int> Items(IEnumerable<Player> players)
        {
            return players.SelectMany(p => p.Items).GroupBy(i => i.Key).ToDictionary(g => g.Key, g => g.Sum(i => i.Value));
        }

        /// <summary>The cards of the account's player in an earlier world.</summary>
        JObject SubWorldCardCharacter(JObject args)
        {
            var player = State.FindPlayer((string)args["login_token"], (int?)args["sub_world_id"] ?? 0);
            if (player == null) throw new ServerError(RETENTION, "no player of yours in world " + args["sub_world_id"]);
            return new JObject { ["card"] = new JArray(player.Cards.Select(JCard)) };
        }

        /// <summary>Registers the player in the take-over world, as regist.php does, with the carried cards, CP and items.</summary>
        JObject TakeOverRegist(JObject args)
        {
            World world;
            var sources = TakeOverSources(args, out world);
            var main = sources.FirstOrDefault(p => p.WorldId == ((int?)args["select_world_id"] ?? 0));
            if (main == null) throw new ServerError(RETENTION, "no player of yours in world " + args["select_world_id"]);
            var carried = main.Cards.ToList();
            foreach (var text in (args["sub_world_cards"] as JArray ?? new JArray()).Select(x => (string)x))
            {
                var sub = JObject.Parse(text);
                var player = sources.FirstOrDefault(p => p.WorldId == (int)sub["world_id"] && p != main);
                if (player == null) throw new ServerError(RETENTION, "no player of yours in world " + sub["world_id"]);
                var ids = sub["card_id"].Select(x => (int)x).Distinct().ToList();
                if (ids.Count > world.TakingOverCardNum) throw new ServerError(RETENTION, "at most " + world.TakingOverCardNum + " cards of each world");
                var cards = player.Cards.Where(c => ids.Contains(c.CardId)).ToList();
                if (cards.Count != ids.Count) throw new ServerError(RETENTION, "a card that is not yours in world " + sub["world_id"]);
                carried.AddRange(cards);
            }

            args["card_number"] = 0;
            var answer = Regist(args);
            var registered = State.FindPlayer((string)args["login_token"], world.Id);
            var keep = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
            foreach (var card in carried)
            {
                var copy = State.AddCard(registered, card.CardNumber);
                var id = copy.CardId;
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(card), copy, keep);
                copy.CardId = id;
                copy.RegistDuel = false;
            }
            registered.Cp += sources.Sum(p => p.Cp);
            foreach (var item in Items(sources))
            {
                registered.Items[item.Key] = item.Value;
            }
            var info = (JObject)answer["login_user_info"];
            info["card"] = new JArray(registered.Cards.Select(JCard));
            info["user_point"] = JUserPoint(registered);
            return answer;
        }

        /// <summary>The transfer offer's first bonus: CP for the first owner's player in the world, once.</summary>
        JObject TransferOfferReward(JObject args)
        {
            var account = State.Accounts.Values.FirstOrDefault(a => a.FirstOwnerId == (string)args["first_owner_id"]);
            var player = account == null ? null : State.FindPlayer(account.LoginToken, (int?)args["world_id"] ?? 0);
            if (player == null) throw new ServerError(RETENTION, "no player of that owner in world " + args["world_id"]);
            if (player.TransferOfferRewarded) throw new ServerError(RETENTION, "The offer's bonus has already been received.");
            player.TransferOfferRewarded = true;
            player.Cp += TransferOfferRewardCp;
            return new JObject { ["user_point"] = JUserPoint(player) };
        }
    }
}
