// Stand-in for the game server (not the real server): the endpoints of the start, the login and
// those every scene uses: admin force login (worlds, users, login), OAuth login, world list, world
// login, registration (directions, initial cards), synchronize, announce, new-info checks, user
// prefs, push notification settings and recommended alliances.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public partial class GameServer
    {
        void RegisterStartup()
        {
            Route("/admin_tools/force_login_world.php", ForceLoginWorld);
            Route("/admin_tools/force_login_user.php", ForceLoginUser);
            Route("/admin_tools/force_login.php", ForceLogin);
            Route("/startup/game_login.php", GameLogin);
            Route("/startup/game_world.php", GameWorld);
            Route("/startup/world_login.php", WorldLogin);
            Route("/startup/regist.php", Regist);
            Route("/startup/direction_info.php", DirectionInfo);
            Route("/startup/initial_card.php", InitialCard);
            Route("/startup/synchronize.php", Synchronize);
            Route("/startup/announce.php", Announce);
            Route("/info/check_new.php", CheckNew);
            Route("/info/check_oneline.php", CheckOneLine);
            Route("/client/get_user_prefs.php", GetUserPrefs);
            Route("/client/set_user_prefs.php", SetUserPrefs);
            Route("/notification/notification.php", Notification);
            Route("/alliance/recommendation.php", Recommendation);
        }

        /// <summary>The answer of a login: LoginUserInfo and no campaign (a campaign_info would send the client to the Campaign scene).</summary>
        JObject LoginAnswer(Player player)
        {
            State.Login(player);
            var bonus = DailyLoginBonus(player);
            var info = JLoginUserInfo(player);
            player.KeyQuestCompleted = false;    // the login's key_quest is already the next one
            info["login_bonus"] = bonus;
            var world = State.World(player.WorldId);
            var campaign = world.CampaignUpdateDate == null ? null : new JObject { ["update_date"] = world.CampaignUpdateDate };
            return new JObject { ["login_user_info"] = info, ["campaign_info"] = campaign };
        }

        static readonly int[][] BonusItems = { new[] { 1, 500 }, new[] { 2, 500 }, new[] { 3, 5 }, new[] { 1, 1000 }, new[] { 4, 1 } };
        static readonly string[] BonusItemNames = { "", "Gold", "Mana", "Crystal", "Gacha ticket" };

        /// <summary>The first login of a day gives the day's item of a five-day round (null on later logins).</summary>
        JObject DailyLoginBonus(Player player)
        {
            var today = Clock().Date;
            if (player.LastBonusDate == today) return null;
            var dayCount = player.LastBonusDate == today.AddDays(-1) ? player.BonusDays % BonusItems.Length : 0;
            player.LastBonusDate = today;
            player.BonusDays = dayCount + 1;
            var item = BonusItems[dayCount];
            if (item[0] == 1) player.Money = Math.Min(player.MaxMoney, player.Money + item[1]);
            if (item[0] == 2) player.Mana = Math.Min(player.MaxMana, player.Mana + item[1]);
            if (item[0] == 3) player.Crystal += item[1];
            return new JObject
            {
                ["bonus_type"] = 0,
                ["message"] = "Day " + (dayCount + 1) + ": " + BonusItemNames[item[0]] + " x" + item[1],
                ["day_count"] = dayCount,
                ["period"] = null,
                ["items"] = new JArray(BonusItems.Select(i => new JObject { ["item_name"] = BonusItemNames[i[0]], ["item_count"] = i[1], ["image_id"] = i[0] })),
            };
        }

        void RefuseMaintenance(World world)
        {
            if (world.MaintenanceComment != null)
            {
                throw new ServerError(TRANSITION, world.MaintenanceComment, "WorldSelection");
            }
        }

        World ArgWorld(JObject args, string key)
        {
            var id = (int?)args[key];
            var world = id == null ? null : State.World(id.Value);
            if (world == null) throw new ServerError(RESTART, "no world " + id);
            return world;
        }

        JObject ForceLoginWorld(JObject args)
        {
            return new JObject { ["game_world"] = new JArray(State.Worlds.Select(w => JGameWorld(w, null))) };
        }

        /// <summary>Users of the world whose url was called, by user_id and/or a part of user_name (none: all).</summary>
        JObject ForceLoginUser(JObject args)
        {
            var worldId = (int?)args[WorldArg];
            var userId = (int?)args["user_id"];
            var userName = (string)args["user_name"];
            var users = State.Players.Where(p =>
                (worldId == null || p.WorldId == worldId) &&
                (userId == null || p.UserId == userId) &&
                (string.IsNullOrEmpty(userName) || p.Name.IndexOf(userName, StringComparison.OrdinalIgnoreCase) >= 0));
            return new JObject { ["user"] = new JArray(users.Select(JSimpleUser)) };
        }

        /// <summary>Admin login as any user (worlds in maintenance included), without a login token.</summary>
        JObject ForceLogin(JObject args)
        {
            var player = State.PlayerById((int)args["user_id"]);
            if (player == null) throw new ServerError(RETENTION, "no user " + args["user_id"]);
            var worldId = (int?)args[WorldArg];
            if (worldId != null && worldId != player.WorldId)
            {
                throw new ServerError(RETENTION, "user " + player.UserId + " is not in world " + worldId);
            }
            return LoginAnswer(player);
        }

        /// <summary>OAuth login of the device: an empty or unknown login token gets an account.</summary>
        JObject GameLogin(JObject args)
        {
            var account = State.Account((string)args["login_token"]);
            return new JObject
            {
                ["login_token"] = account.LoginToken,
                ["agreement_flg"] = true,
                ["is_activated"] = true,
                ["first_owner_id"] = account.FirstOwnerId,
            };
        }

        JObject GameWorld(JObject args)
        {
            var token = (string)args["login_token"];
            Account account;
            State.Accounts.TryGetValue(token ?? "", out account);
            return new JObject { ["game_world"] = new JArray(State.Worlds.Select(w => JGameWorld(w, account))) };
        }

        JObject WorldLogin(JObject args)
        {
            var world = ArgWorld(args, "world_id");
            RefuseMaintenance(world);
            var player = State.FindPlayer((string)args["login_token"], world.Id);
            if (player == null) throw new ServerError(RESTART, "not registered in world " + world.Name);
            var answer = LoginAnswer(player);
            answer.AddFirst(new JProperty("is_history_mode", world.End < Clock()));    // a world that has ended: its record only
            return answer;
        }

        /// <summary>Registers the login token's player in a world: name, first card (card_number), direction.</summary>
        JObject Regist(JObject args)
        {
            var world = ArgWorld(args, "world_id");
            RefuseMaintenance(world);
            var token = (string)args["login_token"];
            if (string.IsNullOrEmpty(token)) throw new ServerError(RESTART, "no login token");
            if (State.FindPlayer(token, world.Id) != null) throw new ServerError(RETENTION, "already registered in world " + world.Name);
            var name = ((string)args["user_name"] ?? "").Trim();
            if (name.Length == 0 || name.Length > 12) throw new ServerError(RETENTION, "a name of 1 to 12 characters is needed");
            if (State.Players.Any(p => p.WorldId == world.Id && p.Name == name)) throw new ServerError(RETENTION, "the name " + name + " is taken");
            var directionId = (int?)args["direction_id"] ?? 0;
            if (directionId != 0 && !HasRoom(world, directionId)) throw new ServerError(RETENTION, "no room in that direction");
            State.Account(token);
            var player = State.CreatePlayer(world, token, name, (int?)args["card_number"] ?? 0, directionId);
            return LoginAnswer(player);
        }

        /// <summary>Which directions still have room for a new castle.</summary>
        JObject DirectionInfo(JObject args)
        {
            var world = ArgWorld(args, WorldArg);
            return new JObject { ["northeast"] = HasRoom(world, 1), ["northwest"] = HasRoom(world, 2), ["southeast"] = HasRoom(world, 3), ["southwest"] = HasRoom(world, 4) };
        }

        bool HasRoom(World world, int directionId)
        {
            return State.Players.Count(p => p.WorldId == world.Id && p.DirectionId == directionId) < world.DirectionCapacity;
        }

        JObject InitialCard(JObject args)
        {
            return new JObject
            {
                ["card"] = new JArray(Master.InitialCards.Select(n => Master.Card((int)n).DeepClone())),
                ["card_comment"] = Master.Data["initial_card_comment"].DeepClone(),
            };
        }

        JObject Synchronize(JObject args)
        {
            return new JObject { ["login_user_info"] = JLoginUserInfo(State.Session(args)) };
        }

        JObject Announce(JObject args)
        {
            return new JObject { ["update_date"] = State.AnnounceUpdateDate };
        }

        JObject CheckNew(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            SettleHunts(player);
            return new JObject
            {
                ["notification"] = JNotification(player),
                ["resource_status"] = JResourceStatus(player),
                ["user_point"] = JUserPoint(player),
                ["alliance_conquer_info"] = null,
                ["dungeon_queues"] = null,
            };
        }

        /// <summary>The latest one-line message id of the player's alliance (message_id_s).</summary>
        JObject CheckOneLine(JObject args)
        {
            var alliance = State.Alliance(State.Session(args).AllianceId);
            return new JObject { ["message_id_s"] = alliance != null ? alliance.LatestMessageId : null, ["reload_time"] = 60 };
        }

        JObject GetUserPrefs(JObject args)
        {
            return new JObject { ["data"] = State.Session(args).Prefs };
        }

        /// <summary>Stores data; with partial_update, the keys of a JSON object are merged into the stored object.</summary>
        JObject SetUserPrefs(JObject args)
        {
            var player = State.Session(args);
            var data = (string)args["data"] ?? "";
            if ((bool?)args["partial_update"] == true)
            {
                try
                {
                    var stored = JObject.Parse(player.Prefs);
                    stored.Merge(JObject.Parse(data));
                    data = stored.ToString(Newtonsoft.Json.Formatting.None);
                }
                catch (Newtonsoft.Json.JsonException)
                {
                }
            }
            player.Prefs = data;
            return new JObject();
        }

        /// <summary>Get and set of the push notification settings share this path: a set carries push_notification.</summary>
        JObject Notification(JObject args)
        {
            var player = State.Session(args);
            var set = args["push_notification"] as JArray;
            if (set != null)
            {
                foreach (var item in set)
                {
                    player.PushNotify[(int)item["id"]] = (bool)item["notify"];
                }
                return new JObject();
            }
            return new JObject
            {
                ["push_notification"] = new JArray(Master.PushNotifications.Select(s => new JObject
                {
                    ["id"] = s["id"],
                    ["name"] = s["name"],
                    ["notify"] = player.PushNotify.ContainsKey((int)s["id"]) && player.PushNotify[(int)s["id"]],
                })),
            };
        }

        /// <summary>Alliances of the player's world with room, for a player in no alliance (none otherwise).</summary>
        JObject Recommendation(JObject args)
        {
            var player = State.Session(args);
            var list = new JArray();
            if (State.Alliance(player.AllianceId) == null)
            {
                foreach (var alliance in State.Alliances.Where(a => a.WorldId == player.WorldId))
                {
                    var members = State.Players.Count(p => p.AllianceId == alliance.Id);
                    if (members >= alliance.MaxMember) continue;
                    list.Add(new JObject
                    {
                        ["alliance"] = new JObject { ["alliance_id"] = alliance.Id, ["alliance_name"] = alliance.Name },
                        ["member"] = members,
                        ["max_member"] = alliance.MaxMember,
                        ["description"] = alliance.Description,
                    });
                }
            }
            return new JObject { ["recommended_alliance"] = list, ["warning_text"] = null };
        }
    }
}
