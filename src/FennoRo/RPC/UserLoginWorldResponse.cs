/*
 * Holds the reply to logging into a world: a history-mode flag, a LoginUserInfo and a
 * CampaignInfo, read from JSON by Parse and written back by ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class UserLoginWorldResponse {
        public UserLoginWorldResponse () {
        }

        public bool IsHistoryMode { get; set; }
        public LoginUserInfo LoginUserInfo { get; set; }
        public CampaignInfo CampaignInfo { get; set; }
        public override string ToString() {
            // IsHistoryMode is a bool and always has a value; the two objects are written without
            // null checks, giving {"is_history_mode":H,"login_user_info":L,"campaign_info":C}.
            string[] elements =  
            {
                "\"is_history_mode\":" + IsHistoryMode.ToJson(),
                "\"login_user_info\":" + this.LoginUserInfo.ToJson(),
                "\"campaign_info\":" + this.CampaignInfo.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static UserLoginWorldResponse Parse(string json) {
            return UserLoginWorldResponse.Parse(JsonMapper.ToObject(json));
        }

        public static UserLoginWorldResponse Parse(JsonData jsonData) {
            return jsonData.Create((UserLoginWorldResponse)null);
        
        }
    }
}
