/*
 * Holds the result of reserving skill stock, a UserPoint and a CardCharacter list, with Parse
 * reading it from JSON and ToString writing it back.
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
    public class ReserveSkillStockResponse {
        public ReserveSkillStockResponse () {
        }

        public UserPoint UserPoint { get; set; }
        public System.Collections.Generic.List<CardCharacter> Cards { get; set; }
        public override string ToString() {
            // Neither field is guarded; Cards in particular must be non-null, because
            // Enumerable.Select throws ArgumentNullException on a null source, while an empty list
            // writes [].
            string[] elements =  
            {
                "\"user_point\":" + this.UserPoint.ToJson(),
                "\"cards\":[" + String.Join(",", ((IEnumerable<CardCharacter>)Cards).Select(i=>i.ToJson()).ToArray<string>()) + "]",    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static ReserveSkillStockResponse Parse(string json) {
            return ReserveSkillStockResponse.Parse(JsonMapper.ToObject(json));
        }

        public static ReserveSkillStockResponse Parse(JsonData jsonData) {
            return jsonData.Create((ReserveSkillStockResponse)null);
        
        }
    }
}
