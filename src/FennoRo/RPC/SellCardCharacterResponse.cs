/*
 * Holds the reply to selling a card, a UserPoint and a ResourceSet under the resource key,
 * converted from JSON by Parse and back by ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class SellCardCharacterResponse {
        public SellCardCharacterResponse () {
        }

        public UserPoint UserPoint { get; set; }
        public ResourceSet Resource { get; set; }
        public override string ToString() {
            // Resource is serialized under "resource", not its type name, and neither field is
            // null-checked.
            string[] elements =  
            {
                "\"user_point\":" + this.UserPoint.ToJson(),
                "\"resource\":" + Resource.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static SellCardCharacterResponse Parse(string json) {
            return SellCardCharacterResponse.Parse(JsonMapper.ToObject(json));
        }

        public static SellCardCharacterResponse Parse(JsonData jsonData) {
            return jsonData.Create((SellCardCharacterResponse)null);
        
        }
    }
}
