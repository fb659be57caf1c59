namespace FennoRo.RPC
{

	/// <summary>
	/// GetBeforeExaminationMobageNative.
	/// </summary>
	public class GetBeforeExaminationMobageNativeResponse
	{
		// iOSサンドボックス計測
		public bool IsIosSandboxMode { get; set; }
		// 審査中フラグ
		public bool IsBeforeExamination { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// Both flags are always written, even when false, since a bool property has no absent
			// state.
			string[] json = {
				"\"is_ios_sandbox_mode\":" + JsonExtensions.ToJson(IsIosSandboxMode),
				"\"is_before_examination\":" + JsonExtensions.ToJson(IsBeforeExamination),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String GetBeforeExaminationMobageNativeResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static GetBeforeExaminationMobageNativeResponse Parse(string json)
		{
			// The text is parsed first and then handled by the JsonData overload, so both entry
			// points give the same result.
			return GetBeforeExaminationMobageNativeResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData GetBeforeExaminationMobageNativeResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static GetBeforeExaminationMobageNativeResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			return jsonData.Create(default(GetBeforeExaminationMobageNativeResponse));
		}
	}
}
