using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{

	/// <summary>
	/// GetRecommendedAlliance.
	/// </summary>
	public class GetRecommendedAllianceResponse
	{
		// オススメ同盟リスト
		public List<RecommendedAlliance> RecommendedAlliance { get; set; }
		// 警告テキスト
		public string WarningText { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// A null list is written as null, not [], so null and empty stay distinct; an empty
			// list gives "recommended_alliance":[].
			string[] json = {
				"\"recommended_alliance\":" + (this.RecommendedAlliance != null ? "[" + string.Join(",", this.RecommendedAlliance.Select(i => i.ToJson()).ToArray()) + "]" : "null"),
				"\"warning_text\":" + (this.WarningText != null ? JsonExtensions.ToJson(this.WarningText) : "null"),
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String GetRecommendedAllianceResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static GetRecommendedAllianceResponse Parse(string json)
		{
			return GetRecommendedAllianceResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData GetRecommendedAllianceResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static GetRecommendedAllianceResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and only picks the Create overload.
			return jsonData.Create(default(GetRecommendedAllianceResponse));
		}
	}
}
