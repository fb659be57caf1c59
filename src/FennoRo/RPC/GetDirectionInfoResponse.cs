/*
 * Reports four boolean flags, one per diagonal direction, from a direction info call; Parse reads
 * them from JSON and ToString writes them back as one object.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class GetDirectionInfoResponse {
        public GetDirectionInfoResponse () {
        }

        public bool Northeast { get; set; }
        public bool Northwest { get; set; }
        public bool Southeast { get; set; }
        public bool Southwest { get; set; }
        /// <summary>
        /// Bools cannot be null, so no guards are needed; the keys come out in the fixed order
        /// northeast, northwest, southeast, southwest.
        /// </summary>
        public override string ToString() {
            string[] elements =  
            {
                "\"northeast\":" + Northeast.ToJson(),
                "\"northwest\":" + Northwest.ToJson(),
                "\"southeast\":" + Southeast.ToJson(),
                "\"southwest\":" + Southwest.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetDirectionInfoResponse Parse(string json) {
            return GetDirectionInfoResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetDirectionInfoResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetDirectionInfoResponse)null);
        
        }
    }
}
