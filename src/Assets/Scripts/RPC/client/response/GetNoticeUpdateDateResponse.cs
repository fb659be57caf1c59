namespace FennoRo.RPC
{

	/// <summary>
	/// GetNoticeUpdateDate.
	/// </summary>
	public class GetNoticeUpdateDateResponse
	{
		// お知らせ最終更新日
		public string UpdateDate { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// The date stays text; nothing here converts it to a date type.
			string[] json = {
				"\"update_date\":" + JsonExtensions.ToJson(UpdateDate),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String GetNoticeUpdateDateResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static GetNoticeUpdateDateResponse Parse(string json)
		{
			// Both Parse overloads share one path through Create, so field handling lives there.
			return GetNoticeUpdateDateResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData GetNoticeUpdateDateResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static GetNoticeUpdateDateResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(GetNoticeUpdateDateResponse));
		}
	}
}
