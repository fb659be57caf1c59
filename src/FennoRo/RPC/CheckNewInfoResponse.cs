/*
 * Bundles the answer to a check for new information: a notification, resource status, user points,
 * alliance conquer counts and a list of dungeon battle queues. Parse builds it from JSON and
 * ToString serializes each part under its snake_case key.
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
    public class CheckNewInfoResponse {
        public CheckNewInfoResponse () {
        }

        public NewInfoNotification Notification { get; set; }
        public ResourceStatus ResourceStatus { get; set; }
        public UserPoint UserPoint { get; set; }
        public AllianceConquerCounts AllianceConquerInfo { get; set; }
        public System.Collections.Generic.List<QueueBattle> DungeonQueues { get; set; }
        /// <summary>
        /// Of the five entries only dungeon_queues has a null guard: a null list becomes null, an
        /// empty list becomes [], and three queues become [q1,q2,q3] from each element's ToJson.
        /// </summary>
        public override string ToString() {
            string[] elements =  
            {
                "\"notification\":" + Notification.ToJson(),
                "\"resource_status\":" + this.ResourceStatus.ToJson(),
                "\"user_point\":" + this.UserPoint.ToJson(),
                "\"alliance_conquer_info\":" + AllianceConquerInfo.ToJson(),
                "\"dungeon_queues\":" + (DungeonQueues != null? "[" + string.Join(",", ((IEnumerable<QueueBattle>)DungeonQueues).Select(i=>i.ToJson()).ToArray<string>()) + "]" : "null"),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static CheckNewInfoResponse Parse(string json) {
            return CheckNewInfoResponse.Parse(JsonMapper.ToObject(json));
        }

        public static CheckNewInfoResponse Parse(JsonData jsonData) {
            return jsonData.Create((CheckNewInfoResponse)null);
        
        }
    }
}
