/*
 * Holds the reply to user registration, a LoginUserInfo and a CampaignInfo, which Parse reads from
 * JSON and ToString writes back.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class UserRegistResponse {
        public UserRegistResponse () {
        }

        public LoginUserInfo LoginUserInfo { get; set; }
        public CampaignInfo CampaignInfo { get; set; }
        public override string ToString() {
            // Both objects are passed to ToJson without null checks, in declaration order.
            string[] elements =  
            {
                "\"login_user_info\":" + this.LoginUserInfo.ToJson(),
                "\"campaign_info\":" + this.CampaignInfo.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static UserRegistResponse Parse(string json) {
            return UserRegistResponse.Parse(JsonMapper.ToObject(json));
        }

        public static UserRegistResponse Parse(JsonData jsonData) {
            // The typed null only picks the type Create builds.
            return jsonData.Create((UserRegistResponse)null);
        
        }
    }
}
