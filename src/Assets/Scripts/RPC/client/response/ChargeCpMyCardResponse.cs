namespace FennoRo.RPC
{

	/// <summary>
	/// ChargeCpMyCard.
	/// </summary>
	public class ChargeCpMyCardResponse
	{
		// 所持ポイント情報
		public UserPoint UserPoint { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// UserPoint may be null; its ToJson then gives {"user_point":null}.
			string[] json = {
				"\"user_point\":" + this.UserPoint.ToJson (),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String ChargeCpMyCardResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static ChargeCpMyCardResponse Parse(string json)
		{
			return ChargeCpMyCardResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData ChargeCpMyCardResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static ChargeCpMyCardResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and only picks the matching Create overload.
			return jsonData.Create(default(ChargeCpMyCardResponse));
		}
	}
}
