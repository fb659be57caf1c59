/*
 * Describes one skill's master data, including per-level tables of experience thresholds and MP
 * costs that are indexed by a one-based skill level. GetNextExp and GetMp turn a level into a
 * table lookup and fall back to 0 once the level is past the end of the table. The integer type,
 * target and element fields are codes whose meanings are listed on the properties. Instances are
 * mapped from JSON by LitJson and written back by ToString with snake_case keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{
    /// <summary>
    /// スキルマスターデータ
    /// </summary>
    public class SkillMaster
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SkillMaster()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="skillId"></param>
        /// <param name="skillName"></param>
        /// <param name="skillComment"></param>
        /// <param name="skillType"></param>
        /// <param name="skillTarget"></param>
        /// <param name="skillElement"></param>
        /// <param name="exp"></param>
        /// <param name="mp"></param>
        /// <param name="expression"></param>
        public SkillMaster(
            int skillId, string skillName, string skillComment, int skillType, int skillTarget, int skillElement, List<int> exp, List<int> mp, List<Expression> expression)
        {
            // The lists are kept as passed in; GetMp checks Mp for null, while GetNextExp reads
            // Exp.Count and ToString enumerates Exp and Mp directly.
            this.SkillId = skillId;
            this.SkillName = skillName;
            this.SkillComment = skillComment;
            this.SkillType = skillType;
            this.SkillTarget = skillTarget;
            this.SkillElement = skillElement;
            this.Exp = exp;
            this.Mp = mp;
            this.Expression = expression;
        }

        #region 参照系ロジック
        /// <summary>
        /// 次スキルの為の経験値取得
        /// </summary>
        /// <param name="skillLevel"></param>
        /// <returns></returns>
        public int GetNextExp(int skillLevel)
        {
            // Zero is the fallback value returned when the level lies beyond the table.
            int result = 0;
            // Levels are one-based: with 5 entries, level 1 reads Exp[0], level 5 reads Exp[4],
            // and level 6 skips the lookup and returns 0.
            if (skillLevel <= this.Exp.Count)
            {
                result = this.Exp[skillLevel - 1];
            }
            return result;
        }
        /// <summary>
        /// スキル消費MP
        /// </summary>
        /// <param name="skillLevel">スキルレベル</param>
        /// <returns></returns>
        public int GetMp(int skillLevel)
        {
            // Uses the same one-based lookup as GetNextExp, plus a null check, so a skill with no
            // MP table costs 0 at every level.
            if (this.Mp != null && skillLevel <= this.Mp.Count)
            {
                return this.Mp[skillLevel - 1];
            }
            else
            {
                // Reached both when Mp is null and when the level exceeds the table length, for
                // example level 4 with a three-entry table.
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// スキルID
        /// </summary>
        public int SkillId { get; set; }
        /// <summary>
        /// スキル名
        /// </summary>
        public string SkillName { get; set; }
        /// <summary>
        /// スキルコメント
        /// </summary>
        public string SkillComment { get; set; }
        /// <summary>
        /// スキル属性
        /// （レベルアップ条件）
        ///      1.勝利で経験値獲得
        ///      2.先制攻撃ダメージ受け残りで経験値獲得
        ///      3.先制攻撃特定条件（先制時に割合変化するダメージ表記等）で攻撃時に経験値獲得
        ///      4.攻撃対象に対して（属性で攻撃対象となった場合）経験値獲得
        ///      5.先制攻撃被錯乱状態でダメージ受けた場合に経験値獲得
        /// </summary>
        public int SkillType { get; set; }
        /// <summary>
        /// スキル適用区分（使用対象）
        ///      1.敵（ユニット）
        ///      2.友軍（指揮官）
        ///      3.友軍（ユニット）
        ///      4.友軍（全員）
        ///      5.敵（全部隊）
        /// </summary>
        public int SkillTarget { get; set; }
        /// <summary>
        /// スキル属性（発動タイミング）
        ///      1.先制攻撃
        ///      2.反撃状態
        ///      3.錯乱状態
        ///      4.通常攻撃
        /// </summary>
        public int SkillElement { get; set; }
        /// <summary>
        /// レベル毎の到達経験値
        /// </summary>
        public List<int> Exp { get; set; }
        /// <summary>
        /// レベル毎の消費MP
        /// </summary>
        public List<int> Mp { get; set; }
        /// <summary>
        /// 影響式一覧
        /// （スキル規約とスキルレベルで拘束された影響の強さ）
        /// </summary>
        public List<Expression> Expression { get; set; }

        /// <summary>
        /// 文字列化（JSON）
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            // Exp and Mp are written as JSON arrays of their ToJson values; Expression is written
            // as null when unset, while Exp and Mp are enumerated with no null check.
            var attrs = new string[] {
                    "\"skill_id\":" + this.SkillId.ToJson(),
                    "\"skill_name\":" + this.SkillName.ToJson(),
                    "\"skill_comment\":" + this.SkillComment.ToJson(),
                    "\"skill_type\":" + this.SkillType.ToJson(),
                    "\"skill_target\":" + this.SkillTarget.ToJson(),
                    "\"skill_element\":" + this.SkillElement.ToJson(),
                    "\"exp\":[" + string.Join(",", Exp.Select((i) => { return i.ToJson(); }).ToArray()) + "]",
                    "\"mp\":[" + string.Join(",", Mp.Select((i) => { return i.ToJson(); }).ToArray()) + "]",
                    "\"expression\":" + (this.Expression != null ? "[" + string.Join(",", this.Expression.Select((i) => { return i.ToJson(); }).ToArray()) + "]" : "null")
                };
            // Wraps the nine key/value pairs in braces to form a single JSON object.
            return "{" + string.Join(",", attrs) + "}";
        }

        /// <summary>
        /// インスタンス取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static SkillMaster Parse(string json)
        {
            // The typed null argument selects the Create overload for SkillMaster; the fields,
            // including the nested lists, come from the parsed JSON.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((SkillMaster)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<SkillMaster> ParseList(string json)
        {
            // List form of Parse, giving one SkillMaster per element of a JSON array.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<SkillMaster>)null);
        }
    }
}
