/*
 * Pairs an integer action type with a QueueTerritory. ToString writes both into one JSON object,
 * and Parse reads that shape back through Create.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class TerritoryToVillageResponse {
		public TerritoryToVillageResponse() {
		}

		public int ActionType { get; set; }
		public QueueTerritory Queue { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"action_type\":{ActionType.ToJson()}",
				$"\"queue\":{Queue.ToJson()}",
			};
			// The two fragments are joined by a single comma inside the braces.
			return "{" + string.Join(",", strings) + "}";
		}

		public static TerritoryToVillageResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static TerritoryToVillageResponse Parse(JsonData jsonData) {
			return jsonData.Create((TerritoryToVillageResponse)null);
		}

	}
}
