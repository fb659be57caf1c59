/*
 * Records whether a match against one named opponent team was won, and converts that record to and
 * from JSON.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    public class LeagueResult {
        public LeagueResult() {}
        public LeagueResult(string opponentTeamName, bool isWin) {
            this.OpponentTeamName = opponentTeamName;
            this.IsWin = isWin;
        }
        /// <summary>
        /// Name of the opposing team; ToString passes it to JsonExtensions.ToJson without a null
        /// check.
        /// </summary>
        public string OpponentTeamName { get; set; }

        /// <summary>
        /// 勝てば True, 負ければ False
        /// </summary>
        public bool IsWin { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"opponent_team_name\":"+ JsonExtensions.ToJson(this.OpponentTeamName));
            // The bool is written through JsonExtensions.ToJson under the key is_win, after
            // opponent_team_name.
            parameters.Add("\"is_win\":"+ JsonExtensions.ToJson(this.IsWin));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static LeagueResult Parse(string json) {
            // The typed null only selects the LeagueResult overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((LeagueResult) null);
        }

        public static System.Collections.Generic.List<LeagueResult> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<LeagueResult>) null);
        }
        #endregion // Utility
    }
}
