/*
 * Ties a stock id to one Skill and converts the pair to and from JSON like the other RPC types.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class SkillStock {
		public SkillStock() {
		}
		
		public SkillStock(int stockId, Skill skill) {
			this.StockId = stockId;
			this.Skill = skill;
		}
		
		public int StockId {
			get;
			set;
		}
		
		public Skill Skill {
			get;
			set;
		}
		public override String ToString() {
			// The Skill is written through the ToJson extension, so its nested layout comes from
			// that call rather than from this class; keys come out as stock_id, then skill.
			var pairs = new String[] {
				"\"stock_id\":" + this.StockId.ToJson(),
				"\"skill\":" + this.Skill.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static SkillStock Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((SkillStock)null);
		}
		public static List<SkillStock> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<SkillStock>)null);
		}
	}
}
