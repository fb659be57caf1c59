/*
 * Converts CpProductMaster to and from LitJson data. ToJson and ToJsonData rely on the item's
 * ToString giving JSON text. Create reads a product id, price text, amount, display flag and
 * optional messages from one object, and its list overload maps each array element.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item yields "null".
        /// </summary>
        public static string ToJson(this CpProductMaster item) {
            return item == null ? "null" : item.ToString();
        }
        /// <summary>
        /// The item must be non-null; its ToString output is parsed back into JsonData.
        /// </summary>
        public static LitJson.Solleren.JsonData ToJsonData(this CpProductMaster item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<CpProductMaster> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static CpProductMaster Create(this LitJson.Solleren.JsonData jsonData, CpProductMaster dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new CpProductMaster();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("product_id", out outData)) {
                res.ProductId = (string)outData;
            }
            if(jsonData.TryGetValue("price", out outData)) {
                // Price is read as a string, not a number, so whatever text the JSON holds is kept
                // unchanged.
                res.Price = (string)outData;
            }
            if(jsonData.TryGetValue("cp", out outData)) {
                res.Cp = (int)outData;
            }
            if(jsonData.TryGetValue("is_exhibition", out outData)) {
                res.IsExhibition = (bool)outData;
            }
            // The three message fields are optional, and each is set to null when its key is
            // missing.
            if(jsonData.TryGetValue("bonus_point_message", out outData)) {
                res.BonusPointMessage = (string)outData;
            } else {
                res.BonusPointMessage = null;
            }
            if(jsonData.TryGetValue("discount_message", out outData)) {
                res.DiscountMessage = (string)outData;
            } else {
                res.DiscountMessage = null;
            }
            if(jsonData.TryGetValue("description", out outData)) {
                res.Description = (string)outData;
            } else {
                res.Description = null;
            }
            return res;
        }
        /// <summary>
        /// Returns null for a null or non-array input. Each element goes through the object
        /// overload, and non-objects become null entries.
        /// </summary>
        public static System.Collections.Generic.List<CpProductMaster> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<CpProductMaster> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<CpProductMaster>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((CpProductMaster)null));
            }
            return res;

        }
    }
}
