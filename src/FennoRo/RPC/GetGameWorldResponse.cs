/*
 * Holds the list of GameWorld entries sent back by a game world query, mapped from JSON by Parse
 * and written back as a game_world array by ToString.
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
    public class GetGameWorldResponse {
        public GetGameWorldResponse () {
        }

        public System.Collections.Generic.List<GameWorld> GameWorld { get; set; }
        public override string ToString() {
            // GameWorld must be non-null before ToString runs, since Enumerable.Select throws
            // ArgumentNullException on a null source; the cast only binds Select to LINQ.
            string[] elements =  
            {
                "\"game_world\":[" + String.Join(",", ((IEnumerable<GameWorld>)GameWorld).Select(i=>i.ToJson()).ToArray<string>()) + "]",    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetGameWorldResponse Parse(string json) {
            return GetGameWorldResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetGameWorldResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetGameWorldResponse)null);
        
        }
    }
}
