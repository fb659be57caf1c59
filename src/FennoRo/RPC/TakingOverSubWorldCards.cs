/*
 * Links a world id to a list of card ids and converts it to and from JSON, writing card_id as a
 * JSON array.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using LitJson.Solleren;

	public class TakingOverSubWorldCards {
		public TakingOverSubWorldCards() {
		}
		
		public TakingOverSubWorldCards(int worldId, List<int> cardId) {
			this.WorldId = worldId;
			this.CardId = cardId;
		}
		
		public int WorldId {
			get;
			set;
		}
		
		public List<int> CardId {
			get;
			set;
		}
		public override String ToString() {
			// card_id is built by joining each id's ToJson text inside brackets, so an empty list
			// gives "card_id":[]; a null CardId makes Select throw ArgumentNullException.
			var pairs = new String[] {
				"\"world_id\":" + this.WorldId.ToJson(),
				"\"card_id\":[" + String.Join(",", this.CardId.Select(i => i.ToJson()).ToArray()) + "]",
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static TakingOverSubWorldCards Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((TakingOverSubWorldCards)null);
		}
		public static List<TakingOverSubWorldCards> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<TakingOverSubWorldCards>)null);
		}
	}
}
