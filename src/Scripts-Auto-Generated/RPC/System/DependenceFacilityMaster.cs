/*
 * States one facility requirement: which facility, at what level, how many of them, and a local
 * flag. DependenceFacilityMasterGroup holds lists of these. Each entry serializes on its own to a
 * JSON object and is parsed from JSON through the LitJson mapper.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    public class DependenceFacilityMaster {
        public DependenceFacilityMaster() {}
        /// <summary>
        /// Arguments are stored unchecked, so a zero or negative count or level passes through as
        /// given.
        /// </summary>
        public DependenceFacilityMaster(int facilityId, int levelRequired, int countRequired, bool localFlg) {
            this.FacilityId = facilityId;
            this.LevelRequired = levelRequired;
            this.CountRequired = countRequired;
            this.LocalFlg = localFlg;
        }
        /// <summary>
        /// ファシリティのID
        /// </summary>
        public int FacilityId { get; set; }

        /// <summary>
        /// 必要なファシリティのレベル
        /// </summary>
        public int LevelRequired { get; set; }

        /// <summary>
        /// 必要なファシリティの数
        /// </summary>
        public int CountRequired { get; set; }

        /// <summary>
        /// ローカル通信かを示すフラグ
        /// </summary>
        public bool LocalFlg { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"facility_id\":"+ JsonExtensions.ToJson(this.FacilityId));
            parameters.Add("\"level_required\":"+ JsonExtensions.ToJson(this.LevelRequired));
            parameters.Add("\"count_required\":"+ JsonExtensions.ToJson(this.CountRequired));
            // LocalFlg is written last, as a bool, under the key local_flg.
            parameters.Add("\"local_flg\":"+ JsonExtensions.ToJson(this.LocalFlg));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static DependenceFacilityMaster Parse(string json) {
            // The typed null picks the DependenceFacilityMaster overload of Create without
            // supplying values.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((DependenceFacilityMaster) null);
        }

        public static System.Collections.Generic.List<DependenceFacilityMaster> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<DependenceFacilityMaster>) null);
        }
        #endregion // Utility
    }
}
