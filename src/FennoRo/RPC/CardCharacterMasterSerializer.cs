/*
 * Converts CardCharacterMaster lists to cache text and back. ToString joins each element's
 * ToString output with commas inside square brackets, so an empty list gives "[]"; Parse calls
 * CardCharacterMaster.ParseList.
 */
using System.Linq;

namespace FennoRo.RPC
{
	public class CardCharacterMasterSerializer : Models.Tasks.IToStringSerializer<System.Collections.Generic.List<CardCharacterMaster>>
	{	
		
		
		
	public	string ToString(System.Collections.Generic.List<CardCharacterMaster> value)
		{
			return "[" + string.Join(",", (value.Select (x => x.ToString())).ToArray()) + "]";
		}
		
	public System.Collections.Generic.List<CardCharacterMaster> Parse(string serialized)
		{
			return CardCharacterMaster.ParseList (serialized);
		}
	}
}
