/*
 * Represents the empty reply to saving user preferences; with no properties, ToString always
 * returns {} and Parse only passes the parsed JSON to Create.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class SetUserPrefsResponse {
        public SetUserPrefsResponse () {
        }

        public override string ToString() {
            return "{" + "" + "}";
        
        }

        public static SetUserPrefsResponse Parse(string json) {
            return SetUserPrefsResponse.Parse(JsonMapper.ToObject(json));
        }

        public static SetUserPrefsResponse Parse(JsonData jsonData) {
            return jsonData.Create((SetUserPrefsResponse)null);
        
        }
    }
}
