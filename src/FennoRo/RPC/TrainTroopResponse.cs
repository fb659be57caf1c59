/*
 * Carries the reply to a troop training order, an action type and a QueueTroop, converted to and
 * from JSON by Parse and ToString.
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
    public class TrainTroopResponse {
        public TrainTroopResponse () {
        }

        public int ActionType { get; set; }
        public QueueTroop Queue { get; set; }
        public override string ToString() {
            // Queue is written without a null check, so a null QueueTroop goes straight to ToJson.
            string[] elements =  
            {
                "\"action_type\":" + ActionType.ToJson(),
                "\"queue\":" + Queue.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static TrainTroopResponse Parse(string json) {
            // Parsing happens once here; the JsonData overload does the mapping.
            return TrainTroopResponse.Parse(JsonMapper.ToObject(json));
        }

        public static TrainTroopResponse Parse(JsonData jsonData) {
            return jsonData.Create((TrainTroopResponse)null);
        
        }
    }
}
