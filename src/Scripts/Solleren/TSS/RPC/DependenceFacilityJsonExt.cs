/*
 * Converts DependenceFacilityMaster to and from LitJson data. Create reads a facility id, required
 * level and count, and a flag. The list overload maps each array element, and
 * DependenceFacilityMasterGroup's Create calls it for its nested array.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes "null".
        /// </summary>
        public static string ToJson(this DependenceFacilityMaster item) {
            return item == null ? "null" : item.ToString();
        }
        /// <summary>
        /// Requires a non-null item, whose ToString output is parsed into JsonData.
        /// </summary>
        public static LitJson.Solleren.JsonData ToJsonData(this DependenceFacilityMaster item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<DependenceFacilityMaster> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static DependenceFacilityMaster Create(this LitJson.Solleren.JsonData jsonData, DependenceFacilityMaster dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new DependenceFacilityMaster();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("facility_id", out outData)) {
                res.FacilityId = (int)outData;
            }
            if(jsonData.TryGetValue("level_required", out outData)) {
                res.LevelRequired = (int)outData;
            }
            if(jsonData.TryGetValue("count_required", out outData)) {
                res.CountRequired = (int)outData;
            }
            // LocalFlg is a non-nullable bool, set only when the key exists.
            if(jsonData.TryGetValue("local_flg", out outData)) {
                res.LocalFlg = (bool)outData;
            }
            return res;
        }
        /// <summary>
        /// Returns null for null or non-array input. Non-object elements become null entries, so
        /// the list keeps the source array's length.
        /// </summary>
        public static System.Collections.Generic.List<DependenceFacilityMaster> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<DependenceFacilityMaster> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<DependenceFacilityMaster>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((DependenceFacilityMaster)null));
            }
            return res;

        }
    }
}
