/*
 * Converts DelayQueue to and from LitJson data. Serialization parses or returns the item's
 * ToString. Create reads the queue id and detail type from one object, or from each element of an
 * array.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes "null".
        /// </summary>
        public static string ToJson(this DelayQueue item) {
            return item == null ? "null" : item.ToString();
        }
        public static LitJson.Solleren.JsonData ToJsonData(this DelayQueue item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<DelayQueue> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static DelayQueue Create(this LitJson.Solleren.JsonData jsonData, DelayQueue dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new DelayQueue();
            LitJson.Solleren.JsonData outData;
            // Both keys are non-nullable ints. Each is assigned only when present, so a missing
            // key leaves the instance's initial value.
            if(jsonData.TryGetValue("queue_id", out outData)) {
                res.QueueId = (int)outData;
            }
            if(jsonData.TryGetValue("queue_detail_type", out outData)) {
                res.QueueDetailType = (int)outData;
            }
            return res;
        }
        /// <summary>
        /// Returns null unless the input is an array. Each element is mapped by the object
        /// overload.
        /// </summary>
        public static System.Collections.Generic.List<DelayQueue> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<DelayQueue> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<DelayQueue>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((DelayQueue)null));
            }
            return res;

        }
    }
}
