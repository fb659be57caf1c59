/*
 * An empty response type: having no properties, its ToString always returns "{}", and both Parse
 * overloads end in the same JsonData Create call.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class AcquireRewardResponse {
		public AcquireRewardResponse() {
		}

		public override string ToString() {
			string[] strings = {
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static AcquireRewardResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static AcquireRewardResponse Parse(JsonData jsonData) {
			return jsonData.Create((AcquireRewardResponse)null);
		}

	}
}
