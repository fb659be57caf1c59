/*
 * Carries the reply to cancelling a battle queue entry, an action type and a QueueBattle, and
 * converts it to and from JSON through Parse and ToString.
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
    public class CancelQueueBattleResponse {
        public CancelQueueBattleResponse () {
        }

        public int ActionType { get; set; }
        public QueueBattle Queue { get; set; }
        public override string ToString() {
            string[] elements =  
            {
                "\"action_type\":" + ActionType.ToJson(),
                "\"queue\":" + Queue.ToJson(),    
            };
            // Joining the two fragments gives {"action_type":A,"queue":Q}, where A and Q are what
            // ToJson returns; the trailing comma in the initializer adds no element.
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static CancelQueueBattleResponse Parse(string json) {
            return CancelQueueBattleResponse.Parse(JsonMapper.ToObject(json));
        }

        public static CancelQueueBattleResponse Parse(JsonData jsonData) {
            return jsonData.Create((CancelQueueBattleResponse)null);
        
        }
    }
}
