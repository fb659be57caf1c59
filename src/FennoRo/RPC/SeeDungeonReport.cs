/*
 * An empty response type: with no properties, ToString always yields "{}". Parse goes from text
 * through JsonMapper.ToObject to Create.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class SeeDungeonReportResponse {
		public SeeDungeonReportResponse() {
		}

		public override string ToString() {
			string[] strings = {
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static SeeDungeonReportResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static SeeDungeonReportResponse Parse(JsonData jsonData) {
			return jsonData.Create((SeeDungeonReportResponse)null);
		}

	}
}
