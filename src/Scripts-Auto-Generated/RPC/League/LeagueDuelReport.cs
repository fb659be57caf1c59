/*
 * Describes the outcome of one league round against one opponent: both team names, the round
 * number, the win and lose counts, the per-match results, the league-wide results and the reward.
 * ToString builds a JSON object by hand, and its list fields become arrays of
 * JsonExtensions.ToJson output. Parse and ParseList read it back through the LitJson mapper.
 */
using System.Linq;

namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// リーグ対戦報告情報
    /// </summary>
    public class LeagueDuelReport {
        public LeagueDuelReport() {}
        /// <summary>
        /// Stores each argument as passed; the two lists and the reward are kept by reference.
        /// </summary>
        public LeagueDuelReport(string leagueTitle, int roundNumber, string ownTeamName, string opponentTeamName, int winCount, int loseCount, System.Collections.Generic.List<MatchResult> matchResults, System.Collections.Generic.List<LeagueResult> leagueResults, RewardItem leagueReward) {
            this.LeagueTitle = leagueTitle;
            this.RoundNumber = roundNumber;
            this.OwnTeamName = ownTeamName;
            this.OpponentTeamName = opponentTeamName;
            this.WinCount = winCount;
            this.LoseCount = loseCount;
            this.MatchResults = matchResults;
            this.LeagueResults = leagueResults;
            this.LeagueReward = leagueReward;
        }
        /// <summary>
        /// リーグ名
        /// </summary>
        public string LeagueTitle { get; set; }

        /// <summary>
        /// ラウンド番号
        /// </summary>
        public int RoundNumber { get; set; }

        /// <summary>
        /// 自分のチーム名
        /// </summary>
        public string OwnTeamName { get; set; }

        /// <summary>
        /// 対戦相手のチーム名
        /// </summary>
        public string OpponentTeamName { get; set; }

        /// <summary>
        /// 勝利数
        /// </summary>
        public int WinCount { get; set; }

        /// <summary>
        /// 敗北数
        /// </summary>
        public int LoseCount { get; set; }

        /// <summary>
        /// 対戦相手とのマッチ結果
        /// </summary>
        public System.Collections.Generic.List<MatchResult> MatchResults { get; set; }

        /// <summary>
        /// リーグ全体の対戦結果
        /// </summary>
        public System.Collections.Generic.List<LeagueResult> LeagueResults { get; set; }

        /// <summary>
        /// リーグ報酬
        /// </summary>
        public RewardItem LeagueReward { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"league_title\":"+ JsonExtensions.ToJson(this.LeagueTitle));
            parameters.Add("\"round_number\":"+ JsonExtensions.ToJson(this.RoundNumber));
            parameters.Add("\"own_team_name\":"+ JsonExtensions.ToJson(this.OwnTeamName));
            parameters.Add("\"opponent_team_name\":"+ JsonExtensions.ToJson(this.OpponentTeamName));
            parameters.Add("\"win_count\":"+ JsonExtensions.ToJson(this.WinCount));
            parameters.Add("\"lose_count\":"+ JsonExtensions.ToJson(this.LoseCount));
            // MatchResults is serialized without a null check. An empty list gives [], but a null
            // list makes Select throw, so it must be assigned before ToString is called.
            parameters.Add("\"match_results\":[" + string.Join(",", this.MatchResults.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]");
            // LeagueResults and LeagueReward are optional in the output: when either is null it is
            // written as the JSON literal null, not as an empty array or object.
            parameters.Add("\"league_results\":" +(this.LeagueResults != null ? "[" + string.Join(",", this.LeagueResults.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"));
            parameters.Add("\"league_reward\":" +(this.LeagueReward != null ? JsonExtensions.ToJson(this.LeagueReward) : "null"));
            // Fields appear in declaration order. For example, a report with two match results and
            // no league results has match_results as a two-entry array, then league_results null,
            // then league_reward.
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static LeagueDuelReport Parse(string json) {
            // As in the other types here, the null cast only picks the LeagueDuelReport overload
            // of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((LeagueDuelReport) null);
        }

        public static System.Collections.Generic.List<LeagueDuelReport> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<LeagueDuelReport>) null);
        }
        #endregion // Utility
    }
}
