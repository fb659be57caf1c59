/*
 * Carries the outcome of one duel: both players as DuelUser, rank points before and after,
 * rewards, several optional messages and an optional league section. Parse and ParseList create it
 * from JSON text, and ToString writes it back under snake_case keys.
 */
namespace FennoRo.RPC {

	using System.Collections.Generic;
	using System.Linq;

	public class DuelReport {

		public DuelReport() {
		}

		/// <summary>
		/// Receives every serialized member; IsLastReport is not a parameter and stays false here.
		/// </summary>
		public DuelReport(
			int duelId,
			bool isVictory,
			string title,
			DuelUser own,
			DuelUser opponent,
			int beforeRankPoint,
			int afterRankPoint,
			string presentMessage,
			bool? isRankUpOrDown,
			List<RewardItem> reward,
			string adviceMessage,
			string goddessMessage,
			LeagueDuelReport leagueDuelReport)
		{
			this.DuelId = duelId;
			this.IsVictory = isVictory;
			this.Title = title;
			this.Own = own;
			this.Opponent = opponent;
			this.BeforeRankPoint = beforeRankPoint;
			this.AfterRankPoint = afterRankPoint;
			this.PresentMessage = presentMessage;
			this.IsRankUpOrDown = isRankUpOrDown;
			this.Reward = reward;
			this.AdviceMessage = adviceMessage;
			this.GoddessMessage = goddessMessage;
			this.LeagueDuelReport = leagueDuelReport;
		}

		/// <summary>
		/// Not set by the constructor and not written by ToString, so its value is absent from the
		/// produced JSON.
		/// </summary>
		public bool IsLastReport { get; set; }

		public int DuelId { get; set; }
		public bool IsVictory { get; set; }
		public string Title { get; set; }
		public DuelUser Own { get; set; }
		public DuelUser Opponent { get; set; }
		public int BeforeRankPoint { get; set; }
		public int AfterRankPoint { get; set; }
		public string PresentMessage { get; set; }
		/// <summary>
		/// Nullable, so an unset value is written as JSON null, distinct from false.
		/// </summary>
		public bool? IsRankUpOrDown { get; set; }
		public List<RewardItem> Reward { get; set; }
		public string AdviceMessage { get; set; }
		public string GoddessMessage { get; set; }
		public LeagueDuelReport LeagueDuelReport { get; set; }

		public override string ToString() {
			// Own and Opponent are passed straight to JsonExtensions.ToJson. The optional strings,
			// the flag, the reward list and the league report are written as the literal null when
			// unset.
			var fields = new string[] {
				"\"duel_id\":" + JsonExtensions.ToJson(this.DuelId),
				"\"is_victory\":" + JsonExtensions.ToJson(this.IsVictory),
				"\"title\":" + JsonExtensions.ToJson(this.Title),
				"\"own\":" + JsonExtensions.ToJson(this.Own),
				"\"opponent\":" + JsonExtensions.ToJson(this.Opponent),
				"\"before_rank_point\":" + JsonExtensions.ToJson(this.BeforeRankPoint),
				"\"after_rank_point\":" + JsonExtensions.ToJson(this.AfterRankPoint),
				"\"present_message\":" + (this.PresentMessage != null ? JsonExtensions.ToJson(this.PresentMessage) : "null"),
				"\"is_rank_up_or_down\":" + (this.IsRankUpOrDown.HasValue ? JsonExtensions.ToJson(this.IsRankUpOrDown) : "null"),
				"\"reward\":" + (this.Reward != null
					? "[" + string.Join(",", this.Reward.Select(item => JsonExtensions.ToJson(item)).ToArray()) + "]"
					: "null"),
				"\"advice_message\":" + (this.AdviceMessage != null ? JsonExtensions.ToJson(this.AdviceMessage) : "null"),
				"\"goddess_message\":" + (this.GoddessMessage != null ? JsonExtensions.ToJson(this.GoddessMessage) : "null"),
				"\"league_duel_report\":" + (this.LeagueDuelReport != null ? JsonExtensions.ToJson(this.LeagueDuelReport) : "null"),
			};
			// Wraps the comma-joined fragments in braces to form a single JSON object.
			return "{" + string.Join(",", fields) + "}";
		}

		public static DuelReport Parse(string json) {
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (DuelReport)null);
		}

		/// <summary>
		/// Expects the JSON text to hold an array and returns one DuelReport per element.
		/// </summary>
		public static List<DuelReport> ParseList(string json) {
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<DuelReport>)null);
		}
	}
}
