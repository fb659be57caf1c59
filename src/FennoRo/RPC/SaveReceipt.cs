/*
 * Holds an integer save state plus two optional name strings. ToString writes all three as JSON,
 * and Parse maps JSON text or JsonData onto the type.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class SaveReceiptResponse {
		public SaveReceiptResponse() {
		}

		public int SaveState { get; set; }
		public string CompletedUserName { get; set; }
		public string CompletedWorldName { get; set; }

		public override string ToString() {
			// Both name strings are null-checked and written as the literal null when unset, while
			// save_state, an int, always has a value.
			string[] strings = {
				$"\"save_state\":{SaveState.ToJson()}",
				$"\"completed_user_name\":{(CompletedUserName != null ? CompletedUserName.ToJson() : "null")}",
				$"\"completed_world_name\":{(CompletedWorldName != null ? CompletedWorldName.ToJson() : "null")}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static SaveReceiptResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static SaveReceiptResponse Parse(JsonData jsonData) {
			return jsonData.Create((SaveReceiptResponse)null);
		}

	}
}
