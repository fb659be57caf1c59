/*
 * Converts CardAbilityMaster lists to cache text and back. ToString joins each element's ToString
 * with commas inside square brackets, so an empty list gives "[]"; Parse calls
 * CardAbilityMaster.ParseList.
 */
using System.Linq;

namespace FennoRo.RPC{
	public class CardAbilityMasterSerializer : Models.Tasks.IToStringSerializer<System.Collections.Generic.List<CardAbilityMaster>>
	{
		public	string ToString(System.Collections.Generic.List<CardAbilityMaster> value)
		{
			return "[" + string.Join(",", (value.Select (x => x.ToString())).ToArray()) + "]";
		}
		
		public	System.Collections.Generic.List<CardAbilityMaster>	Parse(string serialized)
		{
			return CardAbilityMaster.ParseList(serialized);
		}
	}
}
