/*
 * Stands for a skill deletion reply that carries no fields; Parse still runs the JSON through the
 * shared mapper and ToString always yields {}.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class DeleteSkillResponse {
        public DeleteSkillResponse () {
        }

        public override string ToString() {
            return "{" + "" + "}";
        
        }

        public static DeleteSkillResponse Parse(string json) {
            return DeleteSkillResponse.Parse(JsonMapper.ToObject(json));
        }

        public static DeleteSkillResponse Parse(JsonData jsonData) {
            return jsonData.Create((DeleteSkillResponse)null);
        
        }
    }
}
