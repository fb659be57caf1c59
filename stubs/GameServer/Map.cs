// Stand-in for the game server (not the real server): the endpoints of the Map scene: the map tiles around a
// point (the world's villages and territories, seen from the caller), the tile outlines (terrain drawn from the
// map tile master, the same for every call), the sortie (units' troop status, dispatch, cancel with the way
// back, return now with CP) and the territory queue (level up with fame, change to a village with gold, a
// village back to a territory, remove, cancel). Queue items end on the server clock: an attack on free land
// makes it a territory of the player, every dispatch comes back home.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public partial class GameServer
    {
        // FennoRo.Models.QueueOperationKind
        const int OpRemoveTerritory = 204, OpTerritoryToVillage = 206, OpReinforcement = 301, OpAttack = 302, OpUnitReturn = 304;
        // FennoRo.Map.VillageType: a village made of a territory (fort), a territory
        const int TypeFort = 2, TypeTerritory = 3;
        // ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_IMMEDIATE_RETURN; the village hall a territory becomes a village with
        const int ChargeImmediateReturn = 26, VillageHall = 201;
        // MapOutlinePanel.N: the side of an outline panel; WorldMap.WholeRange: -500..500
        const int OutlineSide = 128, WorldHalf = 500;
        const int ChangeMinutes = 10;    // a village to a territory, a territory removed

        void RegisterMap()
        {
            Route("/map/map.php", GetMap);
            Route("/map/tile_outline.php", TileOutline);
            Route("/battle/unit_troop_status.php", UnitTroopStatus);
            Route("/battle/dispatch_unit.php", DispatchUnit);
            Route("/battle/cancel.php", CancelBattle);
            Route("/battle/immediate_return.php", ReturnNow);
            Route("/village/levelup_territory.php", LevelUpTerritory);
            Route("/village/territory_to_village.php", TerritoryToVillage);
            Route("/village/village_to_territory.php", VillageToTerritory);
            Route("/village/remove_territory.php", RemoveTerritory);
            Route("/village/cancel_territory.php", CancelTerritory);
        }

        /// <summary>The outline id of a tile (the map tile master's map_tile_info_id): the terrain, the same on each call.</summary>
        public int Terrain(int x, int y)
        {
            var tiles = Master.Data["map_tile_mst"];
            var h = unchecked((uint)x * 374761393u + (uint)y * 668265263u);
            h = unchecked((h ^ (h >> 13)) * 1274126177u);
            h ^= h >> 16;
            return (int)tiles[(int)(h % (uint)tiles.Count())]["map_tile_info_id"];
        }

        JToken TileMaster(int outlineId)
        {
            return Master.Data["map_tile_mst"].First(t => (int)t["map_tile_info_id"] == outlineId);
        }

        IEnumerable<Tuple<Player, VillageState>> Places(int worldId)
        {
            return State.Players.Where(p => p.WorldId == worldId).SelectMany(p => p.Villages.Select(v => Tuple.Create(p, v)));
        }

        Tuple<Player, VillageState> PlaceAt(int worldId, int x, int y)
        {
            return Places(worldId).FirstOrDefault(p => p.Item2.X == x && p.Item2.Y == y);
        }

        /// <summary>1 own, 2 the same alliance, 5 enemy (FennoRo.Map.RelationType).</summary>
        static int Relation(Player viewer, Player owner)
        {
            return owner == viewer ? 1 : owner.AllianceId != 0 && owner.AllianceId == viewer.AllianceId ? 2 : 5;
        }

        JObject JMapTile(Player viewer, Player owner, VillageState village)
        {
            var territory = village.Type == TypeTerritory;
            return new JObject
            {
                ["map_tile_x"] = village.X,
                ["map_tile_y"] = village.Y,
                ["relation_type"] = Relation(viewer, owner),
                ["panel_pattern_id"] = village.PanelPatternId,
                ["village"] = new JObject
                {
                    ["village_id"] = village.Id,
                    ["village_type"] = village.Type,
                    ["village_name"] = village.Name,
                    ["village_x"] = village.X,
                    ["village_y"] = village.Y,
                    ["user"] = JSimpleUser(owner),
                    ["alliance"] = JAlliance(owner),
                    ["population"] = territory ? null : (int?)village.Facilities.Sum(f => Master.Population(f.FacilityId, f.Level)),
                    ["protect_date"] = village.ProtectDate,
                    ["village_level"] = territory ? (int?)village.Level : null,
                    ["npc_power"] = null,
                    ["enemy_card_number"] = null,
                    ["background_id"] = village.BackgroundId,
                    ["background_level"] = village.BackgroundLevel,
                    ["npc_staying_power_current"] = null,
                    ["npc_staying_power_max"] = null,
                },
            };
        }

        /// <summary>The world's villages and territories in the square of side_length around (map_x, map_y).</summary>
        JObject GetMap(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            int x = (int)args["map_x"], y = (int)args["map_y"], half = ((int?)args["side_length"] ?? 1) / 2;
            var tiles = Places(player.WorldId).Where(p => Math.Abs(p.Item2.X - x) <= half && Math.Abs(p.Item2.Y - y) <= half);
            return new JObject { ["map_tile"] = new JArray(tiles.Select(p => JMapTile(player, p.Item1, p.Item2))) };
        }

        /// <summary>The outline panel (ix, iy): the hex outline ids of its 128 x 128 tiles, row by row, comma separated.</summary>
        JObject TileOutline(JObject args)
        {
            State.Session(args);
            int ix = (int)args["ix"], iy = (int)args["iy"];
            var text = new StringBuilder();
            for (var py = 0; py < OutlineSide; py++)
            {
                for (var px = 0; px < OutlineSide; px++)
                {
                    int x = ix * OutlineSide - OutlineSide / 2 + px, y = iy * OutlineSide - OutlineSide / 2 + py;
                    var inside = Math.Abs(x) <= WorldHalf && Math.Abs(y) <= WorldHalf;
                    text.Append(text.Length == 0 ? "" : ",").Append((inside ? Terrain(x, y) : 0).ToString("x"));
                }
            }
            return new JObject { ["map_tile_info_id"] = text.ToString() };
        }

        /// <summary>A card's status: HP, MAX_HP, MAX_MP, ATTACK, SPEED, MOVE, DESTROY.</summary>
        static double Status(Player player, int? cardId, int index)
        {
            var card = player.Cards.FirstOrDefault(c => c.CardId == cardId);
            return card == null ? 0 : card.Status[index];
        }

        /// <summary>The unit's cards, front to back.</summary>
        static IEnumerable<int?> CardIds(UnitState unit)
        {
            return new[] { unit.FrontCardId, unit.MiddleCardId, unit.BackCardId }.Where(id => id != null);
        }

        /// <summary>Tiles an hour: the slowest card's MOVE.</summary>
        static double UnitMove(Player player, UnitState unit)
        {
            return CardIds(unit).Select(id => Status(player, id, 5)).DefaultIfEmpty(0).Min();
        }

        /// <summary>The unit's troops against a target from its village: move, attack, destroy, troop count; and what may be sent.</summary>
        JObject UnitTroopStatus(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var village = ArgVillage(player, args);
            var target = PlaceAt(player.WorldId, (int)args["target_x"], (int)args["target_y"]);
            var statuses = player.Units.Where(u => u.VillageId == village.Id).Select(u => new JObject
            {
                ["unit_id"] = u.UnitId,
                ["unit_move"] = (int)UnitMove(player, u),
                ["total_attack"] = (int)CardIds(u).Sum(id => Status(player, id, 3)),
                ["total_destroy"] = (int)CardIds(u).Sum(id => Status(player, id, 6)),
                ["total_troop_count"] = CardIds(u).Sum(id => player.Cards.First(c => c.CardId == id).TroopCount),
            });
            // SortieView: 1 your own land, 4 the target's owner is a beginner under protection, 5 a member of the same alliance (no attack)
            var dispatch = target == null ? 0 : target.Item1 == player ? 1
                : target.Item1.BeginnerProtectedDate != null && ParseDate(target.Item1.BeginnerProtectedDate) > Clock() ? 4
                : Relation(player, target.Item1) == 2 ? 5 : 0;
            var reinforce = target != null && Relation(player, target.Item1) <= 2 ? 0 : 2;
            return new JObject
            {
                ["unit_troop_status"] = new JArray(statuses),
                ["can_dispatch_flg"] = dispatch,
                ["can_reinforce_flg"] = reinforce,
                ["troop_alliance_member_message"] = null,
            };
        }

        JObject BattleItem(Player player, int kind, UnitState unit, VillageState from, int targetX, int targetY, DateTime start, TimeSpan travel)
        {
            return new JObject
            {
                ["queue_id"] = nextQueueId++,
                ["create_date"] = Date(start),
                ["reserve_date"] = Date(start + travel),
                ["operation_kind_id"] = kind,
                ["village_id"] = from.Id,
                ["from_x"] = from.X,
                ["from_y"] = from.Y,
                ["target_x"] = targetX,
                ["target_y"] = targetY,
                ["unit_id"] = unit.UnitId,
                ["reload_time"] = null,
                ["dispatch_user"] = null,
                ["target_user"] = null,
                ["dungeon_name"] = null,
            };
        }

        /// <summary>The time from the unit's village to the tile, as the client's SortieViewModel shows it (travel_time_ratio_of_troops 100).</summary>
        static TimeSpan Travel(Player player, UnitState unit, VillageState from, int x, int y)
        {
            var move = UnitMove(player, unit);
            var distance = Math.Sqrt((x - from.X) * (x - from.X) + (y - from.Y) * (y - from.Y));
            return TimeSpan.FromHours(move <= 0 ? 0 : distance / move);
        }

        /// <summary>Sends a unit to attack (302) or reinforce (301) a tile; it arrives when the travel time is up.</summary>
        JObject DispatchUnit(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var unit = player.Units.FirstOrDefault(u => u.UnitId == (int?)args["unit_id"]);
            var kind = (int)args["move_type"];
            int x = (int)args["target_x"], y = (int)args["target_y"];
            if (unit == null) throw new ServerError(RETENTION, "no unit " + args["unit_id"] + " of yours");
            if (kind != OpAttack && kind != OpReinforcement) throw new ServerError(RETENTION, "a unit can attack or reinforce");
            if (!CardIds(unit).Any()) throw new ServerError(RETENTION, "the unit has no cards");
            if (unit.MoveType != 0) throw new ServerError(RETENTION, "the unit is away");
            if (Math.Abs(x) > WorldHalf || Math.Abs(y) > WorldHalf) throw new ServerError(RETENTION, "the tile is out of the world");
            var from = player.Villages.First(v => v.Id == unit.VillageId);
            var target = PlaceAt(player.WorldId, x, y);
            if (target != null && target.Item2 == from) throw new ServerError(RETENTION, "the unit is in that village already");
            if (kind == OpAttack && target != null && Relation(player, target.Item1) <= 2) throw new ServerError(RETENTION, "you can't attack your own or your alliance's land");
            if (kind == OpReinforcement && (target == null || Relation(player, target.Item1) > 2)) throw new ServerError(RETENTION, "reinforcements go to your own or your alliance's land");
            unit.MoveType = kind;
            var item = BattleItem(player, kind, unit, from, x, y, Clock(), Travel(player, unit, from, x, y));
            player.QueueBattle.Add(item);
            return new JObject { ["action_type"] = kind, ["queue"] = item.DeepClone() };
        }

        /// <summary>Calls back a unit on its way (while more than dispatch_cancellation_limit_time is left): it comes back in the time it went.</summary>
        JObject CancelBattle(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var item = player.QueueBattle.FirstOrDefault(q => (int)q["queue_id"] == (int?)args["queue_id"]);
            if (item == null) throw new ServerError(RETENTION, "the unit has arrived already");
            var kind = (int)item["operation_kind_id"];
            var now = Clock();
            if (kind != OpAttack && kind != OpReinforcement) throw new ServerError(RETENTION, "only a unit on its way can be called back");
            if ((Reserve(item) - now).TotalSeconds <= CancellationLimitSeconds) throw new ServerError(RETENTION, "too late to call the unit back");
            player.QueueBattle.Remove(item);
            var unit = player.Units.First(u => u.UnitId == (int)item["unit_id"]);
            var back = Return(player, unit, item, now, now - ParseDate((string)item["create_date"]));
            return new JObject { ["action_type"] = OpUnitReturn, ["queue"] = back.DeepClone() };
        }

        const int CancellationLimitSeconds = 60;    // LoginUserInfo.dispatch_cancellation_limit_time

        JObject Return(Player player, UnitState unit, JObject going, DateTime start, TimeSpan travel)
        {
            var home = player.Villages.First(v => v.Id == unit.VillageId);
            var back = BattleItem(player, OpUnitReturn, unit, home, home.X, home.Y, start, travel);
            back["from_x"] = going["target_x"];
            back["from_y"] = going["target_y"];
            unit.MoveType = OpUnitReturn;
            player.QueueBattle.Add(back);
            return back;
        }

        /// <summary>Charge item 26: a returning unit is home now, for its price in CP.</summary>
        JObject ReturnNow(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var item = player.QueueBattle.FirstOrDefault(q => (int)q["queue_id"] == (int?)args["queue_id"]);
            if (item == null || (int)item["operation_kind_id"] != OpUnitReturn) throw new ServerError(RETENTION, "no unit on its way home");
            Pay(player, 0, (int)ChargeItem(ChargeImmediateReturn)["price"]);
            player.QueueBattle.Remove(item);
            var unit = player.Units.First(u => u.UnitId == (int)item["unit_id"]);
            unit.MoveType = 0;
            return new JObject { ["unit"] = JUnit(unit), ["user_point"] = JUserPoint(player) };
        }

        /// <summary>Ends the battle and territory items whose time is up: an attack on free land takes it, units come home; territories change.</summary>
        void SettleMap(Player player)
        {
            var now = Clock();
            foreach (var item in player.QueueBattle.Where(q => Reserve(q) <= now).OrderBy(Reserve).ToList())
            {
                player.QueueBattle.Remove(item);
                var unit = player.Units.First(u => u.UnitId == (int)item["unit_id"]);
                var kind = (int)item["operation_kind_id"];
                if (kind == OpUnitReturn)
                {
                    unit.MoveType = 0;
                    continue;
                }
                int x = (int)item["target_x"], y = (int)item["target_y"];
                if (kind == OpAttack && PlaceAt(player.WorldId, x, y) == null)
                {
                    player.Villages.Add(Territory(player, x, y));
                }
                if (kind == OpAttack)
                {
                    player.UnreadReport++;    // the battle's report
                }
                Return(player, unit, item, Reserve(item), Reserve(item) - ParseDate((string)item["create_date"]));
            }
            foreach (var item in player.QueueTerritory.Where(q => Reserve(q) <= now).OrderBy(Reserve).ToList())
            {
                player.QueueTerritory.Remove(item);
                var village = player.Villages.First(v => v.Id == (int)item["village_id"]);
                switch ((int)item["operation_kind_id"])
                {
                    case OpLevelUp:
                        village.Level++;
                        break;
                    case OpTerritoryToVillage:
                        village.Type = TypeFort;
                        village.Facilities.Add(new FacilityState { PanelId = 1, FacilityId = VillageHall, Level = 1 });
                        player.Fame += (int)item["return_fame"];
                        break;
                    case OpVillageToTerritory:
                        village.Type = TypeTerritory;
                        village.Level = 1;
                        village.Facilities.Clear();
                        village.PanelPatternId = (int)TileMaster(Terrain(village.X, village.Y))["panel_pattern_id"];
                        break;
                    case OpRemoveTerritory:
                        player.Villages.Remove(village);
                        player.Units.RemoveAll(u => u.VillageId == village.Id);
                        player.Fame += (int)item["return_fame"];
                        break;
                }
            }
        }

        /// <summary>A new territory of the player (level 1) on a tile, with the panels of its terrain and a unit of its own, empty.</summary>
        public VillageState Territory(Player player, int x, int y)
        {
            var territory = new VillageState
            {
                Id = State.NextVillageId(), Name = player.Name + " Territory", X = x, Y = y, Type = TypeTerritory, Level = 1,
                PanelPatternId = (int)TileMaster(Terrain(x, y))["panel_pattern_id"],
            };
            player.Units.Add(new UnitState { UnitId = State.NextUnitId(), VillageId = territory.Id });
            return territory;
        }

        VillageState ArgTerritory(Player player, JObject args)
        {
            var village = ArgVillage(player, args);
            if (village.Type != TypeTerritory) throw new ServerError(RETENTION, village.Name + " is not a territory");
            if (player.QueueTerritory.Any(q => (int)q["village_id"] == village.Id)) throw new ServerError(RETENTION, village.Name + " is changing already");
            return village;
        }

        JObject TerritoryItem(Player player, int kind, VillageState village, TimeSpan time, int? returnFame)
        {
            var now = Clock();
            var item = new JObject
            {
                ["queue_id"] = nextQueueId++,
                ["create_date"] = Date(now),
                ["reserve_date"] = Date(now + time),
                ["operation_kind_id"] = kind,
                ["village_id"] = village.Id,
                ["map_tile_x"] = village.X,
                ["map_tile_y"] = village.Y,
                ["return_fame"] = returnFame,
                ["reload_time"] = null,
            };
            player.QueueTerritory.Add(item);
            return new JObject { ["action_type"] = kind, ["queue"] = item.DeepClone() };
        }

        JArray TerritoryLevels { get { return (JArray)Master.Data["small_masters"]["territory_level_master"]; } }

        /// <summary>The fame spent on a territory's levels above the first.</summary>
        int LevelFame(VillageState village)
        {
            return TerritoryLevels.Take(village.Level).Skip(1).Sum(l => (int)l["fame_required"]);
        }

        /// <summary>A territory's next level, for the fame it requires, after the level's time.</summary>
        JObject LevelUpTerritory(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var village = ArgTerritory(player, args);
            if (village.Level >= TerritoryLevels.Count) throw new ServerError(RETENTION, "the territory is at its highest level");
            var next = TerritoryLevels[village.Level];
            if (player.Fame < (int)next["fame_required"]) throw new ServerError(RETENTION, "not enough fame");
            player.Fame -= (int)next["fame_required"];
            return TerritoryItem(player, OpLevelUp, village, TimeSpan.FromSeconds((int)next["time_required"]), null);
        }

        /// <summary>A territory becomes a village (with a village hall) for the hall's gold, within the villages the total fame allows; its levels' fame comes back.</summary>
        JObject TerritoryToVillage(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var village = ArgTerritory(player, args);
            var fames = Master.Data["small_masters"]["require_fame_for_village_master"].Select(f => (int)f).ToList();
            var count = player.Villages.Count(v => v.Type == TypeFort) + player.QueueTerritory.Count(q => (int)q["operation_kind_id"] == OpTerritoryToVillage);
            if (count >= fames.Count) throw new ServerError(RETENTION, "no more villages can be made");
            if (player.FameTotal <= fames[count]) throw new ServerError(RETENTION, "not enough fame");
            var hall = Master.FacilityLevel(VillageHall, 1);
            player.Accrue(Clock());
            if (player.Money < (int)hall["build_cost"]["money"]) throw new ServerError(RETENTION, "not enough gold");
            player.Money -= (int)hall["build_cost"]["money"];
            return TerritoryItem(player, OpTerritoryToVillage, village, TimeSpan.FromSeconds((int)hall["time_required"]), LevelFame(village));
        }

        /// <summary>A village (not the home castle, nothing being built) becomes a territory after a while.</summary>
        JObject VillageToTerritory(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var village = ArgVillage(player, args);
            if (village.Type == 0 || village.Type == TypeTerritory) throw new ServerError(RETENTION, "only a village can become a territory");
            if (VillageQueue(player, village, false).Any()) throw new ServerError(RETENTION, "the village has constructions in progress");
            if (player.QueueTerritory.Any(q => (int)q["village_id"] == village.Id)) throw new ServerError(RETENTION, "the village is already changing");
            return TerritoryItem(player, OpVillageToTerritory, village, TimeSpan.FromMinutes(ChangeMinutes), null);
        }

        /// <summary>A territory is given up after a while; the fame of its levels comes back.</summary>
        JObject RemoveTerritory(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var village = ArgTerritory(player, args);
            return TerritoryItem(player, OpRemoveTerritory, village, TimeSpan.FromMinutes(ChangeMinutes), LevelFame(village));
        }

        /// <summary>Cancels the village's territory item: the fame or gold it took comes back.</summary>
        JObject CancelTerritory(JObject args)
        {
            var player = State.Session(args);
            Settle(player);
            var item = player.QueueTerritory.FirstOrDefault(q => (int)q["village_id"] == (int?)args["village_id"]);
            if (item == null) throw new ServerError(RETENTION, "nothing is changing there");
            player.QueueTerritory.Remove(item);
            var village = player.Villages.First(v => v.Id == (int)item["village_id"]);
            switch ((int)item["operation_kind_id"])
            {
                case OpLevelUp:
                    player.Fame += (int)TerritoryLevels[village.Level]["fame_required"];
                    break;
                case OpTerritoryToVillage:
                    player.Money += (int)Master.FacilityLevel(VillageHall, 1)["build_cost"]["money"];
                    break;
            }
            return new JObject { ["action_type"] = (int)item["operation_kind_id"], ["resource_status"] = JResourceStatus(player) };
        }
    }
}
