/*
 * Represents the reply to an alliance join request, which carries no fields: ToString always
 * returns {} and Parse passes the parsed JSON to Create for this type.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class RequestJoinAllianceResponse {
        public RequestJoinAllianceResponse () {
        }

        public override string ToString() {
            return "{" + "" + "}";
        
        }

        public static RequestJoinAllianceResponse Parse(string json) {
            return RequestJoinAllianceResponse.Parse(JsonMapper.ToObject(json));
        }

        public static RequestJoinAllianceResponse Parse(JsonData jsonData) {
            return jsonData.Create((RequestJoinAllianceResponse)null);
        
        }
    }
}
