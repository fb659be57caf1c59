/*
 * Holds a single BookmarkMap under bookmark_map. Parse rebuilds it from JSON text or JsonData.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class SetBookmarkMapResponse {
		public SetBookmarkMapResponse() {
		}

		public BookmarkMap BookmarkMap { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"bookmark_map\":{this.BookmarkMap.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static SetBookmarkMapResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static SetBookmarkMapResponse Parse(JsonData jsonData) {
			return jsonData.Create((SetBookmarkMapResponse)null);
		}

	}
}
