/*
 * Describes the outcome of one dungeon run: hunt rate before and after, messages, a success grade,
 * rewards, per-card growth entries and what may come next. It is a plain data holder. ToString
 * writes a JSON object by hand with snake_case keys and nests each RewardItem and
 * DungeonCharacterGrowInfo through JsonExtensions.ToJson. Parse and ParseList rebuild instances
 * from JSON text via LitJson.Solleren.JsonMapper and JsonExtensions.Create.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FennoRo.RPC;

namespace FennoRo.RPC
{
    public class DungeonReport
    {
        public DungeonReport()
        {
        }

        /// <summary>
        /// Every value is stored as given, and list arguments are kept by reference, so the report
        /// shares them with the caller.
        /// </summary>
        public DungeonReport(int dungeonReportId, int dungeonType, string dungeonName, string dungeonCampaignExpiredDate, double huntRateBefore, double huntRateAfter, string titleMessage, string rewardMessage, int successType, bool isRewardFull, List<RewardItem> reward, List<DungeonCharacterGrowInfo> characterGrow, bool isGoal, string nextDungeonMessage, List<RewardItem> goalReward, List<int?> nextDungeonType)
        {
            this.DungeonReportId = dungeonReportId;
            this.DungeonType = dungeonType;
            this.DungeonName = dungeonName;
            this.DungeonCampaignExpiredDate = dungeonCampaignExpiredDate;
            this.HuntRateBefore = huntRateBefore;
            this.HuntRateAfter = huntRateAfter;
            this.TitleMessage = titleMessage;
            this.RewardMessage = rewardMessage;
            this.SuccessType = successType;
            this.IsRewardFull = isRewardFull;
            this.Reward = reward;
            this.CharacterGrow = characterGrow;
            this.IsGoal = isGoal;
            this.NextDungeonMessage = nextDungeonMessage;
            this.GoalReward = goalReward;
            this.NextDungeonType = nextDungeonType;
        }

        public int DungeonReportId { get; set; }

        public int DungeonType { get; set; }

        public string DungeonName { get; set; }

        public string DungeonCampaignExpiredDate { get; set; }

        public double HuntRateBefore { get; set; }

        public double HuntRateAfter { get; set; }

        public string TitleMessage { get; set; }

        public string RewardMessage { get; set; }

        public int SuccessType { get; set; }

        public bool IsRewardFull { get; set; }

        /// <summary>
        /// Reward and CharacterGrow are serialized without a null check, because Select on null
        /// throws. Both must be non-null before ToString, so use an empty list when there is
        /// nothing to report.
        /// </summary>
        public List<RewardItem> Reward { get; set; }

        public List<DungeonCharacterGrowInfo> CharacterGrow { get; set; }

        public bool IsGoal { get; set; }

        public string NextDungeonMessage { get; set; }

        /// <summary>
        /// GoalReward may be null, and ToString then writes the literal null rather than [], which
        /// keeps an absent list distinct from an empty one.
        /// </summary>
        public List<RewardItem> GoalReward { get; set; }

        /// <summary>
        /// Both the list and its single entries may be null. A null list is written as null, and
        /// each entry, null or not, is passed to ToJson as is.
        /// </summary>
        public List<int?> NextDungeonType { get; set; }

        /// <summary>
        /// Keys follow the constructor order. DungeonName, TitleMessage and RewardMessage go to
        /// ToJson even when null, while a null campaign date or next-dungeon message is replaced by
        /// the literal null.
        /// </summary>
        public override string ToString()
        {
            var a = new List<string>();
            a.Add("\"dungeon_report_id\":" + JsonExtensions.ToJson(this.DungeonReportId));
            a.Add("\"dungeon_type\":" + JsonExtensions.ToJson(this.DungeonType));
            a.Add("\"dungeon_name\":" + JsonExtensions.ToJson(this.DungeonName));
            a.Add("\"dungeon_campaign_expired_date\":" + ((this.DungeonCampaignExpiredDate != null) ? JsonExtensions.ToJson(this.DungeonCampaignExpiredDate) : "null"));
            a.Add("\"hunt_rate_before\":" + JsonExtensions.ToJson(this.HuntRateBefore));
            a.Add("\"hunt_rate_after\":" + JsonExtensions.ToJson(this.HuntRateAfter));
            a.Add("\"title_message\":" + JsonExtensions.ToJson(this.TitleMessage));
            a.Add("\"reward_message\":" + JsonExtensions.ToJson(this.RewardMessage));
            a.Add("\"success_type\":" + JsonExtensions.ToJson(this.SuccessType));
            a.Add("\"is_reward_full\":" + JsonExtensions.ToJson(this.IsRewardFull));
            a.Add("\"reward\":[" + string.Join(",", this.Reward.Select((RewardItem i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]");
            a.Add("\"character_grow\":[" + string.Join(",", this.CharacterGrow.Select((DungeonCharacterGrowInfo i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]");
            a.Add("\"is_goal\":" + JsonExtensions.ToJson(this.IsGoal));
            a.Add("\"next_dungeon_message\":" + ((this.NextDungeonMessage != null) ? JsonExtensions.ToJson(this.NextDungeonMessage) : "null"));
            a.Add("\"goal_reward\":" + ((this.GoalReward != null) ? ("[" + string.Join(",", this.GoalReward.Select((RewardItem i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]") : "null"));
            a.Add("\"next_dungeon_type\":" + ((this.NextDungeonType != null) ? ("[" + string.Join(",", this.NextDungeonType.Select((int? i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]") : "null"));
            return "{" + string.Join(",", a.ToArray()) + "}";
        }

        public static DungeonReport Parse(string json)
        {
            return JsonExtensions.Create<DungeonReport>(LitJson.Solleren.JsonMapper.ToObject(json), (DungeonReport)null);
        }

        public static List<DungeonReport> ParseList(string json)
        {
            return JsonExtensions.Create<List<DungeonReport>>(LitJson.Solleren.JsonMapper.ToObject(json), (List<DungeonReport>)null);
        }

        /// <summary>
        /// Members start at 1, so SuccessType's default of 0 matches no named value here; casting 0
        /// yields an unnamed value rather than Normal.
        /// </summary>
        public enum SuccessTypeValue
        {
            Normal = 1,
            Good = 2,
            Super = 3,
        }
    }
}
