using System.Collections.Generic;

namespace FennoRo.RPC
{
    /// <summary>
    /// キュー部隊
    /// </summary>
    public class QueueTroop : IQueueItem
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QueueTroop()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="queueId"></param>
        /// <param name="createDate"></param>
        /// <param name="reserveDate"></param>
        /// <param name="operationKindId"></param>
        /// <param name="cardId"></param>
        /// <param name="troopCount"></param>
        /// <param name="reloadTime"></param>
        public QueueTroop(int queueId, string createDate, string reserveDate, int operationKindId, int cardId, int troopCount, int? reloadTime)
        {
            // Values are stored as given. ReloadTime may be null; troopCount is not range-checked.
            this.QueueId = queueId;
            this.CreateDate = createDate;
            this.ReserveDate = reserveDate;
            this.OperationKindId = operationKindId;
            this.CardId = cardId;
            this.TroopCount = troopCount;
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
        /// カードID
        /// </summary>
        public int CardId { get; set; }
        /// <summary>
        /// 部隊数
        /// </summary>
        public int TroopCount { get; set; }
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
            // reload_time is written as a literal null when absent, so every key always appears.
            // Keys are hand-written in snake_case, so renaming a property does not change them.
            var attrs = new string[] {
                "\"queue_id\":" + this.QueueId.ToJson(),
                "\"create_date\":" + this.CreateDate.ToJson(),
                "\"reserve_date\":" + this.ReserveDate.ToJson(),
                "\"operation_kind_id\":" + this.OperationKindId.ToJson(),
                "\"card_id\":" + this.CardId.ToJson(),
                "\"troop_count\":" + this.TroopCount.ToJson(),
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
        public static QueueTroop Parse(string json)
        {
            // The typed null only selects the Create overload for the target type.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((QueueTroop)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<QueueTroop> ParseList(string json)
        {
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<QueueTroop>)null);
        }
    }
}
