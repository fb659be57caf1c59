/*
 * Stores a named bookmark that points at a map position, holding an ID, a name and integer x and y
 * coordinates. ToString emits the four values as a JSON object. Parse or ParseList rebuild one
 * bookmark, or a list of them, from JSON text via LitJson.Solleren and JsonExtensions.Create.
 */
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{
#pragma warning disable 642, 219, 168, 3021


    /// <summary>
    /// ブックマーク情報
    /// </summary>
    public class BookmarkMap
    {




        /// <summary>
        /// A bookmark made with this constructor has a null name and zero coordinates until its
        /// properties are set.
        /// </summary>
        public BookmarkMap()
        {
        }
        public BookmarkMap(int bookmarkMapId, string bookmarkMapName, int mapX, int mapY)
        {
            BookmarkMapId = bookmarkMapId;
            BookmarkMapName = bookmarkMapName;
            MapX = mapX;
            MapY = mapY;
        }

        /// <summary>
        /// ブックマークマップID
        /// </summary>
        public int BookmarkMapId { get; set; }

        /// <summary>
        /// ブックマークマップ名
        /// </summary>
        public string BookmarkMapName { get; set; }

        /// <summary>
        /// ブックマークマップのx座標
        /// </summary>
        public int MapX { get; set; }

        /// <summary>
        /// ブックマークマップのy座標
        /// </summary>
        public int MapY { get; set; }

        public override string ToString() {
            // All four values, including the string name, go through ToJson without null checks;
            // the output order is id, name, x, then y.
            var elems = new string[] { "\"bookmark_map_id\":" + JsonExtensions.ToJson(BookmarkMapId), "\"bookmark_map_name\":" + JsonExtensions.ToJson(BookmarkMapName), "\"map_x\":" + JsonExtensions.ToJson(MapX), "\"map_y\":" + JsonExtensions.ToJson(MapY) };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static BookmarkMap Parse(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (BookmarkMap)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<BookmarkMap> ParseList(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<BookmarkMap>)null);
        }
    }
#pragma warning restore 642, 219, 168, 3021

}
