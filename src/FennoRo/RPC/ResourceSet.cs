/*
 * Carries three integer amounts with the same JSON round trip as the other RPC types: Parse and
 * ParseList read through JsonMapper, and ToString writes an object with keys in the order money,
 * mana, crystal.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class ResourceSet {
		public ResourceSet() {
		}
		
		public ResourceSet(int money, int mana, int crystal) {
			this.Money = money;
			this.Mana = mana;
			this.Crystal = crystal;
		}
		
		public int Money {
			get;
			set;
		}
		
		public int Mana {
			get;
			set;
		}
		
		public int Crystal {
			get;
			set;
		}
		public override String ToString() {
			var pairs = new String[] {
				"\"money\":" + this.Money.ToJson(),
				"\"mana\":" + this.Mana.ToJson(),
				"\"crystal\":" + this.Crystal.ToJson(),
			};
			// Three pairs joined give {pair,pair,pair}; every value is an int's ToJson text, so
			// none of them can be null.
			return "{" + String.Join(",", pairs) + "}";
		}
		public static ResourceSet Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((ResourceSet)null);
		}
		public static List<ResourceSet> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<ResourceSet>)null);
		}
	}
}
