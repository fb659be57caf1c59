/*
 * Bundles several master tables into one object: six lists, two integer limits and one nested
 * ReduceTimeDungeonHuntMaster. Parse builds the whole object from a single JSON object through
 * JsonMapper and Create. ToString writes it back with snake_case keys, in the same order as the
 * constructor parameters.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using LitJson.Solleren;

	public class SmallMasters {
		public SmallMasters() {
		}
		
		/// <summary>
		/// The lists are stored as given, not copied, so the caller and this object share them and
		/// later changes made through either are seen by both.
		/// </summary>
		public SmallMasters(List<TerritoryLevelMaster> territoryLevelMaster, List<CombatPowerRankMaster> combatPowerRankMaster, List<UnionCostMaster> unionCostMaster, List<CardRarityMaster> cardRarityMaster, List<int> requireFameForVillageMaster, List<ElementCompatibility> elementCompatibilityMaster, int trainTroopCountMax, ReduceTimeDungeonHuntMaster reduceTimeDungeonHuntMaster, int skillStockLimit) {
			this.TerritoryLevelMaster = territoryLevelMaster;
			this.CombatPowerRankMaster = combatPowerRankMaster;
			this.UnionCostMaster = unionCostMaster;
			this.CardRarityMaster = cardRarityMaster;
			this.RequireFameForVillageMaster = requireFameForVillageMaster;
			this.ElementCompatibilityMaster = elementCompatibilityMaster;
			this.TrainTroopCountMax = trainTroopCountMax;
			this.ReduceTimeDungeonHuntMaster = reduceTimeDungeonHuntMaster;
			this.SkillStockLimit = skillStockLimit;
		}
		
		//領土マスター
		public List<TerritoryLevelMaster> TerritoryLevelMaster {
			get;
			set;
		}
		
		//combat_power_rank_master
		public List<CombatPowerRankMaster> CombatPowerRankMaster {
			get;
			set;
		}
		
		//card_union_costマスター
		public List<UnionCostMaster> UnionCostMaster {
			get;
			set;
		}
		
		//カードレアリティマスター
		public List<CardRarityMaster> CardRarityMaster {
			get;
			set;
		}
		
		public List<int> RequireFameForVillageMaster {
			get;
			set;
		}
		
		//相性の良いエレメントと、逆に相性が悪いエレメント
		public List<ElementCompatibility> ElementCompatibilityMaster {
			get;
			set;
		}
		
		//兵舎訓練時、1回で許される訓練数の最大数
		public int TrainTroopCountMax {
			get;
			set;
		}
		
		//ダンジョン広場の時間減少マスター
		public ReduceTimeDungeonHuntMaster ReduceTimeDungeonHuntMaster {
			get;
			set;
		}
		
		//スキルストック購入可能数
		public int SkillStockLimit {
			get;
			set;
		}
		public override String ToString() {
			// Each of the six lists becomes a JSON array by mapping every element through ToJson
			// and joining with commas inside brackets: a list of two ints gives "[" + first + ","
			// + second + "]", and an empty list gives []. All six must be non-null, because Select
			// on a null list throws ArgumentNullException.
			var pairs = new String[] {
				"\"territory_level_master\":[" + String.Join(",", this.TerritoryLevelMaster.Select(i => i.ToJson()).ToArray()) + "]",
				"\"combat_power_rank_master\":[" + String.Join(",", this.CombatPowerRankMaster.Select(i => i.ToJson()).ToArray()) + "]",
				"\"union_cost_master\":[" + String.Join(",", this.UnionCostMaster.Select(i => i.ToJson()).ToArray()) + "]",
				"\"card_rarity_master\":[" + String.Join(",", this.CardRarityMaster.Select(i => i.ToJson()).ToArray()) + "]",
				"\"require_fame_for_village_master\":[" + String.Join(",", this.RequireFameForVillageMaster.Select(i => i.ToJson()).ToArray()) + "]",
				"\"element_compatibility_master\":[" + String.Join(",", this.ElementCompatibilityMaster.Select(i => i.ToJson()).ToArray()) + "]",
				"\"train_troop_count_max\":" + this.TrainTroopCountMax.ToJson(),
				"\"reduce_time_dungeon_hunt_master\":" + this.ReduceTimeDungeonHuntMaster.ToJson(),
				"\"skill_stock_limit\":" + this.SkillStockLimit.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static SmallMasters Parse(String json) {
			// Expects one JSON object; the SmallMasters-typed null steers Create to the
			// single-object overload.
			var data = JsonMapper.ToObject(json);
			return data.Create((SmallMasters)null);
		}
		public static List<SmallMasters> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<SmallMasters>)null);
		}
	}
}
