/*
 * Holds the reply to registering by take-over, a LoginUserInfo and a CampaignInfo, read from JSON
 * by Parse and written back by ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class TakeOverUserRegistResponse {
        public TakeOverUserRegistResponse () {
        }

        public LoginUserInfo LoginUserInfo { get; set; }
        public CampaignInfo CampaignInfo { get; set; }
        public override string ToString() {
            // Same two fields and output shape as the plain registration reply:
            // {"login_user_info":L,"campaign_info":C}, with no null guards.
            string[] elements =  
            {
                "\"login_user_info\":" + this.LoginUserInfo.ToJson(),
                "\"campaign_info\":" + this.CampaignInfo.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static TakeOverUserRegistResponse Parse(string json) {
            return TakeOverUserRegistResponse.Parse(JsonMapper.ToObject(json));
        }

        public static TakeOverUserRegistResponse Parse(JsonData jsonData) {
            return jsonData.Create((TakeOverUserRegistResponse)null);
        
        }
    }
}
