/*
 * Converts ChargeItemMaster to and from LitJson data. Serialization reuses the item's ToString as
 * JSON text. Create reads the known keys of one object, and its list overload applies that to each
 * array element. Required keys are copied only when present, while the optional ones are set to
 * null when absent.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item yields the text "null".
        /// </summary>
        public static string ToJson(this ChargeItemMaster item) {
            return item == null ? "null" : item.ToString();
        }
        /// <summary>
        /// The item must be non-null; its ToString output is parsed back into JsonData.
        /// </summary>
        public static LitJson.Solleren.JsonData ToJsonData(this ChargeItemMaster item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<ChargeItemMaster> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static ChargeItemMaster Create(this LitJson.Solleren.JsonData jsonData, ChargeItemMaster dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new ChargeItemMaster();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("charge_item_id", out outData)) {
                res.ChargeItemId = (int)outData;
            }
            if(jsonData.TryGetValue("charge_item_name", out outData)) {
                res.ChargeItemName = (string)outData;
            }
            if(jsonData.TryGetValue("price", out outData)) {
                res.Price = (int)outData;
            }
            // IsSold is a plain bool, so it is assigned only when the key exists and otherwise
            // keeps the instance's initial value.
            if(jsonData.TryGetValue("is_sold", out outData)) {
                res.IsSold = (bool)outData;
            }
            // ValidDays, ChargeItemComment and GroupId are optional. Each is reset to null when
            // its key is missing.
            if(jsonData.TryGetValue("valid_days", out outData)) {
                res.ValidDays = (int?)outData;
            } else {
                res.ValidDays = null;
            }
            if(jsonData.TryGetValue("charge_item_comment", out outData)) {
                res.ChargeItemComment = (string)outData;
            } else {
                res.ChargeItemComment = null;
            }
            if(jsonData.TryGetValue("group_id", out outData)) {
                res.GroupId = (int?)outData;
            } else {
                res.GroupId = null;
            }
            return res;
        }
        /// <summary>
        /// Returns null unless the input is an array. Each element is converted by the object
        /// overload, so non-objects become null entries.
        /// </summary>
        public static System.Collections.Generic.List<ChargeItemMaster> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<ChargeItemMaster> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<ChargeItemMaster>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((ChargeItemMaster)null));
            }
            return res;

        }
    }
}
