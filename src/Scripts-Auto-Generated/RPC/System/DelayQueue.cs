/*
 * Pairs a queue ID with a detail type, both plain integers. It serializes them to JSON or reads
 * them back through the LitJson mapper.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    public class DelayQueue {
        public DelayQueue() {}
        /// <summary>
        /// Neither value is checked, so any integer, including zero or a negative number, is stored
        /// as given.
        /// </summary>
        public DelayQueue(int queueId, int queueDetailType) {
            this.QueueId = queueId;
            this.QueueDetailType = queueDetailType;
        }
        /// <summary>
        /// キューのタイプ
        /// </summary>
        public int QueueId { get; set; }

        /// <summary>
        /// キューの詳細
        /// </summary>
        public int QueueDetailType { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            // The keys are queue_id then queue_detail_type, in that fixed order.
            parameters.Add("\"queue_id\":"+ JsonExtensions.ToJson(this.QueueId));
            parameters.Add("\"queue_detail_type\":"+ JsonExtensions.ToJson(this.QueueDetailType));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static DelayQueue Parse(string json) {
            // The null cast only selects the DelayQueue overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((DelayQueue) null);
        }

        public static System.Collections.Generic.List<DelayQueue> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<DelayQueue>) null);
        }
        #endregion // Utility
    }
}
