/*
 * Converts CombatPowerRankMaster to and from LitJson data. ToJson and ToJsonData use the item's
 * ToString as JSON. Create reads a single numeric key, either from one object or from each element
 * of an array.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes "null".
        /// </summary>
        public static string ToJson(this CombatPowerRankMaster item) {
            return item == null ? "null" : item.ToString();
        }
        public static LitJson.Solleren.JsonData ToJsonData(this CombatPowerRankMaster item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<CombatPowerRankMaster> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static CombatPowerRankMaster Create(this LitJson.Solleren.JsonData jsonData, CombatPowerRankMaster dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new CombatPowerRankMaster();
            LitJson.Solleren.JsonData outData;
            // This is the only key read. For an empty object {}, the method still returns a
            // non-null instance whose NextCombatPower keeps its initial value.
            if(jsonData.TryGetValue("next_combat_power", out outData)) {
                res.NextCombatPower = (int)outData;
            }
            return res;
        }
        /// <summary>
        /// Returns null unless the input is an array. Non-object elements become null entries.
        /// </summary>
        public static System.Collections.Generic.List<CombatPowerRankMaster> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<CombatPowerRankMaster> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<CombatPowerRankMaster>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((CombatPowerRankMaster)null));
            }
            return res;

        }
    }
}
