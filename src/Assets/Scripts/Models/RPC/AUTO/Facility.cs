/*
 * Represents one facility placed on a panel of a village, with its level, its build, rebuild and
 * destroy flags and an optional previous facility id, plus JSON conversion. FacilityMaster's count
 * checks read VillageId and FacilityId from lists of these objects and group them by VillageId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FennoRo.RPC;

namespace FennoRo.RPC
{
    public class Facility
    {
        public Facility()
        {
        }

        public Facility(int villageId, int panelId, int facilityId, int facilityLevel, bool isBuilding, bool isRebuilding, bool isDestroying, int? pastFacilityId)
        {
            this.VillageId = villageId;
            this.PanelId = panelId;
            this.FacilityId = facilityId;
            this.FacilityLevel = facilityLevel;
            this.IsBuilding = isBuilding;
            this.IsRebuilding = isRebuilding;
            this.IsDestroying = isDestroying;
            this.PastFacilityId = pastFacilityId;
        }

        /// <summary>
        /// The constructor does not set this flag and ToString does not write it, so its value
        /// lives only on the local object.
        /// </summary>
        public bool IsRebuildPreparation { get; set; }
        public int VillageId { get; set; }

        public int PanelId { get; set; }

        public int FacilityId { get; set; }

        public int FacilityLevel { get; set; }

        public bool IsBuilding { get; set; }

        public bool IsRebuilding { get; set; }

        public bool IsDestroying { get; set; }

        /// <summary>
        /// Optional; ToString writes the literal null when it has no value.
        /// </summary>
        public int? PastFacilityId { get; set; }

        /// <summary>
        /// All members other than PastFacilityId are value types and are written directly, in
        /// constructor order.
        /// </summary>
        public override string ToString()
        {
            var a = new List<string>();
            a.Add("\"village_id\":" + JsonExtensions.ToJson(this.VillageId));
            a.Add("\"panel_id\":" + JsonExtensions.ToJson(this.PanelId));
            a.Add("\"facility_id\":" + JsonExtensions.ToJson(this.FacilityId));
            a.Add("\"facility_level\":" + JsonExtensions.ToJson(this.FacilityLevel));
            a.Add("\"is_building\":" + JsonExtensions.ToJson(this.IsBuilding));
            a.Add("\"is_rebuilding\":" + JsonExtensions.ToJson(this.IsRebuilding));
            a.Add("\"is_destroying\":" + JsonExtensions.ToJson(this.IsDestroying));
            a.Add("\"past_facility_id\":" + ((this.PastFacilityId != null) ? JsonExtensions.ToJson(this.PastFacilityId) : "null"));
            return "{" + string.Join(",", a.ToArray()) + "}";
        }

        public static Facility Parse(string json)
        {
            return JsonExtensions.Create<Facility>(LitJson.Solleren.JsonMapper.ToObject(json), (Facility)null);
        }

        public static List<Facility> ParseList(string json)
        {
            return JsonExtensions.Create<List<Facility>>(LitJson.Solleren.JsonMapper.ToObject(json), (List<Facility>)null);
        }
    }
}
