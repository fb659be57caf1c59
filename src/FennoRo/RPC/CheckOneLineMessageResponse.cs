/*
 * Holds the result of checking one-line messages, an optional message id and a reload time, and
 * maps it to and from JSON via Parse and ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class CheckOneLineMessageResponse {
        public CheckOneLineMessageResponse () {
        }

        /// <summary>
        /// Nullable, so it may be empty; ToString writes the literal null when HasValue is false
        /// and otherwise passes the nullable itself to ToJson.
        /// </summary>
        public System.Nullable<int> MessageIdS { get; set; }
        public int ReloadTime { get; set; }
        public override string ToString() {
            string[] elements =  
            {
                "\"message_id_s\":" + (MessageIdS.HasValue? MessageIdS.ToJson() : "null"),
                "\"reload_time\":" + ReloadTime.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static CheckOneLineMessageResponse Parse(string json) {
            return CheckOneLineMessageResponse.Parse(JsonMapper.ToObject(json));
        }

        public static CheckOneLineMessageResponse Parse(JsonData jsonData) {
            return jsonData.Create((CheckOneLineMessageResponse)null);
        
        }
    }
}
