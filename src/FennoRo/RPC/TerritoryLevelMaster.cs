/*
 * Holds one row of territory level data as four integers. SmallMasters keeps these rows in a list
 * and writes each one through ToJson. Parse and ParseList read them from JSON like the other RPC
 * types.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class TerritoryLevelMaster {
		public TerritoryLevelMaster() {
		}
		
		public TerritoryLevelMaster(int bonusMaterial, int bonusDefense, int fameRequired, int timeRequired) {
			this.BonusMaterial = bonusMaterial;
			this.BonusDefense = bonusDefense;
			this.FameRequired = fameRequired;
			this.TimeRequired = timeRequired;
		}
		
		//制圧地からの採取量
		public int BonusMaterial {
			get;
			set;
		}
		
		public int BonusDefense {
			get;
			set;
		}
		
		//制圧地制圧の必要名品数
		public int FameRequired {
			get;
			set;
		}
		
		//制圧の待機時間秒
		public int TimeRequired {
			get;
			set;
		}
		/// <summary>
		/// Keys come out as bonus_material, bonus_defense, fame_required, time_required; all four
		/// are plain ints, so no null branch is needed.
		/// </summary>
		public override String ToString() {
			var pairs = new String[] {
				"\"bonus_material\":" + this.BonusMaterial.ToJson(),
				"\"bonus_defense\":" + this.BonusDefense.ToJson(),
				"\"fame_required\":" + this.FameRequired.ToJson(),
				"\"time_required\":" + this.TimeRequired.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static TerritoryLevelMaster Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((TerritoryLevelMaster)null);
		}
		public static List<TerritoryLevelMaster> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<TerritoryLevelMaster>)null);
		}
	}
}
