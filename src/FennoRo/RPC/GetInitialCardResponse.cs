/*
 * Holds the starting card choices, a list of CardCharacterMaster records and a list of comment
 * strings, converting them from JSON in Parse and back to JSON in ToString.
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
    public class GetInitialCardResponse {
        public GetInitialCardResponse () {
        }

        public System.Collections.Generic.List<CardCharacterMaster> Card { get; set; }
        public System.Collections.Generic.List<string> CardComment { get; set; }
        public override string ToString() {
            // Both lists must be non-null here because neither has a null guard and Select rejects
            // a null source; each comment string is serialized through ToJson like the cards.
            string[] elements =  
            {
                "\"card\":[" + String.Join(",", ((IEnumerable<CardCharacterMaster>)Card).Select(i=>i.ToJson()).ToArray<string>()) + "]",
                "\"card_comment\":[" + String.Join(",", ((IEnumerable<string>)CardComment).Select(i=>i.ToJson()).ToArray<string>()) + "]",    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetInitialCardResponse Parse(string json) {
            return GetInitialCardResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetInitialCardResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetInitialCardResponse)null);
        
        }
    }
}
