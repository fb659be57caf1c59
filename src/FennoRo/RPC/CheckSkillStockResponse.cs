/*
 * Holds the result of a skill stock check, a Skill, a warning message and a stock quantity,
 * converted from JSON by Parse and back by ToString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using LitJson.Solleren;

namespace FennoRo.RPC
{
    public class CheckSkillStockResponse {
        public CheckSkillStockResponse () {
        }

        public Skill Skill { get; set; }
        public string WarningMessage { get; set; }
        public int StockQuantity { get; set; }
        /// <summary>
        /// Fields are written in declaration order with no null guards, so WarningMessage and Skill
        /// reach ToJson even when null.
        /// </summary>
        public override string ToString() {
            string[] elements =  
            {
                "\"skill\":" + this.Skill.ToJson(),
                "\"warning_message\":" + WarningMessage.ToJson(),
                "\"stock_quantity\":" + StockQuantity.ToJson(),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static CheckSkillStockResponse Parse(string json) {
            // Two-step parse: text to JsonData, then JsonData to this type.
            return CheckSkillStockResponse.Parse(JsonMapper.ToObject(json));
        }

        public static CheckSkillStockResponse Parse(JsonData jsonData) {
            return jsonData.Create((CheckSkillStockResponse)null);
        
        }
    }
}
