namespace FennoRo.RPC
{

	/// <summary>
	/// UserLoginGameOAuth.
	/// </summary>
	public class UserLoginGameOAuthResponse
	{
		// OAuthログイントークン
		public string LoginToken { get; set; }
		// 同意したかどうか
		public bool AgreementFlg { get; set; }
		// ユーザーは有効化済みかどうか
		public bool IsActivated { get; set; }
		// 初回のユーザーのFWID
		public string FirstOwnerId { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// Both flags are always written, even when false; the two strings go through the
			// string ToJson overload.
			string[] json = {
				"\"login_token\":" + JsonExtensions.ToJson(LoginToken),
				"\"agreement_flg\":" + JsonExtensions.ToJson(AgreementFlg),
				"\"is_activated\":" + JsonExtensions.ToJson(IsActivated),
				"\"first_owner_id\":" + JsonExtensions.ToJson(FirstOwnerId),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String UserLoginGameOAuthResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static UserLoginGameOAuthResponse Parse(string json)
		{
			return UserLoginGameOAuthResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData UserLoginGameOAuthResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static UserLoginGameOAuthResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and only picks the Create overload, which both Parse entry
			// points share.
			return jsonData.Create(default(UserLoginGameOAuthResponse));
		}
	}
}
