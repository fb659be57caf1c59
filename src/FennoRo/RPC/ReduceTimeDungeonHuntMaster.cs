/*
 * Holds four integer settings and converts them to and from JSON. Parse and ParseList turn JSON
 * text into one instance or a list through JsonMapper and Create, and ToString writes the
 * properties back as a JSON object with snake_case keys. An instance built with the empty
 * constructor has all four values at zero until they are assigned.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class ReduceTimeDungeonHuntMaster {
		public ReduceTimeDungeonHuntMaster() {
		}
		
		public ReduceTimeDungeonHuntMaster(int reduceRateForOneself, int reduceRateForAllianceMember, int reduceLimitTime, int reduceWarningTime) {
			this.ReduceRateForOneself = reduceRateForOneself;
			this.ReduceRateForAllianceMember = reduceRateForAllianceMember;
			this.ReduceLimitTime = reduceLimitTime;
			this.ReduceWarningTime = reduceWarningTime;
		}
		
		public int ReduceRateForOneself {
			get;
			set;
		}
		
		//同盟連携の時間減少割合：　自分は等倍なので不要
		public int ReduceRateForAllianceMember {
			get;
			set;
		}
		
		public int ReduceLimitTime {
			get;
			set;
		}
		
		public int ReduceWarningTime {
			get;
			set;
		}
		/// <summary>
		/// Builds the JSON by hand: each entry is a quoted key, a colon and the value's ToJson
		/// text, and String.Join puts commas only between entries, so the output has the shape
		/// {a,b,c,d} with no trailing comma; the comma after the last initializer element is C#
		/// syntax and adds no array element.
		/// </summary>
		public override String ToString() {
			var pairs = new String[] {
				"\"reduce_rate_for_oneself\":" + this.ReduceRateForOneself.ToJson(),
				"\"reduce_rate_for_alliance_member\":" + this.ReduceRateForAllianceMember.ToJson(),
				"\"reduce_limit_time\":" + this.ReduceLimitTime.ToJson(),
				"\"reduce_warning_time\":" + this.ReduceWarningTime.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static ReduceTimeDungeonHuntMaster Parse(String json) {
			var data = JsonMapper.ToObject(json);
			// The cast null carries no data; its static type selects the Create overload that
			// yields a single instance, and ParseList uses a List-typed null the same way.
			return data.Create((ReduceTimeDungeonHuntMaster)null);
		}
		public static List<ReduceTimeDungeonHuntMaster> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<ReduceTimeDungeonHuntMaster>)null);
		}
	}
}
