/*
 * Holds a list of DelayQueue entries and an optional reload time. ToString writes both as JSON,
 * and Parse rebuilds the object from JSON text or JsonData.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class GetDelayQueueResponse {
		public GetDelayQueueResponse() {
		}

		public List<DelayQueue> Queue { get; set; }
		public int? ReloadTime { get; set; }

		public override string ToString() {
			// Both keys are always written: a null Queue or a ReloadTime with no value becomes the
			// literal null.
			string[] strings = {
				$"\"queue\":{(Queue != null ? $"[{string.Join(",", Queue.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
				$"\"reload_time\":{(ReloadTime.HasValue ? ReloadTime.ToJson() : "null")}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static GetDelayQueueResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static GetDelayQueueResponse Parse(JsonData jsonData) {
			return jsonData.Create((GetDelayQueueResponse)null);
		}

	}
}
