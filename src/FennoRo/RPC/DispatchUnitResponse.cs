/*
 * Carries the reply to dispatching a unit, an action type and a QueueBattle, and converts it to
 * and from JSON through Parse and ToString.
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
    public class DispatchUnitResponse {
        public DispatchUnitResponse () {
        }

        public int ActionType { get; set; }
        public QueueBattle Queue { get; set; }
        public override string ToString() {
            // Queue has no null check, so whatever it holds always goes through ToJson.
            string[] elements =  
            {
                "\"action_type\":" + ActionType.ToJson(),
                "\"queue\":" + Queue.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static DispatchUnitResponse Parse(string json) {
            return DispatchUnitResponse.Parse(JsonMapper.ToObject(json));
        }

        public static DispatchUnitResponse Parse(JsonData jsonData) {
            return jsonData.Create((DispatchUnitResponse)null);
        
        }
    }
}
