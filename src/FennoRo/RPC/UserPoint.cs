/*
 * Holds three integer point values and converts them to and from JSON with the keys sp, cp and kp.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class UserPoint {
		public UserPoint() {
		}
		
		/// <summary>
		/// Takes the values in sp, cp, kp order; the empty constructor instead leaves all three at
		/// 0.
		/// </summary>
		public UserPoint(int sp, int cp, int kp) {
			this.Sp = sp;
			this.Cp = cp;
			this.Kp = kp;
		}
		
		//SPポイント
		public int Sp {
			get;
			set;
		}
		
		//CPポイント
		public int Cp {
			get;
			set;
		}
		
		//KPポイント
		public int Kp {
			get;
			set;
		}
		public override String ToString() {
			var pairs = new String[] {
				"\"sp\":" + this.Sp.ToJson(),
				"\"cp\":" + this.Cp.ToJson(),
				"\"kp\":" + this.Kp.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static UserPoint Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((UserPoint)null);
		}
		public static List<UserPoint> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<UserPoint>)null);
		}
	}
}
