/*
 * Holds a message string and a LoginUserInfo. ToString writes both as JSON keys, and Parse(string)
 * parses the text before delegating to Parse(JsonData).
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class PurchaseChargeItemResponse {
		public PurchaseChargeItemResponse() {
		}

		public string Message { get; set; }
		public LoginUserInfo LoginUserInfo { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"message\":{Message.ToJson()}",
				$"\"login_user_info\":{(LoginUserInfo).ToJson()}",
			};
			// The braces are added here, so each array entry is a bare "key":value fragment.
			return "{" + string.Join(",", strings) + "}";
		}

		public static PurchaseChargeItemResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static PurchaseChargeItemResponse Parse(JsonData jsonData) {
			return jsonData.Create((PurchaseChargeItemResponse)null);
		}

	}
}
