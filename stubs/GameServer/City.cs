// Stand-in for the game server (not the real server): the endpoints of the City scene: build, level up,
// rebuild and demolish facilities through the facility queue (costs paid, end times on the server clock, a
// facility built or levelled when its time is up), cancel the last construction of a facility, finish the
// village's constructions now with CP (charge item 16), ask to join an alliance, and the delayed-queue check
// (a village returned to a territory is in Map.cs, with the rest of the territory queue).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public partial class GameServer
    {
        // FennoRo.Models.QueueOperationKind
        const int OpBuild = 201, OpLevelUp = 202, OpRemove = 203, OpVillageToTerritory = 205, OpRebuild = 207;
        // ChargeItemMaster.ItemId: a third to fifth build item, finish the constructions now
        const int ChargeAddQueue = 15, ChargeExecQueue = 16;

        int nextQueueId = 1;

        void RegisterCity()
        {
            Route("/facility/build.php", BuildFacility);
            Route("/facility/cancel.php", CancelFacility);
            Route("/facility/remove.php", RemoveFacility);
            Route("/facility/charge.php", FinishConstructionNow);
            Route("/alliance/join.php", JoinAlliance);
            Route("/queue/delay_queue.php", DelayQueue);
        }

        static DateTime Reserve(JObject item)
        {
            return ParseDate((string)item["reserve_date"]);
        }

        static bool IsBuildItem(JObject item)
        {
            var kind = (int)item["operation_kind_id"];
            return kind == OpBuild || kind == OpLevelUp || kind == OpRebuild;
        }

        VillageState ArgVillage(Player player, JObject args)
        {
            var village = player.Villages.FirstOrDefault(v => v.Id == (int?)args["village_id"]);
            if (village == null) throw new ServerError(RETENTION, "no village " + args["village_id"] + " of yours");
            return village;
        }

        /// <summary>The village's facility queue items (build items only if asked), by end time.</summary>
        static List<JObject> VillageQueue(Player player, VillageState village, bool buildOnly)
        {
            return player.QueueFacility.Where(q => (int)q["village_id"] == village.Id && (!buildOnly || IsBuildItem(q))).OrderBy(Reserve).ToList();
        }

        /// <summary>The facility and level each build item of a panel makes, in queue order, from the facility as it stands.</summary>
        List<KeyValuePair<JObject, JObject>> PanelSteps(Player player, VillageState village, int panelId)
        {
            var facility = village.Facilities.FirstOrDefault(f => f.PanelId == panelId);
            var id = facility != null ? facility.FacilityId : 0;
            var level = facility != null ? facility.Level : 0;
            var steps = new List<KeyValuePair<JObject, JObject>>();
            foreach (var item in VillageQueue(player, village, true).Where(q => (int)q["panel_id"] == panelId))
            {
                var kind = (int)item["operation_kind_id"];
                if (kind == OpRebuild && facility != null && !(facility.IsRebuilding && steps.Count == 0))
                {
                    id = (int)Master.Facility(id)["rebuild_facility_id"];
                    level = 0;
                }
                level++;
                steps.Add(new KeyValuePair<JObject, JObject>(item, Master.FacilityLevel(id, level)));
            }
            return steps;
        }

        /// <summary>Completes the items whose time is up on the server clock (all the village's items when now).</summary>
        void Settle(Player player, VillageState onlyVillage = null)
        {
            var now = Clock();
            foreach (var item in player.QueueFacility.OrderBy(Reserve).ToList())
            {
                var village = player.Villages.FirstOrDefault(v => v.Id == (int)item["village_id"]);
                if (village != null && (Reserve(item) <= now || village == onlyVillage))
                {
                    Complete(player, village, item);
                }
            }
            SettleMap(player);
        }

        void Complete(Player player, VillageState village, JObject item)
        {
            var panelId = (int)item["panel_id"];
            var facility = village.Facilities.First(f => f.PanelId == panelId);
            player.QueueFacility.Remove(item);
            if ((int)item["operation_kind_id"] == OpRemove)
            {
                village.Facilities.Remove(facility);
                return;
            }
            facility.Level++;
            if (facility.FacilityId == 200) State.OpenUnits(player);
            var next = VillageQueue(player, village, true).FirstOrDefault(q => (int)q["panel_id"] == panelId);
            facility.IsBuilding = next != null;
            facility.IsRebuilding = false;
            if (next != null && (int)next["operation_kind_id"] == OpRebuild)
            {
                StartRebuild(facility);
            }
        }

        void StartRebuild(FacilityState facility)
        {
            facility.PastFacilityId = facility.FacilityId;
            facility.FacilityId = (int)Master.Facility(facility.FacilityId)["rebuild_facility_id"];
            facility.Level = 0;
            facility.IsRebuilding = true;
        }

        /// <summary>Whether the village holds what the facility's master depends on: in each group, any one of its facilities (FacilityMaster.CheckNecessity).</summary>
        bool Dependences(VillageState village, JObject master)
        {
            return master["dependence_facility_group_mst"].All(g => g["dependence_facility_mst"].Any(d =>
                village.Facilities.Any(f => f.FacilityId == (int)d["facility_id"] && f.Level >= (int)d["level_required"]) && village.Facilities.Count(f => f.FacilityId == (int)d["facility_id"]) >= (int)d["count_required"]));
        }

        /// <summary>Builds (facility_id on an empty panel), rebuilds (the facility's rebuild_facility_id) or levels up (no facility_id) a facility.</summary>
        JObject BuildFacility(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var village = ArgVillage(player, args);
            var panelId = (int)args["panel_id"];
            var facilityId = (int?)args["facility_id"];
            var useCp = (bool?)args["use_cp"] == true;
            var facility = village.Facilities.FirstOrDefault(f => f.PanelId == panelId);
            var steps = PanelSteps(player, village, panelId);
            int kind;
            JObject level;
            if (facility == null)
            {
                var master = facilityId == null ? null : Master.Facility(facilityId.Value);
                if (master == null || !(bool)master["in_build_menu"] || !(bool)master[village.Type == 0 ? "can_build_home" : "can_build_base"]) throw new ServerError(RETENTION, "that facility can't be built here");
                if (village.Facilities.Count(f => f.FacilityId == facilityId) >= (int)master["max_count"]) throw new ServerError(RETENTION, "no more of that facility can be built");
                if (!Dependences(village, master)) throw new ServerError(RETENTION, "the facility needs others first");
                kind = OpBuild;
                level = Master.FacilityLevel(facilityId.Value, 1);
            }
            else
            {
                if (facility.IsDestroying) throw new ServerError(RETENTION, "the facility is being demolished");
                var last = steps.Count > 0 ? steps.Last().Value : Master.FacilityLevel(facility.FacilityId, facility.Level);
                var master = Master.Facility(last == null ? facility.FacilityId : (int)last["facility_id"]);
                var top = last == null || (int)last["level"] >= (int)master["max_level"];
                kind = facilityId == null ? OpLevelUp : OpRebuild;
                if (kind == OpLevelUp && top) throw new ServerError(RETENTION, "the facility is at its highest level");
                if (kind == OpRebuild && (!top || facilityId != (int?)master["rebuild_facility_id"])) throw new ServerError(RETENTION, "the facility can't be rebuilt into that");
                level = kind == OpLevelUp ? Master.FacilityLevel((int)master["facility_id"], (int)last["level"] + 1) : Master.FacilityLevel(facilityId.Value, 1);
            }

            var builds = VillageQueue(player, village, true);
            if (useCp ? (builds.Count < 2 || builds.Count >= 5) : builds.Count >= 2) throw new ServerError(RETENTION, "the build queue is full");
            var price = useCp ? (int)ChargeItem(ChargeAddQueue)["price"] : 0;
            Afford(player, 0, price);
            var cost = level["build_cost"];
            player.Accrue(Clock());
            if (player.Money < (int)cost["money"] || player.Mana < (int)cost["mana"] || player.Crystal < (int)cost["crystal"]) throw new ServerError(RETENTION, "not enough resources");
            player.Money -= (int)cost["money"];
            player.Mana -= (int)cost["mana"];
            player.Crystal -= (int)cost["crystal"];
            Pay(player, 0, price);

            if (facility == null)
            {
                facility = new FacilityState { PanelId = panelId, FacilityId = facilityId.Value };
                village.Facilities.Add(facility);
            }
            else if (kind == OpRebuild && steps.Count == 0)
            {
                StartRebuild(facility);
            }
            facility.IsBuilding = true;
            var now = Clock();
            var start = builds.Count > 0 ? new[] { now, Reserve(builds.Last()) }.Max() : now;
            var item = new JObject
            {
                ["queue_id"] = nextQueueId++,
                ["create_date"] = Date(now),
                ["reserve_date"] = Date(start.AddSeconds((int)level["time_required"])),
                ["operation_kind_id"] = kind,
                ["village_id"] = village.Id,
                ["panel_id"] = panelId,
                ["reload_time"] = null,
            };
            player.QueueFacility.Add(item);
            return new JObject { ["action_type"] = kind, ["queue"] = item.DeepClone(), ["resource_status"] = JResourceStatus(player), ["user_point"] = JUserPoint(player) };
        }

        /// <summary>Cancels a panel's last construction (or a demolition): its resources come back, later constructions move up.</summary>
        JObject CancelFacility(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var item = player.QueueFacility.FirstOrDefault(q => (int)q["queue_id"] == (int?)args["queue_id"]);
            if (item == null) throw new ServerError(RETENTION, "the construction has already ended");
            var village = player.Villages.First(v => v.Id == (int)item["village_id"]);
            var panelId = (int)item["panel_id"];
            var facility = village.Facilities.First(f => f.PanelId == panelId);
            if (!IsBuildItem(item))
            {
                facility.IsDestroying = false;
                player.QueueFacility.Remove(item);
                return new JObject { ["action_type"] = OpRemove, ["resource_status"] = JResourceStatus(player) };
            }
            var steps = PanelSteps(player, village, panelId);
            if (steps.Last().Key != item) throw new ServerError(RETENTION, "only the last construction of a facility can be canceled");
            var level = steps.Last().Value;
            player.Money += (int)level["build_cost"]["money"];
            player.Mana += (int)level["build_cost"]["mana"];
            player.Crystal += (int)level["build_cost"]["crystal"];
            player.QueueFacility.Remove(item);
            var kind = (int)item["operation_kind_id"];
            if (kind == OpBuild)
            {
                village.Facilities.Remove(facility);
            }
            else if (kind == OpRebuild && steps.Count == 1)
            {
                facility.FacilityId = facility.PastFacilityId.Value;
                facility.Level = (int)Master.Facility(facility.FacilityId)["max_level"];
                facility.PastFacilityId = null;
            }
            facility.IsBuilding = steps.Count > 1;
            facility.IsRebuilding = facility.IsRebuilding && steps.Count > 1;

            // the village's later constructions start sooner by the time the canceled one still held
            var now = Clock();
            var end = Reserve(item);
            var held = end - new[] { now, end.AddSeconds(-(int)level["time_required"]) }.Max();
            foreach (var later in VillageQueue(player, village, true).Where(q => Reserve(q) > end))
            {
                later["create_date"] = Date(ParseDate((string)later["create_date"]) - held);
                later["reserve_date"] = Date(Reserve(later) - held);
            }
            return new JObject { ["action_type"] = kind, ["resource_status"] = JResourceStatus(player) };
        }

        /// <summary>Demolishes a facility in the time its level took to build.</summary>
        JObject RemoveFacility(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var village = ArgVillage(player, args);
            var facility = village.Facilities.FirstOrDefault(f => f.PanelId == (int?)args["panel_id"]);
            if (facility == null || facility.PanelId == 1 || (bool)Master.Facility(facility.FacilityId)["is_material"]) throw new ServerError(RETENTION, "that facility can't be demolished");
            if (facility.IsBuilding || facility.IsDestroying) throw new ServerError(RETENTION, "the facility is in the queue");
            facility.IsDestroying = true;
            var now = Clock();
            var item = new JObject
            {
                ["queue_id"] = nextQueueId++,
                ["create_date"] = Date(now),
                ["reserve_date"] = Date(now.AddSeconds((int)Master.FacilityLevel(facility.FacilityId, facility.Level)["time_required"])),
                ["operation_kind_id"] = OpRemove,
                ["village_id"] = village.Id,
                ["panel_id"] = facility.PanelId,
                ["reload_time"] = null,
            };
            player.QueueFacility.Add(item);
            return new JObject { ["action_type"] = OpRemove, ["queue"] = item.DeepClone() };
        }

        /// <summary>Charge item 16: the village's constructions end now, for its price in CP.</summary>
        JObject FinishConstructionNow(JObject args)
        {
            var player = State.Session(args);
            var village = ArgVillage(player, args);
            var price = (int)ChargeItem(ChargeExecQueue)["price"];
            Afford(player, 0, price);
            if (!VillageQueue(player, village, false).Any()) throw new ServerError(RETENTION, "nothing is being built");
            Pay(player, 0, price);
            Settle(player, village);
            return new JObject { ["login_user_info"] = JLoginUserInfo(player) };
        }

        /// <summary>A request to join an alliance of the player's world, for a player in none.</summary>
        JObject JoinAlliance(JObject args)
        {
            var player = State.Session(args);
            var alliance = State.Alliance((int?)args["alliance_id"] ?? 0);
            if (alliance == null || alliance.WorldId != player.WorldId) throw new ServerError(RETENTION, "no such alliance");
            if (State.Alliance(player.AllianceId) != null) throw new ServerError(RETENTION, "you are already in an alliance");
            if (alliance.JoinRequests.Contains(player.UserId)) throw new ServerError(RETENTION, "you have already asked to join " + alliance.Name);
            alliance.JoinRequests.Add(player.UserId);
            return new JObject();
        }

        /// <summary>Of the delayed items asked about, those still running, and when to ask again.</summary>
        JObject DelayQueue(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var now = Clock();
            var running = new JArray();
            foreach (var pair in new[] { Tuple.Create("city_queue_id", player.QueueFacility, 1), Tuple.Create("battle_queue_id", player.QueueBattle, 2) })
            {
                var ids = (args[pair.Item1] as JArray ?? new JArray()).Select(x => (int?)x).ToList();
                foreach (var item in pair.Item2.Where(q => ids.Contains((int)q["queue_id"]) && Reserve(q) > now))
                {
                    running.Add(new JObject { ["queue_id"] = item["queue_id"], ["queue_detail_type"] = pair.Item3 });
                }
            }
            return new JObject { ["queue"] = running, ["reload_time"] = 10 };
        }
    }
}
