/*
 * Carries the reply to a facility build call: Parse fills the four properties from JSON text or a
 * parsed JsonData tree, and ToString writes them back as a JSON object with snake_case keys.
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
    public class BuildFacilityResponse {
        public BuildFacilityResponse () {
        }

        public int ActionType { get; set; }
        public QueueFacility Queue { get; set; }
        public ResourceStatus ResourceStatus { get; set; }
        public UserPoint UserPoint { get; set; }
        public override string ToString() {
            // Only user_point is null-checked; when UserPoint is null the literal null is written
            // instead of calling ToJson.
            string[] elements =  
            {
                "\"action_type\":" + ActionType.ToJson(),
                "\"queue\":" + Queue.ToJson(),
                "\"resource_status\":" + this.ResourceStatus.ToJson(),
                "\"user_point\":" + (this.UserPoint != null? this.UserPoint.ToJson() : "null"),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static BuildFacilityResponse Parse(string json) {
            return BuildFacilityResponse.Parse(JsonMapper.ToObject(json));
        }

        public static BuildFacilityResponse Parse(JsonData jsonData) {
            // The null cast carries no value; it only gives the call the target type to build.
            return jsonData.Create((BuildFacilityResponse)null);
        
        }
    }
}
