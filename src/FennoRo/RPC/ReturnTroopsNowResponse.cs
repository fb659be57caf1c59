/*
 * Holds the reply to an immediate troop return, a Unit and a UserPoint, mapped from JSON by Parse
 * and back by ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class ReturnTroopsNowResponse {
        public ReturnTroopsNowResponse () {
        }

        public Unit Unit { get; set; }
        public UserPoint UserPoint { get; set; }
        public override string ToString() {
            // Fields go out in declaration order, unit before user_point, with no null guards.
            string[] elements =  
            {
                "\"unit\":" + this.Unit.ToJson(),
                "\"user_point\":" + this.UserPoint.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static ReturnTroopsNowResponse Parse(string json) {
            return ReturnTroopsNowResponse.Parse(JsonMapper.ToObject(json));
        }

        public static ReturnTroopsNowResponse Parse(JsonData jsonData) {
            // The typed null only tells Create which type to build.
            return jsonData.Create((ReturnTroopsNowResponse)null);
        
        }
    }
}
