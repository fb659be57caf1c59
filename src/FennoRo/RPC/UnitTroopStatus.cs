/*
 * Sums up one unit type's troops, with an id, a movement value held as a double, total attack,
 * total destroy and troop count, and converts them to and from JSON like the other RPC types.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class UnitTroopStatus {
		public UnitTroopStatus() {
		}
		
		public UnitTroopStatus(int unitId, double unitMove, int totalAttack, int totalDestroy, int totalTroopCount) {
			this.UnitId = unitId;
			this.UnitMove = unitMove;
			this.TotalAttack = totalAttack;
			this.TotalDestroy = totalDestroy;
			this.TotalTroopCount = totalTroopCount;
		}
		
		//兵士タイプの固有ID
		public int UnitId {
			get;
			set;
		}
		
		/// <summary>
		/// UnitMove is the only double here, so it may carry a fraction while the other four
		/// properties hold whole numbers; ToString passes it through the same ToJson call.
		/// </summary>
		public double UnitMove {
			get;
			set;
		}
		
		public int TotalAttack {
			get;
			set;
		}
		
		public int TotalDestroy {
			get;
			set;
		}
		
		public int TotalTroopCount {
			get;
			set;
		}
		public override String ToString() {
			var pairs = new String[] {
				"\"unit_id\":" + this.UnitId.ToJson(),
				"\"unit_move\":" + this.UnitMove.ToJson(),
				"\"total_attack\":" + this.TotalAttack.ToJson(),
				"\"total_destroy\":" + this.TotalDestroy.ToJson(),
				"\"total_troop_count\":" + this.TotalTroopCount.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static UnitTroopStatus Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((UnitTroopStatus)null);
		}
		public static List<UnitTroopStatus> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<UnitTroopStatus>)null);
		}
	}
}
