/*
 * Converts UnitUnlockMaster lists to cache text and back. ToString joins each element's ToString
 * with commas inside square brackets, so an empty list gives "[]"; Parse calls
 * UnitUnlockMaster.ParseList.
 */
using System.Linq;

namespace FennoRo.RPC
{
public	class UnitUnlockMasterSerializer : Models.Tasks.IToStringSerializer<System.Collections.Generic.List<UnitUnlockMaster>> 
		{
			
			
			
		public	string ToString(System.Collections.Generic.List<UnitUnlockMaster> value)
			{
			return "[" + string.Join(",", (value.Select (x => x.ToString())).ToArray()) + "]";
			}
			
		public	System.Collections.Generic.List<UnitUnlockMaster>	Parse(string serialized)
			{
			return UnitUnlockMaster.ParseList(serialized);
			}
		}
	
}
