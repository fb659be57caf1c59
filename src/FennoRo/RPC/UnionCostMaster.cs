/*
 * Holds a card count and a cost; SmallMasters stores a list of these rows under union_cost_master.
 * Parse, ParseList and ToString follow the same JSON round trip as the other RPC types.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class UnionCostMaster {
		public UnionCostMaster() {
		}
		
		public UnionCostMaster(int count, int cost) {
			this.Count = count;
			this.Cost = cost;
		}
		
		//進化に使ったカードの枚数
		public int Count {
			get;
			set;
		}
		
		//レアリティ進化に必要なコスト
		public int Cost {
			get;
			set;
		}
		/// <summary>
		/// Writes count before cost; both are ints, so the output always holds two numeric pairs.
		/// </summary>
		public override String ToString() {
			var pairs = new String[] {
				"\"count\":" + this.Count.ToJson(),
				"\"cost\":" + this.Cost.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static UnionCostMaster Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((UnionCostMaster)null);
		}
		public static List<UnionCostMaster> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<UnionCostMaster>)null);
		}
	}
}
