/*
 * Carries one skill ID and its activation probability as a value object that moves to and from
 * JSON. ToString writes the two properties out as a JSON object by string concatenation. Parse and
 * ParseList read text with LitJson.Solleren.JsonMapper.ToObject and hand the resulting tree to
 * JsonExtensions.Create, which builds either one object or a list.
 */
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{
#pragma warning disable 642, 219, 168, 3021


    /// <summary>
    /// 追加スキル情報
    /// </summary>
    public class AddSkill
    {


        public AddSkill()
        {
        }
        /// <summary>
        /// Nothing here checks that probability falls within its documented range; any double is
        /// stored as given.
        /// </summary>
        public AddSkill(int skillId, double probability)
        {
            SkillId = skillId;
            Probability = probability;
        }

        /// <summary>
        /// スキルID
        /// </summary>
        public int SkillId { get; set; }

        /// <summary>
        /// 発動確率(MAXが100)
        /// </summary>
        public double Probability { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"skill_id\":" + JsonExtensions.ToJson(SkillId), "\"probability\":" + JsonExtensions.ToJson(Probability) };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static AddSkill Parse(string json)
        {
            // The cast null carries no data; its static type alone tells JsonExtensions.Create
            // which type to build.
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (AddSkill)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<AddSkill> ParseList(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<AddSkill>)null);
        }
    }
#pragma warning restore 642, 219, 168, 3021

}
