/*
 * Converts ChargeItemMaster lists to cache text and back. ToString joins each element's ToString
 * with commas inside square brackets, so an empty list gives "[]"; Parse calls
 * ChargeItemMaster.ParseList.
 */
using System.Linq;

namespace FennoRo.RPC
{
	public class ChargeItemMasterSerializer : Models.Tasks.IToStringSerializer<System.Collections.Generic.List<ChargeItemMaster>>
	{	
		public	string ToString(System.Collections.Generic.List<ChargeItemMaster> value)
		{
			return "[" + string.Join(",", (value.Select (x => x.ToString())).ToArray()) + "]";
		}
		
		public	System.Collections.Generic.List<ChargeItemMaster>	Parse(string serialized)
		{
			return ChargeItemMaster.ParseList(serialized);
		}
		
	}
}
