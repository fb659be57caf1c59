namespace FennoRo.RPC
{

	/// <summary>
	/// SendInviteMobageNative.
	/// </summary>
	public class SendInviteMobageNativeResponse
	{
		// 送信件数
		public int InviteCnt { get; set; }
		// 送信済件数
		public int AlreadyCnt { get; set; }
		// おくりものをもらった件数
		public int PresentCnt { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// All three counts are always written, zeros included, because int properties have no
			// absent state.
			string[] json = {
				"\"invite_cnt\":" + JsonExtensions.ToJson(InviteCnt),
				"\"already_cnt\":" + JsonExtensions.ToJson(AlreadyCnt),
				"\"present_cnt\":" + JsonExtensions.ToJson(PresentCnt),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String SendInviteMobageNativeResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static SendInviteMobageNativeResponse Parse(string json)
		{
			// Text is parsed first and then handled by the JsonData overload, so both entry points
			// agree.
			return SendInviteMobageNativeResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData SendInviteMobageNativeResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static SendInviteMobageNativeResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(SendInviteMobageNativeResponse));
		}
	}
}
