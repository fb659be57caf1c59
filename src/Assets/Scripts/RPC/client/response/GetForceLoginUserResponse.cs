using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{

	/// <summary>
	/// GetForceLoginUser.
	/// </summary>
	public class GetForceLoginUserResponse
	{
		// ユーザリスト
		public List<SimpleUser> User { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// User must be set here; an empty list writes "user":[]. The cast only serves to pick
			// the IEnumerable Select.
			string[] json = {
				"\"user\":[" + string.Join(",", ((IEnumerable<SimpleUser>)User).Select(i => i.ToJson()).ToArray()) + "]",
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String GetForceLoginUserResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static GetForceLoginUserResponse Parse(string json)
		{
			return GetForceLoginUserResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData GetForceLoginUserResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static GetForceLoginUserResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and only picks the Create overload.
			return jsonData.Create(default(GetForceLoginUserResponse));
		}
	}
}
