/*
 * Holds a list of Dungeon entries, hunting unit counts, a message, report results and queued
 * battles. ToString writes them as one JSON object, and Parse reads it back through
 * JsonMapper.ToObject and Create.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class GetDungeonResponse {
		public GetDungeonResponse() {
		}

		public List<Dungeon> Dungeon { get; set; }
		public int HuntingUnitMaxNum { get; set; }
		public int HuntingUnitNum { get; set; }
		public string Message { get; set; }
		public List<DungeonReport> Results { get; set; }
		public List<QueueBattle> DungeonQueues { get; set; }

		public override string ToString() {
			// dungeon and message are written without a null check, so Dungeon must be non-null
			// for Select to run. results and dungeon_queues fall back to null.
			string[] strings = {
				$"\"dungeon\":[{string.Join(",", Dungeon.Select(i => JsonExtensions.ToJson(i)).ToArray())}]",
				$"\"hunting_unit_max_num\":{HuntingUnitMaxNum.ToJson()}",
				$"\"hunting_unit_num\":{HuntingUnitNum.ToJson()}",
				$"\"message\":{Message.ToJson()}",
				$"\"results\":{(Results != null ? $"[{string.Join(",", Results.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
				$"\"dungeon_queues\":{(DungeonQueues != null ? $"[{string.Join(",", DungeonQueues.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static GetDungeonResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static GetDungeonResponse Parse(JsonData jsonData) {
			return jsonData.Create((GetDungeonResponse)null);
		}

	}
}
