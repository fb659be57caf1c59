/*
 * Carries the reply to removing a facility, an action type and a QueueFacility, converted from
 * JSON by Parse and back by ToString.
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
    public class RemoveFacilityResponse {
        public RemoveFacilityResponse () {
        }

        public int ActionType { get; set; }
        public QueueFacility Queue { get; set; }
        public override string ToString() {
            string[] elements =  
            {
                "\"action_type\":" + ActionType.ToJson(),
                "\"queue\":" + Queue.ToJson(),    
            };
            // For two elements Join gives {"action_type":A,"queue":Q}; the trailing comma in the
            // initializer adds no empty element.
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static RemoveFacilityResponse Parse(string json) {
            return RemoveFacilityResponse.Parse(JsonMapper.ToObject(json));
        }

        public static RemoveFacilityResponse Parse(JsonData jsonData) {
            return jsonData.Create((RemoveFacilityResponse)null);
        
        }
    }
}
