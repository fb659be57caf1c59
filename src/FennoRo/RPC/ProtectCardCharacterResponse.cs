/*
 * Represents the empty reply to protecting a card; it has no properties, so ToString always
 * returns {} and Parse only hands the parsed input to Create.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class ProtectCardCharacterResponse {
        public ProtectCardCharacterResponse () {
        }

        public override string ToString() {
            return "{" + "" + "}";
        
        }

        public static ProtectCardCharacterResponse Parse(string json) {
            return ProtectCardCharacterResponse.Parse(JsonMapper.ToObject(json));
        }

        public static ProtectCardCharacterResponse Parse(JsonData jsonData) {
            return jsonData.Create((ProtectCardCharacterResponse)null);
        
        }
    }
}
