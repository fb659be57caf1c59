/*
 * Records a purchasable charge item group by its ID, together with a validity limit kept as a
 * string. ToString produces a two-member JSON object. Parse or ParseList build instances from JSON
 * text through LitJson.Solleren and JsonExtensions.Create.
 */
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{
#pragma warning disable 642, 219, 168, 3021


    /// <summary>
    /// 課金商品情報
    /// </summary>
    public class ChargeStatus
    {



        public ChargeStatus()
        {
        }
        public ChargeStatus(int chargeGroupId, string validDate)
        {
            ChargeGroupId = chargeGroupId;
            ValidDate = validDate;
        }

        /// <summary>
        /// 課金商品ID
        /// </summary>
        public int ChargeGroupId { get; set; }

        /// <summary>
        /// 有効期限
        /// </summary>
        public string ValidDate { get; set; }

        public override string ToString() {
            // ValidDate is passed to ToJson as plain text, with no date parsing or formatting, so
            // its format is whatever was stored.
            var elems = new string[] { "\"charge_group_id\":" + JsonExtensions.ToJson(ChargeGroupId), "\"valid_date\":" + JsonExtensions.ToJson(ValidDate) };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static ChargeStatus Parse(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (ChargeStatus)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<ChargeStatus> ParseList(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<ChargeStatus>)null);
        }
    }
#pragma warning restore 642, 219, 168, 3021

}
