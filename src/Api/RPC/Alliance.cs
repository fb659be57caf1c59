/*
 * Holds an alliance's numeric ID and its name, converting them to JSON with ToString and back from
 * JSON with Parse and ParseList. Both parse methods first turn the text into a LitJson.Solleren
 * tree. JsonExtensions.Create then builds either one Alliance or a List<Alliance>, depending on
 * the typed null it is passed.
 */
using System.Linq;
using System.Collections.Generic;

namespace FennoRo.RPC {
#pragma warning disable 642, 219, 168, 3021

    /// <summary>
    /// アライアンス基本情報
    /// </summary>
    public class Alliance {

        public Alliance(){
        }
        public Alliance(int allianceId, string allianceName){
            AllianceId = allianceId;
            AllianceName = allianceName;
        }

        /// <summary>
        /// アライアンスID
        /// </summary>
        public int AllianceId { get; set; }

        /// <summary>
        /// アライアンス名
        /// </summary>
        public string AllianceName { get; set; }
        
        public override string ToString() {
            // AllianceName goes to ToJson with no null check, unlike the nullable fields in other
            // classes here, so what a null name produces is decided by ToJson.
            var elems = new string[]{ "\"alliance_id\":" + JsonExtensions.ToJson(AllianceId) , "\"alliance_name\":" + JsonExtensions.ToJson(AllianceName) };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static Alliance Parse(string json){
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (Alliance)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<Alliance> ParseList(string json){
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<Alliance>)null);
        }
    }

#pragma warning restore 642, 219, 168, 3021

}
