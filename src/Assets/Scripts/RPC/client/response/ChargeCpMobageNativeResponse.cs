namespace FennoRo.RPC
{

	/// <summary>
	/// ChargeCpMobageNative.
	/// </summary>
	public class ChargeCpMobageNativeResponse
	{
		// 所持ポイント情報
		public UserPoint UserPoint { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// A null UserPoint is written as the literal null by its ToJson, so the output stays
			// valid JSON.
			string[] json = {
				"\"user_point\":" + this.UserPoint.ToJson (),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String ChargeCpMobageNativeResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static ChargeCpMobageNativeResponse Parse(string json)
		{
			return ChargeCpMobageNativeResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData ChargeCpMobageNativeResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static ChargeCpMobageNativeResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and only selects the Create overload for this type.
			return jsonData.Create(default(ChargeCpMobageNativeResponse));
		}
	}
}
