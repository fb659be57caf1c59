/*
 * Pairs an integer action type with a QueueTerritory. ToString writes both as JSON, and Parse
 * reads them back through JsonMapper.ToObject and Create.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class RemoveTerritoryResponse {
		public RemoveTerritoryResponse() {
		}

		public int ActionType { get; set; }
		public QueueTerritory Queue { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"action_type\":{ActionType.ToJson()}",
				$"\"queue\":{Queue.ToJson()}",
			};
			// The fragments are comma-joined, so the two entries come out with one comma between
			// them and no trailing comma.
			return "{" + string.Join(",", strings) + "}";
		}

		public static RemoveTerritoryResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static RemoveTerritoryResponse Parse(JsonData jsonData) {
			return jsonData.Create((RemoveTerritoryResponse)null);
		}

	}
}
