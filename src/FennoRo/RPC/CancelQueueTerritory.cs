/*
 * Carries an integer action type and a ResourceStatus. ToString writes them as a JSON object, and
 * Parse reads one back through JsonMapper.ToObject and then Create.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class CancelQueueTerritoryResponse {
		public CancelQueueTerritoryResponse() {
		}

		public int ActionType { get; set; }
		public ResourceStatus ResourceStatus { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"action_type\":{ActionType.ToJson()}",
				$"\"resource_status\":{(ResourceStatus).ToJson()}",
			};
			// Keys keep the array order, so action_type comes before resource_status.
			return "{" + string.Join(",", strings) + "}";
		}

		public static CancelQueueTerritoryResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static CancelQueueTerritoryResponse Parse(JsonData jsonData) {
			return jsonData.Create((CancelQueueTerritoryResponse)null);
		}

	}
}
