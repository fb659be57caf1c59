/*
 * Holds one facility queue entry from the RPC layer, with its create and reserve times kept as
 * strings that the IQueueItem extension methods parse with DateTime.Parse when a date or remaining
 * time is needed. IsBuildItem classifies the entry by its operation kind ID. Instances are built
 * from JSON through the LitJson mapper and written back by ToString with the same snake_case keys.
 */
using System.Collections.Generic;

namespace FennoRo.RPC
{
    /// <summary>
    /// キュー施設
    /// </summary>
    public class QueueFacility : IQueueItem
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QueueFacility()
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
        /// <param name="panelId"></param>
        /// <param name="reloadTime"></param>
        public QueueFacility(int queueId, string createDate, string reserveDate, int operationKindId, int villageId, int panelId, int? reloadTime)
        {
            // Values are stored as given; the date strings are not checked here, so a malformed
            // one only fails later, when an extension method parses it.
            this.QueueId = queueId;
            this.CreateDate = createDate;
            this.ReserveDate = reserveDate;
            this.OperationKindId = operationKindId;
            this.VillageId = villageId;
            this.PanelId = panelId;
            this.ReloadTime = reloadTime;
        }

        /// <summary>
        /// 建築かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsBuildItem
        {
            get
            {
                // True for exactly three operation kind IDs; any other ID, including 0 on a
                // default-constructed instance, counts as not a build item.
                return  OperationKindId == 201 ||
                        OperationKindId == 202 ||
                        OperationKindId == 207;
            }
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
        /// 区画ID
        /// </summary>
        public int PanelId { get; set; }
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
            // The JSON is built by hand in this fixed key order, with each value passed through
            // the ToJson extension; a ReloadTime without a value is written as the literal null.
            var attrs = new string[] {
                "\"queue_id\":" + this.QueueId.ToJson(),
                "\"create_date\":" + this.CreateDate.ToJson(),
                "\"reserve_date\":" + this.ReserveDate.ToJson(),
                "\"operation_kind_id\":" + this.OperationKindId.ToJson(),
                "\"village_id\":" + this.VillageId.ToJson(),
                "\"panel_id\":" + this.PanelId.ToJson(),
                "\"reload_time\":" + (this.ReloadTime.HasValue ? this.ReloadTime.ToJson() : "null")
            };
            // Joins the pairs with commas inside braces, giving one flat JSON object whose last
            // key is reload_time.
            return "{" + string.Join(",", attrs) + "}";
        }

        /// <summary>
        /// インスタンス取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static QueueFacility Parse(string json)
        {
            // The typed null argument only selects the Create overload for this type; the field
            // values come from the parsed JSON.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((QueueFacility)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<QueueFacility> ParseList(string json)
        {
            // Same mapping as Parse, applied to a JSON array to give one instance per element.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<QueueFacility>)null);
        }
    }
}
