/*
 * Describes one level of one facility: the build cost as a ResourceSet, the population it uses,
 * the time to build and a bonus text. ToString writes every field through JsonExtensions.ToJson
 * and nests the cost object. Parse and ParseList read these records from JSON through the LitJson
 * mapper.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    public class FacilityLevelMaster {
        public FacilityLevelMaster() {}
        /// <summary>
        /// All values are stored as given. The ResourceSet is kept by reference, so it is shared
        /// with the caller.
        /// </summary>
        public FacilityLevelMaster(int facilityId, int level, ResourceSet buildCost, int population, int timeRequired, string bonus) {
            this.FacilityId = facilityId;
            this.Level = level;
            this.BuildCost = buildCost;
            this.Population = population;
            this.TimeRequired = timeRequired;
            this.Bonus = bonus;
        }
        /// <summary>
        /// ファシリティのID
        /// </summary>
        public int FacilityId { get; set; }

        /// <summary>
        /// ファシリティのレベル
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 建設のために必要なお金
        /// </summary>
        public ResourceSet BuildCost { get; set; }

        /// <summary>
        /// 使用人口
        /// </summary>
        public int Population { get; set; }

        /// <summary>
        /// 建設にかかる時間
        /// </summary>
        public int TimeRequired { get; set; }

        /// <summary>
        /// このファシリティ効果
        /// </summary>
        public string Bonus { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"facility_id\":"+ JsonExtensions.ToJson(this.FacilityId));
            parameters.Add("\"level\":"+ JsonExtensions.ToJson(this.Level));
            // BuildCost is handed to ToJson with no null check, unlike the optional fields in
            // other types here, so how a null cost serializes depends on JsonExtensions.ToJson.
            parameters.Add("\"build_cost\":"+ JsonExtensions.ToJson(this.BuildCost));
            parameters.Add("\"population\":"+ JsonExtensions.ToJson(this.Population));
            parameters.Add("\"time_required\":"+ JsonExtensions.ToJson(this.TimeRequired));
            parameters.Add("\"bonus\":"+ JsonExtensions.ToJson(this.Bonus));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static FacilityLevelMaster Parse(string json) {
            // The typed null picks the FacilityLevelMaster overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((FacilityLevelMaster) null);
        }

        public static System.Collections.Generic.List<FacilityLevelMaster> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<FacilityLevelMaster>) null);
        }
        #endregion // Utility
    }
}
