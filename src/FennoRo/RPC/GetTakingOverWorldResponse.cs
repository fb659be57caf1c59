/*
 * Holds the data for taking over a world: per-world info entries, a Cp value, a list of items and
 * TakingOverCardNum. Parse fills it from JSON and ToString writes all four back under snake_case
 * keys.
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
    public class GetTakingOverWorldResponse {
        public GetTakingOverWorldResponse () {
        }

        public System.Collections.Generic.List<TakingOverWorldInfo> TakingOverWorld { get; set; }
        public int Cp { get; set; }
        public System.Collections.Generic.List<TakingOverWorldItem> TakingOverItems { get; set; }
        public int TakingOverCardNum { get; set; }
        public override string ToString() {
            // The two lists are handled differently: taking_over_items writes null for a null
            // list, while taking_over_world has no guard, so TakingOverWorld must be non-null
            // because Select throws on a null source.
            string[] elements =  
            {
                "\"taking_over_world\":[" + String.Join(",", ((IEnumerable<TakingOverWorldInfo>)TakingOverWorld).Select(i=>i.ToJson()).ToArray<string>()) + "]",
                "\"cp\":" + Cp.ToJson(),
                "\"taking_over_items\":" + (TakingOverItems != null? "[" + string.Join(",", ((IEnumerable<TakingOverWorldItem>)TakingOverItems).Select(i=>i.ToJson()).ToArray<string>()) + "]" : "null"),
                "\"taking_over_card_num\":" + TakingOverCardNum.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetTakingOverWorldResponse Parse(string json) {
            return GetTakingOverWorldResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetTakingOverWorldResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetTakingOverWorldResponse)null);
        
        }
    }
}
