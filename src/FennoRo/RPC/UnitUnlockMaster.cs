/*
 * Wraps a single message string with the same JSON round trip as the other RPC types.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class UnitUnlockMaster {
		public UnitUnlockMaster() {
		}
		
		public UnitUnlockMaster(String message) {
			this.Message = message;
		}
		
		//開放メッセージ
		public String Message {
			get;
			set;
		}
		/// <summary>
		/// With only one pair, String.Join adds no comma, so the output is a one-key object;
		/// Message is passed to ToJson without a null check.
		/// </summary>
		public override String ToString() {
			var pairs = new String[] {
				"\"message\":" + this.Message.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static UnitUnlockMaster Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((UnitUnlockMaster)null);
		}
		public static List<UnitUnlockMaster> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<UnitUnlockMaster>)null);
		}
	}
}
