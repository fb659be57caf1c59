namespace FennoRo.RPC
{

	/// <summary>
	/// ChargeCpMyCardWallet.
	/// </summary>
	public class ChargeCpMyCardWalletResponse
	{
		// ログイン状態
		public int Status { get; set; }
		// 認証コード
		public string AuthCode { get; set; }
		// ログインURL
		public string MycardLoginUrl { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// Keys are written in this order: status, auth_code, mycard_login_url. The join puts
			// commas only between entries.
			string[] json = {
				"\"status\":" + JsonExtensions.ToJson(Status),
				"\"auth_code\":" + JsonExtensions.ToJson(AuthCode),
				"\"mycard_login_url\":" + JsonExtensions.ToJson(MycardLoginUrl),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String ChargeCpMyCardWalletResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static ChargeCpMyCardWalletResponse Parse(string json)
		{
			return ChargeCpMyCardWalletResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData ChargeCpMyCardWalletResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static ChargeCpMyCardWalletResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and serves only to pick the Create overload for this response
			// type.
			return jsonData.Create(default(ChargeCpMyCardWalletResponse));
		}
	}
}
