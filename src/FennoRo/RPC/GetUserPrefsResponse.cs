/*
 * Holds a user's stored preferences as one Data string, taken from JSON by Parse and written back
 * by ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class GetUserPrefsResponse {
        public GetUserPrefsResponse () {
        }

        public string Data { get; set; }
        /// <summary>
        /// Data has no null guard, so a null string is passed to ToJson as is.
        /// </summary>
        public override string ToString() {
            string[] elements =  
            {
                "\"data\":" + Data.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetUserPrefsResponse Parse(string json) {
            return GetUserPrefsResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetUserPrefsResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetUserPrefsResponse)null);
        
        }
    }
}
