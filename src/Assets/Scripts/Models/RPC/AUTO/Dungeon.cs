/*
 * Holds one dungeon entry as plain settable properties and converts it to and from JSON. ToString
 * builds a JSON object by hand, writing each property under a snake_case key in a fixed order
 * through JsonExtensions.ToJson. Parse and ParseList read text with
 * LitJson.Solleren.JsonMapper.ToObject and hand the result to JsonExtensions.Create, asking for
 * one Dungeon or a List<Dungeon>.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FennoRo.RPC;

namespace FennoRo.RPC
{
    public class Dungeon
    {
        /// <summary>
        /// Leaves every reference property null, so HuntDetail must be assigned before ToString is
        /// called on such an instance.
        /// </summary>
        public Dungeon()
        {
        }

        /// <summary>
        /// Stores each argument as given; the two lists are kept by reference, so later changes to
        /// the caller's lists show up here.
        /// </summary>
        public Dungeon(int dungeonId, int dungeonType, int dungeonLevel, string dungeonName, double huntRate, List<string> parameterBonusEffect, List<HuntDetail> huntDetail, string campaignExpiredDate, double? huntRateForAdding, bool isMolaleFree)
        {
            this.DungeonId = dungeonId;
            this.DungeonType = dungeonType;
            this.DungeonLevel = dungeonLevel;
            this.DungeonName = dungeonName;
            this.HuntRate = huntRate;
            this.ParameterBonusEffect = parameterBonusEffect;
            this.HuntDetail = huntDetail;
            this.CampaignExpiredDate = campaignExpiredDate;
            this.HuntRateForAdding = huntRateForAdding;
            this.IsMolaleFree = isMolaleFree;
        }

        public int DungeonId { get; set; }

        public int DungeonType { get; set; }

        public int DungeonLevel { get; set; }

        public string DungeonName { get; set; }

        public double HuntRate { get; set; }

        public List<string> ParameterBonusEffect { get; set; }

        public List<HuntDetail> HuntDetail { get; set; }

        public string CampaignExpiredDate { get; set; }

        public double? HuntRateForAdding { get; set; }

        public bool IsMolaleFree { get; set; }

        /// <summary>
        /// ParameterBonusEffect, CampaignExpiredDate and HuntRateForAdding are written as the
        /// literal null when unset, while every other member goes to ToJson unchecked.
        /// </summary>
        public override string ToString()
        {
            var a = new List<string>();
            a.Add("\"dungeon_id\":" + JsonExtensions.ToJson(this.DungeonId));
            a.Add("\"dungeon_type\":" + JsonExtensions.ToJson(this.DungeonType));
            a.Add("\"dungeon_level\":" + JsonExtensions.ToJson(this.DungeonLevel));
            a.Add("\"dungeon_name\":" + JsonExtensions.ToJson(this.DungeonName));
            a.Add("\"hunt_rate\":" + JsonExtensions.ToJson(this.HuntRate));
            a.Add("\"parameter_bonus_effect\":" + ((this.ParameterBonusEffect != null) ? ("[" + string.Join(",", this.ParameterBonusEffect.Select((string i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]") : "null"));
            // HuntDetail has no null check: Select on a null list throws ArgumentNullException, so
            // it must be set, and an empty list gives "hunt_detail":[].
            a.Add("\"hunt_detail\":[" + string.Join(",", this.HuntDetail.Select((HuntDetail i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]");
            a.Add("\"campaign_expired_date\":" + ((this.CampaignExpiredDate != null) ? JsonExtensions.ToJson(this.CampaignExpiredDate) : "null"));
            a.Add("\"hunt_rate_for_adding\":" + ((double?)this.HuntRateForAdding != null ? JsonExtensions.ToJson(this.HuntRateForAdding) : "null"));
            a.Add("\"is_molale_free\":" + JsonExtensions.ToJson(this.IsMolaleFree));
            // Pieces are joined with bare commas inside braces, with no whitespace added.
            return "{" + string.Join(",", a.ToArray()) + "}";
        }

        public static Dungeon Parse(string json)
        {
            return JsonExtensions.Create<Dungeon>(LitJson.Solleren.JsonMapper.ToObject(json), (Dungeon)null);
        }

        public static List<Dungeon> ParseList(string json)
        {
            // Same steps as Parse, but Create is asked for a List<Dungeon> as the target type.
            return JsonExtensions.Create<List<Dungeon>>(LitJson.Solleren.JsonMapper.ToObject(json), (List<Dungeon>)null);
        }

        /// <summary>
        /// None is 0, so a default-initialised AdvantageType reads as None.
        /// </summary>
        public enum AdvantageType
        {
            None = 0,
            Advantage = 1,
            Disadvantage = 2,
        }

        /// <summary>
        /// EXP is 0, so a default-initialised value of this enum reads as EXP.
        /// </summary>
        public enum DungeonType_Id
        {
            EXP = 0,
            Resource = 1,
            EventCampaign = 2,
        }
    }
}
