// Stand-in for the game server (not the real server): dungeons. A unit sent to hunt in a dungeon is a
// battle queue (operation 307) that ends at its time on the server clock; when it has ended, the hunt
// raises the dungeon's hunt rate, grows the unit's cards and gives the spoils, and leaves a report
// for the client (counted among the City's unread reports). At a hunt rate of 100 the dungeon is cleared: the goal reward, and its next level.
// CP shorten the hunts still running.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    /// <summary>A player's progress in a dungeon.</summary>
    public class DungeonProgress
    {
        public int Level = 1;
        public double HuntRate;
    }

    /// <summary>A unit out hunting; Queue is its battle queue in the client's JSON form (also in Player.QueueBattle).</summary>
    public class Hunt
    {
        public int DungeonId;
        public int UnitId;
        public JObject Detail;
        public DateTime End;
        public JObject Queue;
    }

    public partial class GameServer
    {
        const int DungeonOperation = 307;
        const int ReduceTimeItem = 40;
        int nextDungeonReportId = 1;

        void RegisterDungeon()
        {
            Route("/dungeon/get_dungeon.php", GetDungeon);
            Route("/dungeon/hunt.php", HuntDungeon);
            Route("/dungeon/reduce_time.php", ReduceTimeDungeonHunt);
            Route("/dungeon/delete_dungeon_report.php", SeeDungeonReport);
        }

        JObject DungeonMaster(int dungeonId)
        {
            var dungeon = Master.Data["dungeon"]["dungeons"].FirstOrDefault(d => (int)d["dungeon_id"] == dungeonId);
            if (dungeon == null) throw new ServerError(RETENTION, "No dungeon " + dungeonId + ".");
            return (JObject)dungeon;
        }

        DungeonProgress Progress(Player player, int dungeonId)
        {
            DungeonProgress progress;
            if (!player.Dungeons.TryGetValue(dungeonId, out progress))
            {
                progress = new DungeonProgress { HuntRate = (double)DungeonMaster(dungeonId)["hunt_rate"] };
                player.Dungeons[dungeonId] = progress;
            }
            return progress;
        }

        /// <summary>Ends the hunts whose time has come: each leaves the queues and writes its report.</summary>
        public void SettleHunts(Player player)
        {
            foreach (var hunt in player.Hunts.Where(h => h.End <= Clock()).OrderBy(h => h.End).ToList())
            {
                player.Hunts.Remove(hunt);
                player.QueueBattle.Remove(hunt.Queue);
                var unit = player.Units.First(u => u.UnitId == hunt.UnitId);
                unit.MoveType = 0;
                player.DungeonReports.Add(HuntReport(player, hunt, unit));
                player.UnreadReport++;
            }
        }

        JObject HuntReport(Player player, Hunt hunt, UnitState unit)
        {
            var master = DungeonMaster(hunt.DungeonId);
            var progress = Progress(player, hunt.DungeonId);
            var yield = (double)hunt.Detail["yield"];
            var before = progress.HuntRate;
            var after = Math.Min(100.0, before + (double)hunt.Detail["additional_hunt_rate"]);
            var name = (string)master["dungeon_name"];

            // the unit's cards grow by the dungeon's growth (max HP, max MP, attack, speed, move, destroy)
            var grow = new JArray();
            foreach (var card in new[] { unit.FrontCardId, unit.MiddleCardId, unit.BackCardId }.Select(id => player.Cards.FirstOrDefault(c => c.CardId == id)).Where(c => c != null))
            {
                var beforeStatus = card.Status.Skip(1).ToList();
                var growth = master["growth"].Select(g => Math.Round((double)g * yield, 2)).ToList();
                for (var i = 0; i < growth.Count; i++) card.Status[i + 1] += growth[i];
                grow.Add(new JObject { ["card_id"] = card.CardId, ["before_status"] = new JArray(beforeStatus), ["after_status"] = new JArray(card.Status.Skip(1)) });
            }

            var full = false;
            var reward = Rewards(player, master["reward"], yield, ref full);
            var report = new JObject
            {
                ["dungeon_report_id"] = nextDungeonReportId++,
                ["dungeon_type"] = master["dungeon_type"],
                ["dungeon_name"] = name,
                ["dungeon_campaign_expired_date"] = CampaignExpiredDate(player, master),
                ["hunt_rate_before"] = before,
                ["hunt_rate_after"] = after,
                ["title_message"] = name + " Lv." + progress.Level,
                ["reward_message"] = full ? "Your storehouse is full: some spoils were lost." : "",
                ["success_type"] = 1,
                ["is_reward_full"] = full,
                ["reward"] = reward,
                ["character_grow"] = grow,
                ["is_goal"] = false,
                ["next_dungeon_message"] = null,
                ["goal_reward"] = null,
                ["next_dungeon_type"] = null,
            };
            progress.HuntRate = after;
            if (after >= 100.0)
            {
                // cleared: the goal reward, and the dungeon's next level from a hunt rate of 0
                report["is_goal"] = true;
                report["goal_reward"] = Rewards(player, master["goal_reward"], 1.0, ref full);
                report["is_reward_full"] = full;
                progress.Level++;
                progress.HuntRate = 0;
                report["next_dungeon_message"] = name + " Lv." + progress.Level + " has appeared.";
                report["next_dungeon_type"] = new JArray(master["dungeon_type"]);
            }
            return report;
        }

        /// <summary>Gives the rewards (money, mana, crystal up to their maximum; KP, SP, CP) times the yield; full is set when one was cut at its maximum.</summary>
        JArray Rewards(Player player, JToken rewards, double yield, ref bool full)
        {
            player.Accrue(Clock());
            var items = new JArray();
            foreach (var reward in rewards)
            {
                var count = (int)Math.Round((int)reward["count"] * yield);
                switch ((int)reward["reward_type"])
                {
                    case 1: full |= player.Money + count > player.MaxMoney; player.Money = Math.Min(player.Money + count, Math.Max(player.Money, player.MaxMoney)); break;
                    case 2: full |= player.Mana + count > player.MaxMana; player.Mana = Math.Min(player.Mana + count, Math.Max(player.Mana, player.MaxMana)); break;
                    case 3: full |= player.Crystal + count > player.MaxCrystal; player.Crystal = Math.Min(player.Crystal + count, Math.Max(player.Crystal, player.MaxCrystal)); break;
                    case 4: player.Kp += count; break;
                    case 5: player.Sp += count; break;
                    case 6: player.Cp += count; break;
                }
                items.Add(new JObject { ["reward_type"] = reward["reward_type"], ["count"] = count, ["card_number"] = null, ["name"] = (string)reward["name"] + " x" + count });
            }
            return items;
        }

        string CampaignExpiredDate(Player player, JObject master)
        {
            return (bool)master["campaign"] ? "Campaign until " + Date(State.World(player.WorldId).End) : null;
        }

        JArray DungeonQueues(Player player)
        {
            return new JArray(player.Hunts.Select(h => h.Queue.DeepClone()));
        }

        JObject GetDungeon(JObject args)
        {
            var player = State.Session(args);
            SettleHunts(player);
            var dungeons = new JArray();
            foreach (var master in Master.Data["dungeon"]["dungeons"].Cast<JObject>())
            {
                var id = (int)master["dungeon_id"];
                var progress = Progress(player, id);
                var hunting = player.Hunts.Where(h => h.DungeonId == id).ToList();
                dungeons.Add(new JObject
                {
                    ["dungeon_id"] = id,
                    ["dungeon_type"] = master["dungeon_type"],
                    ["dungeon_level"] = progress.Level,
                    ["dungeon_name"] = master["dungeon_name"],
                    ["hunt_rate"] = progress.HuntRate,
                    ["parameter_bonus_effect"] = master["parameter_bonus_effect"],
                    ["hunt_detail"] = new JArray(master["hunt_detail"].Select(d => new JObject
                    {
                        ["hunt_time"] = d["hunt_time"],
                        ["hunt_time_id"] = d["hunt_time_id"],
                        ["detail"] = d["detail"],
                        ["additional_hunt_rate"] = d["additional_hunt_rate"],
                        ["is_selectable"] = d["is_selectable"],
                    })),
                    ["campaign_expired_date"] = CampaignExpiredDate(player, master),
                    ["hunt_rate_for_adding"] = hunting.Any() ? hunting.Sum(h => (double)h.Detail["additional_hunt_rate"]) : (double?)null,
                    ["is_molale_free"] = master["is_molale_free"],
                });
            }
            return new JObject
            {
                ["dungeon"] = dungeons,
                ["hunting_unit_max_num"] = Master.Data["dungeon"]["hunting_unit_max_num"],
                ["hunting_unit_num"] = player.Hunts.Count,
                ["message"] = Master.Data["dungeon"]["message"],
                ["results"] = new JArray(player.DungeonReports.Select(r => r.DeepClone())),
                ["dungeon_queues"] = DungeonQueues(player),
            };
        }

        /// <summary>Sends a unit staying in its village to hunt for the chosen time; a unit out, one whose cards train troops, or one over the limit is refused.</summary>
        JObject HuntDungeon(JObject args)
        {
            var player = State.Session(args);
            SettleHunts(player);
            var master = DungeonMaster((int)args["dungeon_id"]);
            var detail = master["hunt_detail"].FirstOrDefault(d => (int)d["hunt_time_id"] == (int)args["hunt_time_id"]);
            if (detail == null || !(bool)detail["is_selectable"]) throw new ServerError(RETENTION, "This hunt time cannot be chosen.");
            var unit = player.Units.FirstOrDefault(u => u.UnitId == (int)args["unit_id"]);
            if (unit == null) throw new ServerError(RETENTION, "No unit " + args["unit_id"] + ".");
            var cardIds = new[] { unit.FrontCardId, unit.MiddleCardId, unit.BackCardId }.Where(id => id != null).ToList();
            if (!cardIds.Any()) throw new ServerError(RETENTION, "The unit has no card.");
            if (unit.MoveType == DungeonOperation) throw new ServerError(RETENTION, "The unit is already hunting.");
            if (unit.MoveType != 0) throw new ServerError(RETENTION, "The unit is out and cannot hunt.");
            if (player.QueueTroop.Any(q => cardIds.Contains((int)q["card_id"]))) throw new ServerError(RETENTION, "The unit's troops are in production.");
            if (player.Hunts.Count >= (int)Master.Data["dungeon"]["hunting_unit_max_num"]) throw new ServerError(RETENTION, "No more units can hunt.");

            var village = player.Villages.First(v => v.Id == unit.VillageId);
            var now = Clock();
            var hunt = new Hunt { DungeonId = (int)master["dungeon_id"], UnitId = unit.UnitId, Detail = (JObject)detail, End = now.AddSeconds((int)detail["hunt_time"]) };
            hunt.Queue = new JObject
            {
                ["queue_id"] = player.QueueBattle.Select(q => (int)q["queue_id"]).DefaultIfEmpty(0).Max() + 1,
                ["create_date"] = Date(now),
                ["reserve_date"] = Date(hunt.End),
                ["operation_kind_id"] = DungeonOperation,
                ["village_id"] = village.Id,
                ["from_x"] = village.X,
                ["from_y"] = village.Y,
                ["target_x"] = village.X,
                ["target_y"] = village.Y,
                ["unit_id"] = unit.UnitId,
                ["reload_time"] = null,
                ["dispatch_user"] = null,
                ["target_user"] = null,
                ["dungeon_name"] = master["dungeon_name"],
            };
            player.Hunts.Add(hunt);
            player.QueueBattle.Add(hunt.Queue);
            unit.MoveType = DungeonOperation;
            return new JObject { ["dungeon_queue"] = hunt.Queue.DeepClone() };
        }

        /// <summary>Spends the item's CP: each hunt with more than the limit left loses the master's share of its remaining time.</summary>
        JObject ReduceTimeDungeonHunt(JObject args)
        {
            var player = State.Session(args);
            SettleHunts(player);
            var price = (int)ChargeItem(ReduceTimeItem)["price"];
            var rule = Master.Data["small_masters"]["reduce_time_dungeon_hunt_master"];
            Afford(player, 0, price);
            var now = Clock();
            var reducible = player.Hunts.Where(h => (h.End - now).TotalSeconds > (int)rule["reduce_limit_time"]).ToList();
            if (!reducible.Any()) throw new ServerError(RETENTION, "No hunt can be shortened.");
            Pay(player, 0, price);
            foreach (var hunt in reducible)
            {
                hunt.End -= TimeSpan.FromSeconds(Math.Floor((hunt.End - now).TotalSeconds * (int)rule["reduce_rate_for_oneself"] / 100));
                hunt.Queue["reserve_date"] = Date(hunt.End);
            }
            return new JObject { ["dungeon_queues"] = DungeonQueues(player), ["user_point"] = JUserPoint(player) };
        }

        /// <summary>The client has read the reports up to this one.</summary>
        JObject SeeDungeonReport(JObject args)
        {
            var player = State.Session(args);
            var id = (int)args["dungeon_report_id"];
            player.DungeonReports.RemoveAll(r => (int)r["dungeon_report_id"] <= id);
            return new JObject();
        }
    }
}
