namespace FennoRo.RPC
{

	/// <summary>
	/// ForceLogin.
	/// </summary>
	public class ForceLoginResponse
	{
		// ログインユーザ情報
		public LoginUserInfo LoginUserInfo { get; set; }
		// キャンペーン情報
		public CampaignInfo CampaignInfo { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// Both nested objects are written through their own ToJson extensions, and each
			// supplies the value text after its key.
			string[] json = {
				"\"login_user_info\":" + this.LoginUserInfo.ToJson (),
				"\"campaign_info\":" + this.CampaignInfo.ToJson (),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String ForceLoginResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static ForceLoginResponse Parse(string json)
		{
			return ForceLoginResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData ForceLoginResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static ForceLoginResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and only selects the Create overload.
			return jsonData.Create(default(ForceLoginResponse));
		}
	}
}
