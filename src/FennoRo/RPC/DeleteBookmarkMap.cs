/*
 * Holds the integer id of a bookmark map, written under bookmark_map_id. Parse turns JSON text
 * into a JsonData tree and maps it onto this type.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class DeleteBookmarkMapResponse {
		public DeleteBookmarkMapResponse() {
		}

		public int BookmarkMapId { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"bookmark_map_id\":{BookmarkMapId.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static DeleteBookmarkMapResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static DeleteBookmarkMapResponse Parse(JsonData jsonData) {
			return jsonData.Create((DeleteBookmarkMapResponse)null);
		}

	}
}
