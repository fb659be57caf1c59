/*
 * Converts ChargeStatus to and from LitJson data. Serialization goes through the item's ToString.
 * Create copies the group id and validity string from one object, or maps each element of an
 * array.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes "null".
        /// </summary>
        public static string ToJson(this ChargeStatus item) {
            return item == null ? "null" : item.ToString();
        }
        public static LitJson.Solleren.JsonData ToJsonData(this ChargeStatus item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<ChargeStatus> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static ChargeStatus Create(this LitJson.Solleren.JsonData jsonData, ChargeStatus dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new ChargeStatus();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("charge_group_id", out outData)) {
                res.ChargeGroupId = (int)outData;
            }
            // ValidDate stays the raw string from the JSON; no date parsing happens here.
            if(jsonData.TryGetValue("valid_date", out outData)) {
                res.ValidDate = (string)outData;
            }
            return res;
        }
        /// <summary>
        /// Returns null for null or non-array input. Each element goes through the object overload,
        /// so non-object elements become null entries.
        /// </summary>
        public static System.Collections.Generic.List<ChargeStatus> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<ChargeStatus> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<ChargeStatus>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((ChargeStatus)null));
            }
            return res;

        }
    }
}
