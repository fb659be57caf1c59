/*
 * Wraps one UserPoint value, which ToString writes under the user_point key. Parse(string) parses
 * the text and hands the JsonData to the second overload.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class ChargeCPResponse {
		public ChargeCPResponse() {
		}

		public UserPoint UserPoint { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"user_point\":{(UserPoint).ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static ChargeCPResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static ChargeCPResponse Parse(JsonData jsonData) {
			// The cast null passes no value, only the type Create is asked to build.
			return jsonData.Create((ChargeCPResponse)null);
		}

	}
}
