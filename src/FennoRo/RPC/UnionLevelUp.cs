/*
 * Holds a CardCharacter, a result type, a help message, an alliance level and a ResourceSet.
 * ToString writes all five as JSON, and Parse reads them back through JsonMapper.ToObject and
 * Create.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class UnionLevelUpResponse {
		public UnionLevelUpResponse() {
		}

		public CardCharacter Card { get; set; }
		public int ResultType { get; set; }
		public string HelpMessage { get; set; }
		public int AllianceLevel { get; set; }
		public ResourceSet Resource { get; set; }

		public override string ToString() {
			// Fragments follow declaration order, so alliance_level sits between help_message and
			// resource. None of them is null-checked.
			string[] strings = {
				$"\"card\":{Card.ToJson()}",
				$"\"result_type\":{ResultType.ToJson()}",
				$"\"help_message\":{HelpMessage.ToJson()}",
				$"\"alliance_level\":{AllianceLevel.ToJson()}",
				$"\"resource\":{Resource.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static UnionLevelUpResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static UnionLevelUpResponse Parse(JsonData jsonData) {
			return jsonData.Create((UnionLevelUpResponse)null);
		}

	}
}
