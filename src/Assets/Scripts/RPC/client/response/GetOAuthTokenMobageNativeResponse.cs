namespace FennoRo.RPC
{

	/// <summary>
	/// GetOAuthTokenMobageNative.
	/// </summary>
	public class GetOAuthTokenMobageNativeResponse
	{
		// oauth_token
		public string OauthToken { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// Single-pair object built by hand; new properties must be added to this array.
			string[] json = {
				"\"oauth_token\":" + JsonExtensions.ToJson(OauthToken),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String GetOAuthTokenMobageNativeResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static GetOAuthTokenMobageNativeResponse Parse(string json)
		{
			// Text is parsed to JsonData and then handled like the JsonData overload.
			return GetOAuthTokenMobageNativeResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData GetOAuthTokenMobageNativeResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static GetOAuthTokenMobageNativeResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(GetOAuthTokenMobageNativeResponse));
		}
	}
}
