/*
 * Holds twenty properties: grade, point and rank figures, win and loss counts, reward items, card
 * ids, time strings, league data, notification messages and report lists. ToString turns each
 * property into a "key":value fragment in declaration order and wraps the comma-joined fragments
 * in braces. Parse goes from JSON text through JsonMapper.ToObject to the Create extension on
 * JsonData.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class GetDuelResponse {
		public GetDuelResponse() {
		}

		public int Grade { get; set; }
		public int Point { get; set; }
		public int Rank { get; set; }
		/// <summary>
		/// When RewardGrade has no value, ToString writes reward_grade as null instead of calling
		/// ToJson.
		/// </summary>
		public int? RewardGrade { get; set; }
		public List<RewardItem> Reward { get; set; }
		public string Message { get; set; }
		public int RecordWin { get; set; }
		public int RecordLose { get; set; }
		public string NextDuelTime { get; set; }
		/// <summary>
		/// Elements are nullable ints, and each one, null or not, goes through
		/// JsonExtensions.ToJson on its own.
		/// </summary>
		public List<int?> CardId { get; set; }
		public bool CanEntry { get; set; }
		public bool LeagueDuelVisible { get; set; }
		public LeagueDuel LeagueDuel { get; set; }
		public string PermitDissolveTime { get; set; }
		public string LimitDissolveTime { get; set; }
		public int MaxCost { get; set; }
		/// <summary>
		/// The same rule applies as for RewardGrade: no value means max_rarity is written as null.
		/// </summary>
		public int? MaxRarity { get; set; }
		public List<string> NotificationMessage { get; set; }
		public List<DuelReport> DuelReport { get; set; }
		public bool IsLimitedtimeDuelNoticePageConfirmed { get; set; }

		public override string ToString() {
			// Null checks guard only the lists, message and league_duel. The three time strings
			// call ToJson directly, so what a null string becomes is up to that extension.
			string[] strings = {
				$"\"grade\":{Grade.ToJson()}",
				$"\"point\":{Point.ToJson()}",
				$"\"rank\":{Rank.ToJson()}",
				$"\"reward_grade\":{(RewardGrade.HasValue ? RewardGrade.ToJson() : "null")}",
				$"\"reward\":{(Reward != null ? $"[{string.Join(",", Reward.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
				$"\"message\":{(Message != null ? Message.ToJson() : "null")}",
				$"\"record_win\":{RecordWin.ToJson()}",
				$"\"record_lose\":{RecordLose.ToJson()}",
				$"\"next_duel_time\":{NextDuelTime.ToJson()}",
				$"\"card_id\":{(CardId != null ? $"[{string.Join(",", CardId.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
				$"\"can_entry\":{CanEntry.ToJson()}",
				$"\"league_duel_visible\":{LeagueDuelVisible.ToJson()}",
				$"\"league_duel\":{(LeagueDuel != null ? (LeagueDuel).ToJson() : "null")}",
				$"\"permit_dissolve_time\":{PermitDissolveTime.ToJson()}",
				$"\"limit_dissolve_time\":{LimitDissolveTime.ToJson()}",
				$"\"max_cost\":{MaxCost.ToJson()}",
				$"\"max_rarity\":{(MaxRarity.HasValue ? MaxRarity.ToJson() : "null")}",
				$"\"notification_message\":{(NotificationMessage != null ? $"[{string.Join(",", NotificationMessage.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
				$"\"duel_report\":{(DuelReport != null ? $"[{string.Join(",", DuelReport.Select(i => JsonExtensions.ToJson(i)).ToArray())}]" : "null")}",
				$"\"is_limitedtime_duel_notice_page_confirmed\":{IsLimitedtimeDuelNoticePageConfirmed.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static GetDuelResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static GetDuelResponse Parse(JsonData jsonData) {
			return jsonData.Create((GetDuelResponse)null);
		}

	}
}
