/*
 * Converts DependenceFacilityMasterGroup to and from LitJson data. Create reads a nested array of
 * facility requirements, using the DependenceFacilityMaster list overload, plus a dependence type.
 * Its own list overload maps each element of an outer array.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes "null".
        /// </summary>
        public static string ToJson(this DependenceFacilityMasterGroup item) {
            return item == null ? "null" : item.ToString();
        }
        public static LitJson.Solleren.JsonData ToJsonData(this DependenceFacilityMasterGroup item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<DependenceFacilityMasterGroup> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static DependenceFacilityMasterGroup Create(this LitJson.Solleren.JsonData jsonData, DependenceFacilityMasterGroup dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new DependenceFacilityMasterGroup();
            LitJson.Solleren.JsonData outData;
            // Delegates to the DependenceFacilityMaster list overload. If the value is not an
            // array, that overload returns null, so the property ends up null even though the key
            // exists.
            if(jsonData.TryGetValue("dependence_facility_mst", out outData)) {
                res.DependenceFacilityMst = outData.Create((System.Collections.Generic.List<DependenceFacilityMaster>)null);
            }
            if(jsonData.TryGetValue("dependence_type", out outData)) {
                res.DependenceType = (int)outData;
            }
            return res;
        }
        /// <summary>
        /// Returns null unless the input is an array. Each element is built by the object overload
        /// above.
        /// </summary>
        public static System.Collections.Generic.List<DependenceFacilityMasterGroup> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<DependenceFacilityMasterGroup> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<DependenceFacilityMasterGroup>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((DependenceFacilityMasterGroup)null));
            }
            return res;

        }
    }
}
