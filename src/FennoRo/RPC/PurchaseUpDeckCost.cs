/*
 * Holds a message string and a LoginUserInfo, which ToString writes under message and
 * login_user_info. Parse builds the object from JSON text or a JsonData tree.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class PurchaseUpDeckCostResponse {
		public PurchaseUpDeckCostResponse() {
		}

		public string Message { get; set; }
		public LoginUserInfo LoginUserInfo { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"message\":{Message.ToJson()}",
				$"\"login_user_info\":{(LoginUserInfo).ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static PurchaseUpDeckCostResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static PurchaseUpDeckCostResponse Parse(JsonData jsonData) {
			// The typed null only tells Create which type to build.
			return jsonData.Create((PurchaseUpDeckCostResponse)null);
		}

	}
}
