/*
 * Describes one team member, with a grade, a name, a combat power and a list of card numbers, and
 * converts it to and from JSON like the other RPC types.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using LitJson.Solleren;

	public class TeamMember {
		public TeamMember() {
		}
		
		public TeamMember(int grade, String name, int combatPower, List<int> cardNumbers) {
			this.Grade = grade;
			this.Name = name;
			this.CombatPower = combatPower;
			// The list reference is kept as given, so changes the caller makes to it afterwards
			// also show in CardNumbers and in later ToString output.
			this.CardNumbers = cardNumbers;
		}
		
		//隊員ランク/0:隊長/1:副隊長/2:長老/3:隊員
		public int Grade {
			get;
			set;
		}
		
		//隊員ユーザー名
		public String Name {
			get;
			set;
		}
		
		//戦力
		public int CombatPower {
			get;
			set;
		}
		
		//所持カード「固有番号（端末上の管理値）」
		public List<int> CardNumbers {
			get;
			set;
		}
		public override String ToString() {
			// card_numbers is written as a bracketed, comma-joined array of each number's ToJson
			// text; an empty list gives [], and a null list makes Select throw
			// ArgumentNullException.
			var pairs = new String[] {
				"\"grade\":" + this.Grade.ToJson(),
				"\"name\":" + this.Name.ToJson(),
				"\"combat_power\":" + this.CombatPower.ToJson(),
				"\"card_numbers\":[" + String.Join(",", this.CardNumbers.Select(i => i.ToJson()).ToArray()) + "]",
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static TeamMember Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((TeamMember)null);
		}
		public static List<TeamMember> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<TeamMember>)null);
		}
	}
}
