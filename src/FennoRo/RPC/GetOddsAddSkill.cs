/*
 * Holds a list of AddSkill entries, written as the skill array. Parse rebuilds the object from
 * JSON text or JsonData.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class GetOddsAddSkillResponse {
		public GetOddsAddSkillResponse() {
		}

		public List<AddSkill> Skill { get; set; }

		public override string ToString() {
			// Skill is read without a null check, so it must be non-null. An empty list yields
			// "skill":[].
			string[] strings = {
				$"\"skill\":[{string.Join(",", Skill.Select(i => JsonExtensions.ToJson(i)).ToArray())}]",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static GetOddsAddSkillResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static GetOddsAddSkillResponse Parse(JsonData jsonData) {
			return jsonData.Create((GetOddsAddSkillResponse)null);
		}

	}
}
