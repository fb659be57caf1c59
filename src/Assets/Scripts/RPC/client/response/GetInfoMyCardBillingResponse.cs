namespace FennoRo.RPC
{

	/// <summary>
	/// GetInfoMyCardBilling.
	/// </summary>
	public class GetInfoMyCardBillingResponse
	{
		// 利用可能かどうか
		public string Result { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// Result is carried as a string, so it is written and read as text rather than as a
			// boolean.
			string[] json = {
				"\"result\":" + JsonExtensions.ToJson(Result),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String GetInfoMyCardBillingResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static GetInfoMyCardBillingResponse Parse(string json)
		{
			// Both Parse overloads share one path through Create.
			return GetInfoMyCardBillingResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData GetInfoMyCardBillingResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static GetInfoMyCardBillingResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(GetInfoMyCardBillingResponse));
		}
	}
}
