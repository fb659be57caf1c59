/*
 * Defines two responses: one holds a list of MapTile entries, and the other holds a single map
 * tile info id string. Each writes itself as a JSON object in ToString and is rebuilt by its pair
 * of Parse overloads, going from text to JsonData to Create.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class GetMapResponse {
		public GetMapResponse() {
		}

		public List<MapTile> MapTile { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"map_tile\":{(MapTile != null ? $"[{string.Join(",", MapTile.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static GetMapResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static GetMapResponse Parse(JsonData jsonData) {
			return jsonData.Create((GetMapResponse)null);
		}

	}
	/// <summary>
	/// Its one field, map_tile_info_id, is a string id and is written without a null check.
	/// </summary>
	public class GetMapOutlineResponse {
		public GetMapOutlineResponse() {
		}

		public string MapTileInfoId { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"map_tile_info_id\":{MapTileInfoId.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static GetMapOutlineResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static GetMapOutlineResponse Parse(JsonData jsonData) {
			return jsonData.Create((GetMapOutlineResponse)null);
		}

	}
}
