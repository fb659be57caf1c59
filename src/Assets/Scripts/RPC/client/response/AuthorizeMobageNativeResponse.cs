namespace FennoRo.RPC
{

	/// <summary>
	/// AuthorizeMobageNative.
	/// </summary>
	public class AuthorizeMobageNativeResponse
	{
		// ログイントークン
		public string LoginToken { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// Each entry is a complete key:value pair. The trailing comma belongs to the C# array
			// initializer and never reaches the output.
			string[] json = {
				"\"login_token\":" + JsonExtensions.ToJson(LoginToken),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String AuthorizeMobageNativeResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static AuthorizeMobageNativeResponse Parse(string json)
		{
			// Both Parse overloads end in the Create overload, so field handling changes belong
			// there only.
			return AuthorizeMobageNativeResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData AuthorizeMobageNativeResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static AuthorizeMobageNativeResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(AuthorizeMobageNativeResponse));
		}
	}
}
