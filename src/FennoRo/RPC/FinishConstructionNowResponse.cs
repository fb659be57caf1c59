/*
 * Wraps the reply to finishing construction at once, which holds only a LoginUserInfo snapshot,
 * and moves it between JSON and this object through Parse and ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class FinishConstructionNowResponse {
        public FinishConstructionNowResponse () {
        }

        public LoginUserInfo LoginUserInfo { get; set; }
        public override string ToString() {
            string[] elements =  
            {
                "\"login_user_info\":" + this.LoginUserInfo.ToJson(),    
            };
            // With one element the Join adds no comma, giving {"login_user_info":X}.
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static FinishConstructionNowResponse Parse(string json) {
            return FinishConstructionNowResponse.Parse(JsonMapper.ToObject(json));
        }

        public static FinishConstructionNowResponse Parse(JsonData jsonData) {
            return jsonData.Create((FinishConstructionNowResponse)null);
        
        }
    }
}
