namespace FennoRo.RPC
{

	/// <summary>
	/// ChargeCpMyCardBilling.
	/// </summary>
	public class ChargeCpMyCardBillingResponse
	{
		// 認証コード
		public string AuthCode { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// The object is built by hand, so a new property must be added to this array to appear
			// in the output.
			string[] json = {
				"\"auth_code\":" + JsonExtensions.ToJson(AuthCode),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String ChargeCpMyCardBillingResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static ChargeCpMyCardBillingResponse Parse(string json)
		{
			// The text is parsed to JsonData first and then handled exactly like the JsonData
			// overload.
			return ChargeCpMyCardBillingResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData ChargeCpMyCardBillingResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static ChargeCpMyCardBillingResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(ChargeCpMyCardBillingResponse));
		}
	}
}
