/*
 * An empty response type whose ToString always returns "{}". Parse accepts JSON text or an already
 * parsed JsonData tree.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class DissolveDuelResponse {
		public DissolveDuelResponse() {
		}

		public override string ToString() {
			string[] strings = {
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static DissolveDuelResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static DissolveDuelResponse Parse(JsonData jsonData) {
			return jsonData.Create((DissolveDuelResponse)null);
		}

	}
}
