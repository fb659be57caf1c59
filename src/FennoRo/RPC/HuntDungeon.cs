/*
 * Holds one QueueBattle under dungeon_queue. Parse turns JSON text into JsonData and hands it to
 * Create for this type.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class HuntDungeonResponse {
		public HuntDungeonResponse() {
		}

		public QueueBattle DungeonQueue { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"dungeon_queue\":{DungeonQueue.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static HuntDungeonResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		/// <summary>
		/// The cast null carries only the target type to Create.
		/// </summary>
		public static HuntDungeonResponse Parse(JsonData jsonData) {
			return jsonData.Create((HuntDungeonResponse)null);
		}

	}
}
