namespace FennoRo.RPC
{

	/// <summary>
	/// CreateTransactionMobageNative.
	/// </summary>
	public class CreateTransactionMobageNativeResponse
	{
		// TransactionID
		public string TransactionId { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// Single-pair object; a new property must be added here by hand to be written.
			string[] json = {
				"\"transaction_id\":" + JsonExtensions.ToJson(TransactionId),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String CreateTransactionMobageNativeResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static CreateTransactionMobageNativeResponse Parse(string json)
		{
			// Text is parsed to JsonData and then goes through the same path as the JsonData
			// overload.
			return CreateTransactionMobageNativeResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData CreateTransactionMobageNativeResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static CreateTransactionMobageNativeResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(CreateTransactionMobageNativeResponse));
		}
	}
}
