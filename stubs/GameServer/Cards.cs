// Stand-in for the game server (not the real server): the endpoints of cards, units and unions - the card list,
// protect and sell, troop production (train, cancel; a queue whose time is up adds its troops to the card), skill
// delete, a unit's cards, the deck-cost slots bought with CP, union level-up, skill add by union (odds, paid with SP
// or CP) and the skill stock. Chance (union results) is drawn from a seeded generator, so a run repeats.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public partial class GameServer
    {
        // what LoginUserInfo tells the client (union_skill_cost, delete_skill_cost, union_probability_charge)
        public const int UnionSkillCost = 10;
        public const int DeleteSkillCost = 10;
        public const int UnionProbabilityCharge = 10;
        /// <summary>Deck-cost slots a player may buy (addcost_status), each raising the card cost limit by 2.</summary>
        public const int DeckCostSlots = 2;
        const int MaxSkills = 3;
        const int MaxMaterials = 10;
        const int MaxTrainQueues = 10;
        const int TrainTroops = 505;    // QueueOperationKind.TrainTroops
        const int LearnSkillItem = 24;
        const int SkillStockItem = 27;

        // the draws of chance: union great success, skill learning
        readonly Random dice = new Random(11);

        int nextTroopQueueId = 1, nextStockId = 1;

        void RegisterCards()
        {
            Route("/card/card_character.php", CardCharacter);
            Route("/card/protect.php", ProtectCard);
            Route("/card/remove.php", SellCard);
            Route("/card/train_troop.php", TrainTroop);
            Route("/card/cancel_train_troop.php", CancelTrainTroop);
            Route("/card/delete_skill.php", DeleteSkill);
            Route("/unit/set.php", SetUnit);
            Route("/charge/up_deck_cost.php", UpDeckCost);
            Route("/union/levelup.php", UnionLevelUp);
            Route("/union/odds_add_skill.php", OddsAddSkill);
            Route("/union/add_skill.php", AddSkill);
            Route("/union/check_skillstock.php", CheckSkillStock);
            Route("/union/reserve_stock_skill.php", ReserveSkillStock);
            Route("/union/get_stock_skill.php", GetSkillStock);
            Route("/union/add_stock_skill.php", AddStockSkill);
        }

        static CardState Card(Player player, JToken cardId)
        {
            var card = cardId == null || cardId.Type == JTokenType.Null ? null : player.Cards.FirstOrDefault(c => c.CardId == (int)cardId);
            if (card == null) throw new ServerError(RETENTION, "You have no card " + cardId + ".");
            return card;
        }

        static List<CardState> Cards(Player player, JToken cardIds)
        {
            return (cardIds as JArray ?? new JArray()).Where(id => id.Type != JTokenType.Null).Select(id => Card(player, id)).Distinct().ToList();
        }

        static UnitState UnitOf(Player player, CardState card)
        {
            return player.Units.FirstOrDefault(u => u.FrontCardId == card.CardId || u.MiddleCardId == card.CardId || u.BackCardId == card.CardId);
        }

        static void RemoveFromUnits(Player player, CardState card)
        {
            foreach (var unit in player.Units)
            {
                if (unit.FrontCardId == card.CardId) unit.FrontCardId = null;
                if (unit.MiddleCardId == card.CardId) unit.MiddleCardId = null;
                if (unit.BackCardId == card.CardId) unit.BackCardId = null;
            }
        }

        static JObject TroopQueueOf(Player player, CardState card)
        {
            return player.QueueTroop.FirstOrDefault(q => (int)q["card_id"] == card.CardId && (int)q["operation_kind_id"] == TrainTroops);
        }

        JObject CardMaster(CardState card)
        {
            return Master.Card(card.CardNumber);
        }

        JObject RarityMaster(CardState card)
        {
            var rarity = (int)CardMaster(card)["rarity"];
            return Master.Data["small_masters"]["card_rarity_master"].Cast<JObject>().First(r => (int)r["rarity"] == rarity);
        }

        /// <summary>A card of a unit that is away (move_type other than 0) cannot do that.</summary>
        static void RefuseAway(Player player, CardState card, string what)
        {
            var unit = UnitOf(player, card);
            if (unit != null && unit.MoveType != 0) throw new ServerError(RETENTION, "The unit of that card is away; it cannot " + what + ".");
        }

        JObject JResourceSet(Player player)
        {
            player.Accrue(Clock());
            return new JObject { ["money"] = (int)player.Money, ["mana"] = (int)player.Mana, ["crystal"] = player.Crystal };
        }

        /// <summary>Ends the troop production whose time is up: the troops join their card.</summary>
        public void FinishTroopQueue(Player player)
        {
            var now = Clock();
            foreach (var queue in player.QueueTroop.Where(q => Reserve(q) <= now).ToList())
            {
                var card = player.Cards.FirstOrDefault(c => c.CardId == (int)queue["card_id"]);
                if (card != null) card.TroopCount += (int)queue["troop_count"];
                player.QueueTroop.Remove(queue);
            }
        }

        /// <summary>The deck-cost slots (addcost_status): a slot bought and still valid, or null.</summary>
        public JArray JAddcostStatus(Player player)
        {
            var now = Clock();
            return new JArray(Enumerable.Range(0, DeckCostSlots).Select(i =>
            {
                var slot = i < player.AddcostStatus.Count ? player.AddcostStatus[i] : null;
                return slot != null && ParseDate((string)slot["valid_date"]) > now ? slot.DeepClone() : null;
            }));
        }

        /// <summary>What the valid deck-cost slots add to every village's card cost limit.</summary>
        public int UpDeckCost(Player player)
        {
            return 2 * JAddcostStatus(player).Count(slot => slot.Type != JTokenType.Null);
        }

        JObject CardCharacter(JObject args)
        {
            var player = State.Session(args);
            FinishTroopQueue(player);
            var ids = (args["card_id"] as JArray ?? new JArray()).Where(id => id.Type != JTokenType.Null).Select(id => (int)id).ToList();
            var cards = ids.Count == 0 ? player.Cards : player.Cards.Where(c => ids.Contains(c.CardId));
            return new JObject { ["card"] = new JArray(cards.Select(JCard)) };
        }

        JObject ProtectCard(JObject args)
        {
            var player = State.Session(args);
            foreach (var card in Cards(player, args["card_id"]))
            {
                card.ProtectFlg = (bool)args["protect_flg"];
            }
            return new JObject();
        }

        /// <summary>Sells cards for their rarity's price in SP; a protected card, a duel card, a card of a unit away or a
        /// material-only card is refused, and the last card is kept.</summary>
        JObject SellCard(JObject args)
        {
            var player = State.Session(args);
            var cards = Cards(player, args["card_id"]);
            if (player.Cards.Count - cards.Count < 1) throw new ServerError(RETENTION, "You cannot sell your last card.");
            foreach (var card in cards)
            {
                if (card.ProtectFlg) throw new ServerError(RETENTION, "A protected card cannot be sold.");
                if (card.RegistDuel) throw new ServerError(RETENTION, "A card of the duel deck cannot be sold.");
                if ((bool?)CardMaster(card)["is_material"] == true) throw new ServerError(RETENTION, "A material card cannot be sold.");
                RefuseAway(player, card, "be sold");
            }
            foreach (var card in cards)
            {
                player.Sp += (int)RarityMaster(card)["price"];
                player.QueueTroop.Remove(TroopQueueOf(player, card));
                RemoveFromUnits(player, card);
                player.Cards.Remove(card);
            }
            return new JObject { ["user_point"] = JUserPoint(player), ["resource"] = JResourceSet(player) };
        }

        /// <summary>Trains troops for a card with mana: its rarity's mana and time by cost, per troop, within the room of
        /// its village (or of the roomiest village for a card in no unit) and the troop maximum.</summary>
        JObject TrainTroop(JObject args)
        {
            var player = State.Session(args);
            FinishTroopQueue(player);
            var card = Card(player, args["card_id"]);
            var count = (int?)args["train_count"] ?? 0;
            var master = CardMaster(card);
            var rarity = RarityMaster(card);
            var cost = (int)(double)master["cost"];
            if (count < 1) throw new ServerError(RETENTION, "Train at least one troop.");
            if ((bool?)master["is_material"] == true) throw new ServerError(RETENTION, "A material card trains no troops.");
            RefuseAway(player, card, "train troops");
            if (TroopQueueOf(player, card) != null) throw new ServerError(RETENTION, "That card is already training troops.");
            if (player.QueueTroop.Count(q => (int)q["operation_kind_id"] == TrainTroops) >= MaxTrainQueues) throw new ServerError(RETENTION, "The production queue is full.");
            var unit = UnitOf(player, card);
            var room = unit != null ? Room(player, player.Villages.First(v => v.Id == unit.VillageId)) : player.Villages.Max(v => v.TroopMax);
            room = Math.Min(room, (int)Master.Data["small_masters"]["train_troop_count_max"] - card.TroopCount);
            if (count > room) throw new ServerError(RETENTION, "There is room for " + Math.Max(room, 0) + " troops.");
            var mana = count * (int)rarity["required_mana_by_cost"][cost - 1];
            player.Accrue(Clock());
            if (player.Mana < mana) throw new ServerError(RETENTION, "Not enough mana (" + mana + " needed).");
            player.Mana -= mana;
            var now = Clock();
            var queue = new JObject
            {
                ["queue_id"] = nextTroopQueueId++,
                ["create_date"] = Date(now),
                ["reserve_date"] = Date(now.AddSeconds(count * (int)rarity["required_time_by_cost"][cost - 1])),
                ["operation_kind_id"] = TrainTroops,
                ["card_id"] = card.CardId,
                ["troop_count"] = count,
                ["reload_time"] = null,
            };
            player.QueueTroop.Add(queue);
            return new JObject { ["action_type"] = TrainTroops, ["queue"] = queue.DeepClone() };
        }

        /// <summary>The troops of cards with those in production for them.</summary>
        static int Troops(Player player, IEnumerable<CardState> cards)
        {
            return cards.Sum(c => c.TroopCount + ((int?)TroopQueueOf(player, c)?["troop_count"] ?? 0));
        }

        /// <summary>The troops a village still houses: its maximum less the troops of its units' cards.</summary>
        static int Room(Player player, VillageState village)
        {
            var cards = player.Units.Where(u => u.VillageId == village.Id).SelectMany(CardIds).Where(id => id != null).Select(id => Card(player, id));
            return village.TroopMax - Troops(player, cards);
        }

        /// <summary>Stops a production and gives its mana back, up to the mana maximum.</summary>
        JObject CancelTrainTroop(JObject args)
        {
            var player = State.Session(args);
            FinishTroopQueue(player);
            var queue = player.QueueTroop.FirstOrDefault(q => (int)q["queue_id"] == ((int?)args["queue_id"] ?? 0));
            if (queue == null) throw new ServerError(RETENTION, "That production has ended.");
            var card = Card(player, queue["card_id"]);
            var cost = (int)(double)CardMaster(card)["cost"];
            player.Accrue(Clock());
            player.Mana = Math.Min(player.MaxMana, player.Mana + (int)queue["troop_count"] * (int)RarityMaster(card)["required_mana_by_cost"][cost - 1]);
            player.QueueTroop.Remove(queue);
            return new JObject { ["action_type"] = TrainTroops, ["resource_status"] = JResourceStatus(player) };
        }

        /// <summary>Deletes the second or third skill of a card for SP.</summary>
        JObject DeleteSkill(JObject args)
        {
            var player = State.Session(args);
            var card = Card(player, args["card_id"]);
            var index = card.Skills.FindIndex(s => s.SkillId == ((int?)args["skill_id"] ?? 0));
            if (index < 0) throw new ServerError(RETENTION, "The card has no such skill.");
            if (index == 0) throw new ServerError(RETENTION, "The first skill of a card cannot be deleted.");
            RefuseAway(player, card, "lose a skill");
            Pay(player, DeleteSkillCost, 0);
            card.Skills.RemoveAt(index);
            return new JObject();
        }

        /// <summary>Sets the three cards of a unit (null: none); a card leaves any other unit. The village's units must stay
        /// within its card cost limit (with the deck-cost slots) and its troops.</summary>
        JObject SetUnit(JObject args)
        {
            var player = State.Session(args);
            FinishTroopQueue(player);
            var unit = player.Units.FirstOrDefault(u => u.UnitId == ((int?)args["unit_id"] ?? 0) && u.VillageId == ((int?)args["village_id"] ?? 0));
            if (unit == null) throw new ServerError(RETENTION, "No such unit in that village.");
            if (unit.MoveType != 0) throw new ServerError(RETENTION, "The unit is away; its cards cannot change.");
            var ids = (args["card_id"] as JArray ?? new JArray()).Select(id => (int?)id).Concat(new int?[3]).Take(3).ToList();
            var cards = ids.Select(id => id == null ? null : Card(player, id)).ToList();
            if (cards.Where(c => c != null).Distinct().Count() != cards.Count(c => c != null)) throw new ServerError(RETENTION, "A card is set twice.");
            if (cards.Any(c => c != null && (bool?)CardMaster(c)["is_material"] == true)) throw new ServerError(RETENTION, "A material card cannot join a unit.");
            var chosen = cards.Where(c => c != null).ToList();
            var village = player.Villages.First(v => v.Id == unit.VillageId);
            var inVillage = player.Units.Where(u => u.VillageId == village.Id && u != unit).SelectMany(CardIds)
                .Where(id => id != null && !ids.Contains(id)).Select(id => Card(player, id)).Concat(chosen).ToList();
            if (inVillage.Sum(c => (double)CardMaster(c)["cost"]) > village.CostLimit + UpDeckCost(player) || Troops(player, inVillage) > village.TroopMax)
            {
                throw new ServerError(RETENTION, "The cards are over the cost or the troops of the village.");
            }
            chosen.ForEach(c => RemoveFromUnits(player, c));
            unit.FrontCardId = ids[0];
            unit.MiddleCardId = ids[1];
            unit.BackCardId = ids[2];
            return new JObject { ["card"] = new JArray(chosen.Select(JCard)) };
        }

        /// <summary>Buys (or extends) a deck-cost slot with CP for the item's days, not past the world's end.</summary>
        JObject UpDeckCost(JObject args)
        {
            var player = State.Session(args);
            var item = ChargeItem((int?)args["charge_item_id"] ?? 0);
            var index = (int?)args["up_deck_cost_index"] ?? 0;
            if (index < 1 || index > DeckCostSlots || item["valid_days"].Type == JTokenType.Null) throw new ServerError(RETENTION, "No such deck-cost slot.");
            var slots = JAddcostStatus(player);
            var from = slots[index - 1].Type == JTokenType.Null ? Clock() : ParseDate((string)slots[index - 1]["valid_date"]);
            var until = from.AddDays((int)item["valid_days"]);
            if (until > State.World(player.WorldId).End) throw new ServerError(RETENTION, "The slot would outlast the world.");
            Pay(player, 0, (int)item["price"]);
            slots[index - 1] = new JObject { ["charge_group_id"] = item["group_id"], ["valid_date"] = Date(until) };
            player.AddcostStatus = slots.Select(slot => slot as JObject).ToList();
            return new JObject { ["message"] = null, ["login_user_info"] = JLoginUserInfo(player) };
        }

        /// <summary>The SP a union level-up costs per material, by the base card's union count (union_cost_master).</summary>
        int UnionLevelUpCost(CardState card)
        {
            var cost = 0;
            foreach (var union in Master.Data["small_masters"]["union_cost_master"])
            {
                cost = (int)union["cost"];
                if ((int)union["count"] > card.UnionCount) break;
            }
            return cost;
        }

        static void RefuseMaterial(Player player, CardState card)
        {
            if (card.ProtectFlg) throw new ServerError(RETENTION, "A protected card cannot be a material.");
            if (card.RegistDuel) throw new ServerError(RETENTION, "A card of the duel deck cannot be a material.");
            if (TroopQueueOf(player, card) != null) throw new ServerError(RETENTION, "A card training troops cannot be a material.");
            RefuseAway(player, card, "be a material");
        }

        /// <summary>Union level-up: the materials raise the base card's status (by their own and their rarity's union bonus,
        /// up to the limit), its skills' experience and its union count; a fitting material breaks its limit. A great
        /// success (one draw in ten) doubles the gain. The materials are used up; the SP cost is paid per material.</summary>
        JObject UnionLevelUp(JObject args)
        {
            var player = State.Session(args);
            FinishTroopQueue(player);
            var card = Card(player, args["base_card_id"]);
            var materials = Cards(player, args["material_card_id"]);
            if (materials.Count == 0) throw new ServerError(RETENTION, "Choose a material card.");
            if (materials.Count > MaxMaterials) throw new ServerError(RETENTION, "At most " + MaxMaterials + " materials.");
            if (materials.Contains(card)) throw new ServerError(RETENTION, "The base card cannot be its own material.");
            materials.ForEach(m => RefuseMaterial(player, m));
            Pay(player, UnionLevelUpCost(card) * materials.Count, 0);

            var master = CardMaster(card);
            var great = dice.NextDouble() < 0.1;
            foreach (var material in materials)
            {
                var materialMaster = CardMaster(material);
                var targets = materialMaster["limit_break_target_rarity"] as JArray;
                if (targets != null && targets.Any(r => (int)r == (int)master["rarity"]) && (double)materialMaster["cost"] >= (double)master["cost"]
                    && ((int?)materialMaster["limit_break_target_element"] ?? (int)master["element"]) == (int)master["element"])
                {
                    card.LimitBreakLevel = Math.Min(card.LimitBreakLevel + 1, (int?)master["limit_break_max_level"] ?? 0);
                }
                var bonus = (double)RarityMaster(material)["union_bonus"] * 0.1 * (great ? 2 : 1);
                for (var i = 0; i < 6; i++)
                {
                    var limit = (double)master["limit_status"][i] + card.LimitBreakLevel * ((double?)(master["limit_break"] as JArray)?[i] ?? 0);
                    card.Status[i + 1] = Math.Max(card.Status[i + 1], Math.Min(limit, card.Status[i + 1] + Math.Floor((double)materialMaster["base_status"][i] * bonus)));
                }
                foreach (var skill in card.Skills)
                {
                    var exp = material.Skills.Any(s => s.SkillId == skill.SkillId) ? 200 : 100;
                    GainExp(skill, exp * (great ? 2 : 1));
                }
                RemoveFromUnits(player, material);
                player.Cards.Remove(material);
            }
            card.Status[0] = card.Status[1];
            card.UnionCount += materials.Count;
            return new JObject
            {
                ["card"] = JCard(card),
                ["result_type"] = great ? 2 : 1,
                ["help_message"] = "A material that shares a skill with the base card gives that skill twice the experience.",
                ["alliance_level"] = State.Alliance(player.AllianceId) != null ? 1 : 0,
                ["resource"] = JResourceSet(player),
            };
        }

        /// <summary>Adds experience; the level is one more than the thresholds (skill_mst exp) reached, and stops at the last.</summary>
        void GainExp(SkillState skill, int exp)
        {
            var thresholds = Master.Data["skill_mst"].First(s => (int)s["skill_id"] == skill.SkillId)["exp"].Select(x => (int)x).ToList();
            skill.Exp = Math.Min(skill.Exp + exp, thresholds.Last());
            skill.Level = Math.Max(skill.Level, 1 + thresholds.Count(t => t <= skill.Exp));
        }

        /// <summary>The material's skills that the base card lacks, and the chance of learning each (50% over its level).</summary>
        List<JObject> Odds(CardState card, CardState material)
        {
            if (card.Skills.Count >= MaxSkills) throw new ServerError(RETENTION, "The card already has " + MaxSkills + " skills.");
            return material.Skills.Where(s => card.Skills.All(k => k.SkillId != s.SkillId))
                .Select(s => new JObject { ["skill_id"] = s.SkillId, ["probability"] = Math.Round(50.0 / s.Level, 1) }).ToList();
        }

        JObject OddsAddSkill(JObject args)
        {
            var player = State.Session(args);
            return new JObject { ["skill"] = new JArray(Odds(Card(player, args["base_card_id"]), Card(player, args["material_card_id"]))) };
        }

        /// <summary>Skill add by union: the base card learns the material's skill at its level with the odds' chance (raised
        /// by union_probability_charge percent when paid with CP); a tenth of that chance is a great success, a level
        /// more. The material is used up either way.</summary>
        JObject AddSkill(JObject args)
        {
            var player = State.Session(args);
            FinishTroopQueue(player);
            var card = Card(player, args["base_card_id"]);
            var material = Card(player, args["material_card_id"]);
            if (card == material) throw new ServerError(RETENTION, "The base card cannot be its own material.");
            var odds = Odds(card, material).FirstOrDefault(o => (int)o["skill_id"] == ((int?)args["skill_id"] ?? 0));
            if (odds == null) throw new ServerError(RETENTION, "That skill cannot be learned from this material.");
            RefuseMaterial(player, material);
            var charge = (bool?)args["charge_flg"] == true;
            var chance = (double)odds["probability"];
            if (charge)
            {
                Pay(player, 0, (int)ChargeItem(LearnSkillItem)["price"]);
                chance += chance * UnionProbabilityCharge * 0.01;
            }
            else
            {
                Pay(player, UnionSkillCost, 0);
            }
            var draw = dice.NextDouble() * 100;
            var result = draw < chance / 10 ? 2 : draw < chance ? 1 : 0;
            if (result > 0)
            {
                var level = material.Skills.First(s => s.SkillId == (int)odds["skill_id"]).Level;
                card.Skills.Add(new SkillState { SkillId = (int)odds["skill_id"], Level = level + (result == 2 ? 1 : 0) });
            }
            RemoveFromUnits(player, material);
            player.Cards.Remove(material);
            return new JObject { ["card"] = JCard(card), ["result_type"] = result, ["help_message"] = "", ["resource"] = JResourceSet(player) };
        }

        /// <summary>The skill as it would go to the stock, and the stock's size.</summary>
        JObject CheckSkillStock(JObject args)
        {
            var player = State.Session(args);
            var skill = StockableSkill(Card(player, args["card_id"]), (int?)args["skill_id"] ?? 0);
            return new JObject
            {
                ["skill"] = JSkill(skill),
                ["warning_message"] = "The skill leaves the card and waits in the stock until a card learns it.",
                ["stock_quantity"] = player.SkillStock.Count,
            };
        }

        static SkillState StockableSkill(CardState card, int skillId)
        {
            var index = card.Skills.FindIndex(s => s.SkillId == skillId);
            if (index < 0) throw new ServerError(RETENTION, "The card has no such skill.");
            if (index == 0) throw new ServerError(RETENTION, "The first skill of a card cannot go to the stock.");
            return card.Skills[index];
        }

        static JObject JSkill(SkillState skill)
        {
            return new JObject { ["skill_id"] = skill.SkillId, ["skill_level"] = skill.Level, ["skill_exp"] = skill.Exp };
        }

        /// <summary>Moves a card's skill to the stock for the stock item's CP, up to the stock limit.</summary>
        JObject ReserveSkillStock(JObject args)
        {
            var player = State.Session(args);
            var card = Card(player, args["card_id"]);
            var skill = StockableSkill(card, (int?)args["skill_id"] ?? 0);
            RefuseAway(player, card, "lose a skill");
            if (player.SkillStock.Count >= (int)Master.Data["small_masters"]["skill_stock_limit"]) throw new ServerError(RETENTION, "The skill stock is full.");
            Pay(player, 0, (int)ChargeItem(SkillStockItem)["price"]);
            card.Skills.Remove(skill);
            player.SkillStock.Add(new JObject { ["stock_id"] = nextStockId++, ["skill"] = JSkill(skill) });
            return new JObject { ["user_point"] = JUserPoint(player), ["cards"] = new JArray(JCard(card)) };
        }

        JObject GetSkillStock(JObject args)
        {
            return new JObject { ["skill_stock"] = new JArray(State.Session(args).SkillStock.Select(s => s.DeepClone())) };
        }

        /// <summary>A card learns a skill of the stock, which leaves it: a card with room that lacks the skill.</summary>
        JObject AddStockSkill(JObject args)
        {
            var player = State.Session(args);
            var card = Card(player, args["card_id"]);
            var stock = player.SkillStock.FirstOrDefault(s => (int)s["stock_id"] == ((int?)args["stock_id"] ?? 0));
            if (stock == null) throw new ServerError(RETENTION, "That skill is no longer in the stock.");
            var skillId = (int)stock["skill"]["skill_id"];
            if (card.Skills.Count >= MaxSkills) throw new ServerError(RETENTION, "The card already has " + MaxSkills + " skills.");
            if (card.Skills.Any(s => s.SkillId == skillId)) throw new ServerError(RETENTION, "The card already has that skill.");
            card.Skills.Add(new SkillState { SkillId = skillId, Level = (int)stock["skill"]["skill_level"], Exp = (int)stock["skill"]["skill_exp"] });
            player.SkillStock.Remove(stock);
            return new JObject { ["cards"] = new JArray(JCard(card)) };
        }
    }
}
