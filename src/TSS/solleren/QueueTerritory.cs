using System.Collections.Generic;

namespace FennoRo.RPC
{
    /// <summary>
    /// キュー領土
    /// </summary>
    public class QueueTerritory : IQueueItem
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QueueTerritory()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="queueId"></param>
        /// <param name="createDate"></param>
        /// <param name="reserveDate"></param>
        /// <param name="operationKindId"></param>
        /// <param name="villageId"></param>
        /// <param name="mapTileX"></param>
        /// <param name="mapTileY"></param>
        /// <param name="returnFame"></param>
        /// <param name="reloadTime"></param>
        public QueueTerritory(int queueId, string createDate, string reserveDate, int operationKindId, int villageId, int mapTileX, int mapTileY, int? returnFame, int? reloadTime)
        {
            // Values are stored as given; ReturnFame and ReloadTime may be null. This type carries
            // map tile coordinates where QueueFacility carries a panel id, and it has no build
            // check.
            this.QueueId = queueId;
            this.CreateDate = createDate;
            this.ReserveDate = reserveDate;
            this.OperationKindId = operationKindId;
            this.VillageId = villageId;
            this.MapTileX = mapTileX;
            this.MapTileY = mapTileY;
            this.ReturnFame = returnFame;
            this.ReloadTime = reloadTime;
        }

        /// <summary>
        /// キューID
        /// </summary>
        public int QueueId { get; set; }
        /// <summary>
        /// 発生時間
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// 完了時間
        /// </summary>
        public string ReserveDate { get; set; }
        /// <summary>
        /// 操作種別ID
        /// </summary>
        public int OperationKindId { get; set; }
        /// <summary>
        /// 自軍の村ID
        /// </summary>
        public int VillageId { get; set; }
        /// <summary>
        /// 敵マップチップID X
        /// </summary>
        public int MapTileX { get; set; }
        /// <summary>
        /// 敵マップチップID Y
        /// </summary>
        public int MapTileY { get; set; }
        /// <summary>
        /// 継続領土名声値
        /// </summary>
        public int? ReturnFame { get; set; }
        /// <summary>
        /// 再設定用時間
        /// </summary>
        public int? ReloadTime { get; set; }

        /// <summary>
        /// 文字列化（JSON）
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            // Both nullable fields are written as literal null rather than omitted, so every key
            // always appears. Keys are hand-written in snake_case, so renaming a property does not
            // change them.
            var attrs = new string[] {
                "\"queue_id\":" + this.QueueId.ToJson(),
                "\"create_date\":" + this.CreateDate.ToJson(),
                "\"reserve_date\":" + this.ReserveDate.ToJson(),
                "\"operation_kind_id\":" + this.OperationKindId.ToJson(),
                "\"village_id\":" + this.VillageId.ToJson(),
                "\"map_tile_x\":" + this.MapTileX.ToJson(),
                "\"map_tile_y\":" + this.MapTileY.ToJson(),
                "\"return_fame\":" + (this.ReturnFame.HasValue ? this.ReturnFame.ToJson() : "null"),
                "\"reload_time\":" + (this.ReloadTime.HasValue ? this.ReloadTime.ToJson() : "null")
            };
            // Fields appear in this fixed order, with no whitespace between them.
            return "{" + string.Join(",", attrs) + "}";
        }

        /// <summary>
        /// インスタンス取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static QueueTerritory Parse(string json)
        {
            // The typed null only selects the Create overload for the target type.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((QueueTerritory)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<QueueTerritory> ParseList(string json)
        {
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<QueueTerritory>)null);
        }
    }
}
