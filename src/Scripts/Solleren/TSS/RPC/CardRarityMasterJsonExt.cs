/*
 * Converts CardRarityMaster to and from LitJson data. The ToJson and ToJsonData methods depend on
 * the item's ToString returning JSON text. The two Create overloads build instances from one
 * parsed object or from an array of them.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes the JSON literal "null" instead of a call on a null reference.
        /// </summary>
        public static string ToJson(this CardRarityMaster item) {
            return item == null ? "null" : item.ToString();
        }
        /// <summary>
        /// Parses the item's own ToString output back into a JsonData tree. The item must be
        /// non-null, because ToString is called on it directly.
        /// </summary>
        public static LitJson.Solleren.JsonData ToJsonData(this CardRarityMaster item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        /// <summary>
        /// Hands each element's ToJsonData to the ToJsonData overload that takes a converter.
        /// </summary>
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<CardRarityMaster> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static CardRarityMaster Create(this LitJson.Solleren.JsonData jsonData, CardRarityMaster dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new CardRarityMaster();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("rarity", out outData)) {
                res.Rarity = (int)outData;
            }
            // A double value such as 1.5 is taken as is, and an integer such as 2 is widened to
            // 2.0.
            if(jsonData.TryGetValue("union_bonus", out outData)) {
                if(outData != null && outData.IsDouble) {
                    res.UnionBonus = (double)outData;
                } else {
                    res.UnionBonus = (int)outData;
                }
            }
            if(jsonData.TryGetValue("price", out outData)) {
                res.Price = (int)outData;
            }
            // Maps the array into a List<int>, with non-nullable entries, unlike the nullable
            // lists in the character master. A null reference value leaves the property unchanged.
            if(jsonData.TryGetValue("required_mana_by_cost", out outData)) {
                if(outData != null) {
                    res.RequiredManaByCost = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int>>(outData.ToJson());
                }
            }
            if(jsonData.TryGetValue("required_time_by_cost", out outData)) {
                if(outData != null) {
                    res.RequiredTimeByCost = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int>>(outData.ToJson());
                }
            }
            return res;
        }
        /// <summary>
        /// Returns null for a null or non-array input. Any non-object element becomes a null entry.
        /// </summary>
        public static System.Collections.Generic.List<CardRarityMaster> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<CardRarityMaster> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<CardRarityMaster>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((CardRarityMaster)null));
            }
            return res;

        }
    }
}
