namespace FennoRo.RPC
{

	/// <summary>
	/// UpdateLoginInfoMobageNative.
	/// </summary>
	public class UpdateLoginInfoMobageNativeResponse
	{
		// 新しいログイントークン
		public string NewLoginToken { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// The new token is written under its own key, new_login_token, not login_token.
			string[] json = {
				"\"new_login_token\":" + JsonExtensions.ToJson(NewLoginToken),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String UpdateLoginInfoMobageNativeResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static UpdateLoginInfoMobageNativeResponse Parse(string json)
		{
			// Both Parse overloads end in Create, so field handling lives there.
			return UpdateLoginInfoMobageNativeResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData UpdateLoginInfoMobageNativeResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static UpdateLoginInfoMobageNativeResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(UpdateLoginInfoMobageNativeResponse));
		}
	}
}
