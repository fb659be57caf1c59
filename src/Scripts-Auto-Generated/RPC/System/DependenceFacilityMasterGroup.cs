/*
 * Bundles a list of DependenceFacilityMaster requirements with an integer dependence type.
 * ToString uses the System.Linq Select to nest each requirement's JSON inside an array, and Parse
 * and ParseList rebuild groups from JSON text.
 */
using System.Linq;

namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    public class DependenceFacilityMasterGroup {
        public DependenceFacilityMasterGroup() {}
        /// <summary>
        /// The list is stored by reference, so the group sees any later changes the caller makes to
        /// it.
        /// </summary>
        public DependenceFacilityMasterGroup(System.Collections.Generic.List<DependenceFacilityMaster> dependenceFacilityMst, int dependenceType) {
            this.DependenceFacilityMst = dependenceFacilityMst;
            this.DependenceType = dependenceType;
        }
        /// <summary>
        /// 順、又はTimeMachineに依存するファシリティのリスト
        /// </summary>
        public System.Collections.Generic.List<DependenceFacilityMaster> DependenceFacilityMst { get; set; }

        /// <summary>
        /// 依存しているクエストのタイプ
        /// </summary>
        public int DependenceType { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            // Each requirement is passed to JsonExtensions.ToJson and the pieces are joined into
            // an array. An empty list gives [], but a null list makes Select throw, so
            // DependenceFacilityMst must be set before ToString is called.
            parameters.Add("\"dependence_facility_mst\":[" + string.Join(",", this.DependenceFacilityMst.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]");
            parameters.Add("\"dependence_type\":"+ JsonExtensions.ToJson(this.DependenceType));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static DependenceFacilityMasterGroup Parse(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((DependenceFacilityMasterGroup) null);
        }

        public static System.Collections.Generic.List<DependenceFacilityMasterGroup> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<DependenceFacilityMasterGroup>) null);
        }
        #endregion // Utility
    }
}
