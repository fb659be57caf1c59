/*
 * Holds a CardCharacter, an integer result type, a help message and a ResourceSet. ToString writes
 * all four as one JSON object, and Parse rebuilds the type from JSON.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class UnionAddSkillResponse {
		public UnionAddSkillResponse() {
		}

		public CardCharacter Card { get; set; }
		public int ResultType { get; set; }
		public string HelpMessage { get; set; }
		public ResourceSet Resource { get; set; }

		public override string ToString() {
			// None of the four fragments is null-checked; each value goes straight to its ToJson
			// extension.
			string[] strings = {
				$"\"card\":{Card.ToJson()}",
				$"\"result_type\":{ResultType.ToJson()}",
				$"\"help_message\":{HelpMessage.ToJson()}",
				$"\"resource\":{Resource.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static UnionAddSkillResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static UnionAddSkillResponse Parse(JsonData jsonData) {
			return jsonData.Create((UnionAddSkillResponse)null);
		}

	}
}
