/*
 * Describes one side of a duel: grade, name, combat power, the cards with their HP and an optional
 * battle type. It converts to and from JSON the same way as the other RPC records.
 */
namespace FennoRo.RPC {

	using System.Collections.Generic;
	using System.Linq;

	public class DuelUser {

		/// <summary>
		/// Values that BattleType may hold; the property itself stays a raw int?, so other numbers
		/// pass through unchecked.
		/// </summary>
		public enum BattleTypeId {
			/// <summary>ランクが上がる試合</summary>
			RankUp = 1,
			/// <summary>ランクが下がる試合</summary>
			RankDown = 2,
		}

		public DuelUser() {
		}

		public DuelUser(
			int grade,
			int? battleType,
			string name,
			int combatPower,
			List<CardAndHp> card)
		{
			this.Grade = grade;
			this.BattleType = battleType;
			this.Name = name;
			this.CombatPower = combatPower;
			this.Card = card;
		}

		public int Grade { get; set; }
		public int? BattleType { get; set; }
		public string Name { get; set; }
		public int CombatPower { get; set; }
		public List<CardAndHp> Card { get; set; }

		public override string ToString() {
			// BattleType becomes the literal null when unset, while Card is always written as an
			// array of its elements.
			var fields = new string[] {
				"\"grade\":" + JsonExtensions.ToJson(this.Grade),
				"\"battle_type\":" + (this.BattleType.HasValue ? JsonExtensions.ToJson(this.BattleType) : "null"),
				"\"name\":" + JsonExtensions.ToJson(this.Name),
				"\"combat_power\":" + JsonExtensions.ToJson(this.CombatPower),
				"\"card\":[" + string.Join(",", this.Card.Select(card => JsonExtensions.ToJson(card)).ToArray()) + "]",
			};
			return "{" + string.Join(",", fields) + "}";
		}

		public static DuelUser Parse(string json) {
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (DuelUser)null);
		}

		public static List<DuelUser> ParseList(string json) {
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<DuelUser>)null);
		}
	}
}
