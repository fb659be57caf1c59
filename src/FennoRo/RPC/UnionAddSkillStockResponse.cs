/*
 * Holds the CardCharacter list returned by this skill stock call, with Parse reading it from JSON
 * and ToString writing it as a cards array.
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
    public class UnionAddSkillStockResponse {
        public UnionAddSkillStockResponse () {
        }

        public System.Collections.Generic.List<CardCharacter> Cards { get; set; }
        public override string ToString() {
            // Cards has no null guard and must be non-null, since Select throws
            // ArgumentNullException on a null source; an empty list still gives {"cards":[]}.
            string[] elements =  
            {
                "\"cards\":[" + String.Join(",", ((IEnumerable<CardCharacter>)Cards).Select(i=>i.ToJson()).ToArray<string>()) + "]",    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static UnionAddSkillStockResponse Parse(string json) {
            return UnionAddSkillStockResponse.Parse(JsonMapper.ToObject(json));
        }

        public static UnionAddSkillStockResponse Parse(JsonData jsonData) {
            return jsonData.Create((UnionAddSkillStockResponse)null);
        
        }
    }
}
