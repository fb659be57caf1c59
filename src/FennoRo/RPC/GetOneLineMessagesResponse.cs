/*
 * Holds a batch of one-line messages together with a reload time, read from JSON by Parse and
 * written back by ToString.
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
    public class GetOneLineMessagesResponse {
        public GetOneLineMessagesResponse () {
        }

        public System.Collections.Generic.List<OneLineMessage> Messages { get; set; }
        public int ReloadTime { get; set; }
        /// <summary>
        /// Messages is guarded: null writes null and an empty list writes []; ReloadTime, an int,
        /// always has a value. Two messages m1 and m2 give {"messages":[m1,m2],"reload_time":R}.
        /// </summary>
        public override string ToString() {
            string[] elements =  
            {
                "\"messages\":" + (Messages != null? "[" + string.Join(",", ((IEnumerable<OneLineMessage>)Messages).Select(i=>i.ToJson()).ToArray<string>()) + "]" : "null"),
                "\"reload_time\":" + ReloadTime.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetOneLineMessagesResponse Parse(string json) {
            return GetOneLineMessagesResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetOneLineMessagesResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetOneLineMessagesResponse)null);
        
        }
    }
}
