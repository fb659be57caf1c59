/*
 * Holds a list of queued battles and a UserPoint. ToString writes both as a JSON object, and Parse
 * rebuilds it from text or JsonData.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class ReduceTimeDungeonHuntResponse {
		public ReduceTimeDungeonHuntResponse() {
		}

		public List<QueueBattle> DungeonQueues { get; set; }
		public UserPoint UserPoint { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"dungeon_queues\":{(DungeonQueues != null ? $"[{string.Join(",", DungeonQueues.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
				$"\"user_point\":{(UserPoint).ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static ReduceTimeDungeonHuntResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static ReduceTimeDungeonHuntResponse Parse(JsonData jsonData) {
			return jsonData.Create((ReduceTimeDungeonHuntResponse)null);
		}

	}
}
