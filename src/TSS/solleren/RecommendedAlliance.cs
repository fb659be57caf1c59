using System.Collections.Generic;

namespace FennoRo.RPC
{
    /// <summary>
    /// 推奨シンジケーツ
    /// </summary>
    public class RecommendedAlliance
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecommendedAlliance()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="member"></param>
        /// <param name="maxMember"></param>
        /// <param name="description"></param>
        public RecommendedAlliance(
            Alliance alliance, int member, int maxMember, string description)
        {
            // IsJoinRequested is not a constructor argument; it starts false until set.
            this.Alliance = alliance;
            this.Member = member;
            this.MaxMember = maxMember;
            this.Description = description;
        }

        /// <summary>
        /// 参加申請済みかどうか
        /// </summary>
        public bool IsJoinRequested { get; set; }

        /// <summary>
        /// シンジケーツ
        /// </summary>
        public Alliance Alliance { get; set; }
        /// <summary>
        /// メンバー数
        /// </summary>
        public int Member { get; set; }
        /// <summary>
        /// 最大参加可能人数
        /// </summary>
        public int MaxMember { get; set; }
        /// <summary>
        /// 説明文
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 文字列化（JSON）
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            // IsJoinRequested has no key here, so this output never carries it. Keys are
            // hand-written in snake_case, so renaming a property does not change them.
            var attrs = new string[] {
                    "\"alliance\":" + this.Alliance.ToJson(),
                    "\"member\":" + this.Member.ToJson(),
                    "\"max_member\":" + this.MaxMember.ToJson(),
                    "\"description\":" + this.Description.ToJson()
                };
            return "{" + string.Join(",", attrs) + "}";
        }

        /// <summary>
        /// インスタンス取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static RecommendedAlliance Parse(string json)
        {
            // The typed null only selects the Create overload for the target type.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((RecommendedAlliance)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<RecommendedAlliance> ParseList(string json)
        {
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<RecommendedAlliance>)null);
        }
    }
}
