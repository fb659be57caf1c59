using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{

	/// <summary>
	/// GetForceLoginWorld.
	/// </summary>
	public class GetForceLoginWorldResponse
	{
		// ゲームワールドリスト
		public List<GameWorld> GameWorld { get; set; }

		/// <summary>
		/// To Json Object.
		/// </summary>
		public override string ToString ()
		{
			// GameWorld must be set here; an empty list gives "game_world":[], and entries follow
			// list order.
			string[] json = {
				"\"game_world\":[" + string.Join(",", GameWorld.Select(i => i.ToJson()).ToArray()) + "]",
			};
			return "{" + string.Join(",", json) + "}";
		}

		/// <summary>
		/// From String GetForceLoginWorldResponse.
		/// </summary>
		/// <param name="json">Json text</param>
		public static GetForceLoginWorldResponse Parse(string json)
		{
			return GetForceLoginWorldResponse.Parse(LitJson.Solleren.JsonMapper.ToObject(json));
		}
		/// <summary>
		/// From JsonData GetForceLoginWorldResponse.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public static GetForceLoginWorldResponse Parse(LitJson.Solleren.JsonData jsonData)
		{
			// default(...) is null and only selects the Create overload for this type.
			return jsonData.Create(default(GetForceLoginWorldResponse));
		}
	}
}
