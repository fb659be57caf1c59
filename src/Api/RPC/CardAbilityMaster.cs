/*
 * Describes one card ability as master data: an ID, a name, a rank, a supplementary note and an
 * optional status key with its adjustment value. ToString builds the JSON object by hand. Parse
 * and ParseList read JSON text into one record or a list through LitJson.Solleren and
 * JsonExtensions.Create.
 */
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{
#pragma warning disable 642, 219, 168, 3021


    /// <summary>
    /// カード特技マスタ
    /// </summary>
    public class CardAbilityMaster
    {


        public CardAbilityMaster()
        {
        }
        public CardAbilityMaster(int abilityId, string abilityName, int abilityRank, string abilityComment, int? statusKey, double? statusValue)
        {
            AbilityId = abilityId;
            AbilityName = abilityName;
            AbilityRank = abilityRank;
            AbilityComment = abilityComment;
            // StatusKey and StatusValue are nullable, so an ability can carry no status adjustment
            // at all. Nothing here ties the two together, so one may be set while the other is
            // null.
            StatusKey = statusKey;
            StatusValue = statusValue;
        }

        /// <summary>
        /// 特技ID
        /// </summary>
        public int AbilityId { get; set; }

        /// <summary>
        /// 特技名
        /// </summary>
        public string AbilityName { get; set; }

        /// <summary>
        /// 特技ランク
        /// </summary>
        public int AbilityRank { get; set; }

        /// <summary>
        /// 特技補足説明
        /// </summary>
        public string AbilityComment { get; set; }

        /// <summary>
        /// ステータスキー
        /// </summary>
        public int? StatusKey { get; set; }

        /// <summary>
        /// ステータス補正値
        /// </summary>
        public double? StatusValue { get; set; }

        public override string ToString() {
            // Only the two nullable fields are null-checked, and each is written as the literal
            // null when unset; the name and comment strings go straight to ToJson.
            var elems = new string[] { "\"ability_id\":" + JsonExtensions.ToJson(AbilityId), "\"ability_name\":" + JsonExtensions.ToJson(AbilityName), "\"ability_rank\":" + JsonExtensions.ToJson(AbilityRank), "\"ability_comment\":" + JsonExtensions.ToJson(AbilityComment), "\"status_key\":" + (StatusKey != null ? JsonExtensions.ToJson(StatusKey) : "null"), "\"status_value\":" + (StatusValue != null ? JsonExtensions.ToJson(StatusValue) : "null") };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static CardAbilityMaster Parse(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (CardAbilityMaster)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<CardAbilityMaster> ParseList(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<CardAbilityMaster>)null);
        }
    }
#pragma warning restore 642, 219, 168, 3021

}
