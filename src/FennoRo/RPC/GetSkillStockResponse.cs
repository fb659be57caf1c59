/*
 * Holds the list of SkillStock entries returned by a skill stock query, with Parse reading it from
 * JSON and ToString writing it under the skill_stock key.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class GetSkillStockResponse {
        public GetSkillStockResponse () {
        }

        public System.Collections.Generic.List<SkillStock> SkillStock { get; set; }
        public override string ToString() {
            // A null list becomes the literal null rather than an empty array, so the output tells
            // a null list from an empty one, which gives [].
            string[] elements =  
            {
                "\"skill_stock\":" + (SkillStock != null? "[" + string.Join(",", ((IEnumerable<SkillStock>)SkillStock).Select(i=>i.ToJson()).ToArray<string>()) + "]" : "null"),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetSkillStockResponse Parse(string json) {
            return GetSkillStockResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetSkillStockResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetSkillStockResponse)null);
        
        }
    }
}
