/*
 * Pairs an integer action type with a QueueTerritory. ToString emits them as JSON keys, and Parse
 * builds the object from JSON text or JsonData.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class VillageToTerritoryResponse {
		public VillageToTerritoryResponse() {
		}

		public int ActionType { get; set; }
		public QueueTerritory Queue { get; set; }

		public override string ToString() {
			// Neither fragment is null-checked; queue goes straight to its ToJson extension.
			string[] strings = {
				$"\"action_type\":{ActionType.ToJson()}",
				$"\"queue\":{Queue.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static VillageToTerritoryResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static VillageToTerritoryResponse Parse(JsonData jsonData) {
			return jsonData.Create((VillageToTerritoryResponse)null);
		}

	}
}
