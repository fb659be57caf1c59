/*
 * Holds unit troop status entries plus two integer flags for dispatching and reinforcing and an
 * optional alliance member message; Parse builds it from JSON and ToString writes it back.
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
    public class GetUnitTroopStatusResponse {
        public GetUnitTroopStatusResponse () {
        }

        public System.Collections.Generic.List<UnitTroopStatus> UnitTroopStatus { get; set; }
        public int CanDispatchFlg { get; set; }
        public int CanReinforceFlg { get; set; }
        public string TroopAllianceMemberMessage { get; set; }
        /// <summary>
        /// The list and the message are both null-guarded and write the literal null when missing;
        /// the two flags are ints and are always written through ToJson.
        /// </summary>
        public override string ToString() {
            string[] elements =  
            {
                "\"unit_troop_status\":" + (UnitTroopStatus != null? "[" + string.Join(",", ((IEnumerable<UnitTroopStatus>)UnitTroopStatus).Select(i=>i.ToJson()).ToArray<string>()) + "]" : "null"),
                "\"can_dispatch_flg\":" + CanDispatchFlg.ToJson(),
                "\"can_reinforce_flg\":" + CanReinforceFlg.ToJson(),
                "\"troop_alliance_member_message\":" + (TroopAllianceMemberMessage != null? TroopAllianceMemberMessage.ToJson() : "null"),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetUnitTroopStatusResponse Parse(string json) {
            // The text overload just parses and forwards, so both overloads produce the same
            // object for the same JSON.
            return GetUnitTroopStatusResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetUnitTroopStatusResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetUnitTroopStatusResponse)null);
        
        }
    }
}
