/*
 * Holds a list of CardCharacter entries returned by a card lookup; Parse builds it from JSON and
 * ToString writes it as a single card array.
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
    public class GetCardCharacterResponse {
        public GetCardCharacterResponse () {
        }

        public System.Collections.Generic.List<CardCharacter> Card { get; set; }
        /// <summary>
        /// A null list is written as null; otherwise each card's ToJson output is joined with
        /// commas inside brackets, so an empty list gives [].
        /// </summary>
        public override string ToString() {
            string[] elements =  
            {
                "\"card\":" + (Card != null? "[" + string.Join(",", ((IEnumerable<CardCharacter>)Card).Select(i=>i.ToJson()).ToArray<string>()) + "]" : "null"),    
            };
            return "{" + String.Join(",", elements) + "}";
        
        }

        public static GetCardCharacterResponse Parse(string json) {
            return GetCardCharacterResponse.Parse(JsonMapper.ToObject(json));
        }

        public static GetCardCharacterResponse Parse(JsonData jsonData) {
            return jsonData.Create((GetCardCharacterResponse)null);
        
        }
    }
}
