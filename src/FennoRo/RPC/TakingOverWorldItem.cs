/*
 * Pairs an item name with a count and converts it to and from JSON in the same way as the other
 * RPC types.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class TakingOverWorldItem {
		public TakingOverWorldItem() {
		}
		
		public TakingOverWorldItem(String itemName, int itemCount) {
			this.ItemName = itemName;
			this.ItemCount = itemCount;
		}
		
		public String ItemName {
			get;
			set;
		}
		
		public int ItemCount {
			get;
			set;
		}
		public override String ToString() {
			// Two pairs joined give an object with item_name followed by item_count; ItemName is
			// passed to ToJson without a null check.
			var pairs = new String[] {
				"\"item_name\":" + this.ItemName.ToJson(),
				"\"item_count\":" + this.ItemCount.ToJson(),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		public static TakingOverWorldItem Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((TakingOverWorldItem)null);
		}
		public static List<TakingOverWorldItem> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<TakingOverWorldItem>)null);
		}
	}
}
