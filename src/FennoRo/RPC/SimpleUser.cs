/*
 * Pairs a user id with a name and converts it to and from JSON like the other RPC types, using the
 * keys user_id and user_name.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class SimpleUser {
		/// <summary>
		/// Leaves UserId at 0 and UserName null until they are set; the two-argument constructor
		/// sets both at once.
		/// </summary>
		public SimpleUser() {
		}
		
		public SimpleUser(int userId, String userName) {
			this.UserId = userId;
			this.UserName = userName;
		}
		
		public int UserId {
			get;
			set;
		}
		
		public String UserName {
			get;
			set;
		}
		public override String ToString() {
			var pairs = new String[] {
				"\"user_id\":" + this.UserId.ToJson(),
				"\"user_name\":" + this.UserName.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static SimpleUser Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((SimpleUser)null);
		}
		public static List<SimpleUser> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<SimpleUser>)null);
		}
	}
}
