/*
 * Wraps the last-updated timestamp of campaign data, which is kept as a string rather than a
 * parsed date. ToString writes it as a one-member JSON object. Parse or ParseList build instances
 * from JSON text through LitJson.Solleren and JsonExtensions.Create.
 */
using System.Linq;
using System.Collections.Generic;

namespace FennoRo.RPC {
#pragma warning disable 642, 219, 168, 3021

    /// <summary>
    /// キャンペーン情報
    /// </summary>
    public class CampaignInfo {

        public CampaignInfo(){
        }
        public CampaignInfo(string updateDate){
            UpdateDate = updateDate;
        }

        /// <summary>
        /// キャンペーン最終更新日時
        /// </summary>
        public string UpdateDate { get; set; }
        
        public override string ToString() {
            // With only one element, the comma join adds no separator, so the result is an object
            // holding just update_date.
            var elems = new string[]{ "\"update_date\":" + JsonExtensions.ToJson(UpdateDate) };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static CampaignInfo Parse(string json){
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (CampaignInfo)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<CampaignInfo> ParseList(string json){
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<CampaignInfo>)null);
        }
    }

#pragma warning restore 642, 219, 168, 3021

}
