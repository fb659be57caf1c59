/*
 * Holds a message and a registered flag. ToString writes them as one JSON object, and Parse maps
 * JSON onto this type.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class RegisterDuelResponse {
		public RegisterDuelResponse() {
		}

		public string Message { get; set; }
		public bool Registered { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"message\":{Message.ToJson()}",
				$"\"registered\":{Registered.ToJson()}",
			};
			// Keys appear in array order: message, then registered.
			return "{" + string.Join(",", strings) + "}";
		}

		public static RegisterDuelResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static RegisterDuelResponse Parse(JsonData jsonData) {
			return jsonData.Create((RegisterDuelResponse)null);
		}

	}
}
