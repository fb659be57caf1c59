/*
 * Holds a list of BookmarkMap entries, which ToString writes as a JSON array under bookmark_map.
 * Parse rebuilds the object from JSON text or JsonData.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class GetBookmarkMapResponse {
		public GetBookmarkMapResponse() {
		}

		public List<BookmarkMap> BookmarkMap { get; set; }

		public override string ToString() {
			// A null list becomes the literal null. An empty list gives "bookmark_map":[] because
			// string.Join over no items returns an empty string.
			string[] strings = {
				$"\"bookmark_map\":{(BookmarkMap != null ? $"[{string.Join(",", BookmarkMap.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static GetBookmarkMapResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static GetBookmarkMapResponse Parse(JsonData jsonData) {
			return jsonData.Create((GetBookmarkMapResponse)null);
		}

	}
}
