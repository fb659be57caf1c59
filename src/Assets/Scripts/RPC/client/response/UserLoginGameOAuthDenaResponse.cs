namespace FennoRo.RPC
{

	/// <summary>
	/// UserLoginGameOAuthDena.
	/// </summary>
	public class UserLoginGameOAuthDenaResponse
	{
		// OAuthログイントークン
		public string LoginToken { get; set; }
		// 同意したかどうか
		public bool AgreementFlg { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// AgreementFlg is always written, even when false, since a bool property cannot be
			// absent.
			string[] json = {
				"\"login_token\":" + JsonExtensions.ToJson(LoginToken),
				"\"agreement_flg\":" + JsonExtensions.ToJson(AgreementFlg),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String UserLoginGameOAuthDenaResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static UserLoginGameOAuthDenaResponse Parse(string json)
		{
			return UserLoginGameOAuthDenaResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData UserLoginGameOAuthDenaResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static UserLoginGameOAuthDenaResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and only selects the Create overload for this response type.
			return jsonData.Create(default(UserLoginGameOAuthDenaResponse));
		}
	}
}
