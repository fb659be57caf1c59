/*
 * Describes one league from the side of the player's own team: the league's identity and period,
 * the team name, the next duel time, the win and loss record, the matches left, the rank, the
 * team's members and the league reward. ToString builds a JSON object by hand and nests each
 * TeamMember and the RewardItem through JsonExtensions.ToJson. Parse and ParseList rebuild
 * instances from JSON text through the LitJson mapper. System.Linq supplies the Select used on the
 * member list.
 */
using System.Linq;

namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// リーグ対戦詳細情報
    /// </summary>
    public class LeagueDuel {
        public LeagueDuel() {}
        /// <summary>
        /// Assigns each argument to its property as given. The member list and the reward are
        /// stored by reference, not copied, so later changes the caller makes to that list show up
        /// here.
        /// </summary>
        public LeagueDuel(int leagueId, string leagueTitle, string leaguePeriod, string teamName, string nextDuelTime, int recordWin, int recordLose, int remainMatchCount, int teamRank, System.Collections.Generic.List<TeamMember> teamMembers, RewardItem leagueReward) {
            this.LeagueId = leagueId;
            this.LeagueTitle = leagueTitle;
            this.LeaguePeriod = leaguePeriod;
            this.TeamName = teamName;
            this.NextDuelTime = nextDuelTime;
            this.RecordWin = recordWin;
            this.RecordLose = recordLose;
            this.RemainMatchCount = remainMatchCount;
            this.TeamRank = teamRank;
            this.TeamMembers = teamMembers;
            this.LeagueReward = leagueReward;
        }
        /// <summary>
        /// リーグID
        /// </summary>
        public int LeagueId { get; set; }

        /// <summary>
        /// リーグ名
        /// </summary>
        public string LeagueTitle { get; set; }

        /// <summary>
        /// リーグ期間
        /// </summary>
        public string LeaguePeriod { get; set; }

        /// <summary>
        /// 自分のチーム名
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// 次回対戦日時
        /// </summary>
        public string NextDuelTime { get; set; }

        /// <summary>
        /// 勝利数
        /// </summary>
        public int RecordWin { get; set; }

        /// <summary>
        /// 敗北数
        /// </summary>
        public int RecordLose { get; set; }

        /// <summary>
        /// 残り対戦回数
        /// </summary>
        public int RemainMatchCount { get; set; }

        /// <summary>
        /// リーグチームの順位
        /// </summary>
        public int TeamRank { get; set; }

        /// <summary>
        /// チームメンバー情報が入った配列
        /// </summary>
        public System.Collections.Generic.List<TeamMember> TeamMembers { get; set; }

        /// <summary>
        /// リーグ報酬
        /// </summary>
        public RewardItem LeagueReward { get; set; }


        #region Utility

        /// <summary>
        /// Emits the keys in the order the properties are declared and joins the key and value
        /// pairs with commas inside braces. Strings and numbers go to JsonExtensions.ToJson with no
        /// null check.
        /// </summary>
        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"league_id\":"+ JsonExtensions.ToJson(this.LeagueId));
            parameters.Add("\"league_title\":"+ JsonExtensions.ToJson(this.LeagueTitle));
            parameters.Add("\"league_period\":"+ JsonExtensions.ToJson(this.LeaguePeriod));
            parameters.Add("\"team_name\":"+ JsonExtensions.ToJson(this.TeamName));
            parameters.Add("\"next_duel_time\":"+ JsonExtensions.ToJson(this.NextDuelTime));
            parameters.Add("\"record_win\":"+ JsonExtensions.ToJson(this.RecordWin));
            parameters.Add("\"record_lose\":"+ JsonExtensions.ToJson(this.RecordLose));
            parameters.Add("\"remain_match_count\":"+ JsonExtensions.ToJson(this.RemainMatchCount));
            parameters.Add("\"team_rank\":"+ JsonExtensions.ToJson(this.TeamRank));
            // Each TeamMember is converted with JsonExtensions.ToJson and the results are joined
            // into a JSON array. An empty list yields [], but a null list makes Select throw, so
            // TeamMembers must be set before ToString is called.
            parameters.Add("\"team_members\":[" + string.Join(",", this.TeamMembers.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]");
            // Unlike the member list, a missing reward is written as the literal null instead of
            // being passed to ToJson.
            parameters.Add("\"league_reward\":" +(this.LeagueReward != null ? JsonExtensions.ToJson(this.LeagueReward) : "null"));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static LeagueDuel Parse(string json) {
            // The typed null only selects the Create overload for LeagueDuel; it supplies no
            // starting values.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((LeagueDuel) null);
        }

        public static System.Collections.Generic.List<LeagueDuel> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<LeagueDuel>) null);
        }
        #endregion // Utility
    }
}
