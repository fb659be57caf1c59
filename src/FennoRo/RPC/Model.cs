/*
 * Holds one skill's id, level and experience, read from JSON text through the mapper and written
 * back as a JSON object with snake_case keys.
 */
using LitJson.Solleren;
namespace FennoRo.RPC
{
    using System.Collections.Generic;
    public class Skill
    {
        public int SkillId { get; set; }
        public int SkillLevel { get; set; }
        public int SkillExp { get; set; }

        public static List<Skill> ParseList(string json)
        {
            // The typed null only selects the Create overload for the target type; it carries no
            // value.
            return JsonMapper.ToObject(json).Create((List<Skill>)null);
        }

        public static Skill Parse(string json)
        {
            return JsonMapper.ToObject(json).Create((Skill)null);
        }

        public override string ToString()
        {
            // Keys are written in a fixed order, joined by commas inside braces.
            var values = new[] {
                "\"skill_id\":" + this.SkillId.ToJson(),
                "\"skill_level\":" + this.SkillLevel.ToJson(),
                "\"skill_exp\":" + this.SkillExp.ToJson()
            };

            return "{" + string.Join(",", values) + "}";
        }

        public Skill(int skillId, int skillLevel, int skillExp)
        {
            this.SkillId = skillId;
            this.SkillLevel = skillLevel;
            this.SkillExp = skillExp;
        }

        public Skill Clone()
        {
            // MemberwiseClone is shallow, but every property is an int, so the copy shares no
            // state with the source.
            return base.MemberwiseClone() as Skill;
        }

        public Skill()
        {
        }
    }
}
