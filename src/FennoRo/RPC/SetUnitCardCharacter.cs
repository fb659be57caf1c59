/*
 * Holds a list of CardCharacter entries, written under card. Parse turns JSON text or JsonData
 * into the object.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class SetUnitCardCharacterResponse {
		public SetUnitCardCharacterResponse() {
		}

		public List<CardCharacter> Card { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"card\":{(Card != null ? $"[{string.Join(",", Card.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static SetUnitCardCharacterResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static SetUnitCardCharacterResponse Parse(JsonData jsonData) {
			return jsonData.Create((SetUnitCardCharacterResponse)null);
		}

	}
}
