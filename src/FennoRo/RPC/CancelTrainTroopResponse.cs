/*
 * Carries the reply to cancelling troop training, an action type and a ResourceStatus, read from
 * JSON by Parse and written back by ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class CancelTrainTroopResponse {
        public CancelTrainTroopResponse () {
        }

        public int ActionType { get; set; }
        public ResourceStatus ResourceStatus { get; set; }
        /// <summary>
        /// Neither field is null-checked here, so ResourceStatus is handed to ToJson as it stands.
        /// </summary>
        public override string ToString() {
            string[] elements =  
            {
                "\"action_type\":" + ActionType.ToJson(),
                "\"resource_status\":" + this.ResourceStatus.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static CancelTrainTroopResponse Parse(string json) {
            return CancelTrainTroopResponse.Parse(JsonMapper.ToObject(json));
        }

        public static CancelTrainTroopResponse Parse(JsonData jsonData) {
            // The typed null only selects what Create builds.
            return jsonData.Create((CancelTrainTroopResponse)null);
        
        }
    }
}
