/*
 * Describes a world by id, name and registration flag, plus two values that may be missing, and
 * converts it to and from JSON like the other RPC types. UserName and CardCount are the optional
 * ones, and ToString writes them as null when they are unset.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class TakingOverWorldInfo {
		public TakingOverWorldInfo() {
		}
		
		/// <summary>
		/// Boolean and bool name the same System.Boolean type, so registFlg maps straight onto
		/// RegistFlg; cardCount may be null.
		/// </summary>
		public TakingOverWorldInfo(int worldId, String worldName, String userName, Boolean registFlg, int? cardCount) {
			this.WorldId = worldId;
			this.WorldName = worldName;
			this.UserName = userName;
			this.RegistFlg = registFlg;
			this.CardCount = cardCount;
		}
		
		public int WorldId {
			get;
			set;
		}
		
		public String WorldName {
			get;
			set;
		}
		
		//ログイン後取得のみ
		public String UserName {
			get;
			set;
		}
		
		public bool RegistFlg {
			get;
			set;
		}
		
		//ログイン後取得のみ
		public int? CardCount {
			get;
			set;
		}
		public override String ToString() {
			// Unlike UserName, WorldName has no null branch and goes directly to ToJson; keys
			// appear in the order world_id, world_name, user_name, regist_flg, card_count.
			var pairs = new String[] {
				"\"world_id\":" + this.WorldId.ToJson(),
				"\"world_name\":" + this.WorldName.ToJson(),
				"\"user_name\":" + (this.UserName != null ? this.UserName.ToJson() : "null"),
				"\"regist_flg\":" + this.RegistFlg.ToJson(),
				"\"card_count\":" + (this.CardCount.HasValue ? this.CardCount.ToJson() : "null"),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static TakingOverWorldInfo Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((TakingOverWorldInfo)null);
		}
		public static List<TakingOverWorldInfo> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<TakingOverWorldInfo>)null);
		}
	}
}
