/*
 * Converts FacilityMaster lists to cache text and back. ToString joins each element's ToString
 * with commas inside square brackets, so an empty list gives "[]"; Parse calls
 * FacilityMaster.ParseList.
 */
using System.Linq;

namespace FennoRo.RPC
{
	public class FacilityMasterSerializer : Models.Tasks.IToStringSerializer<System.Collections.Generic.List<FacilityMaster>>
	{	
		
		public	string ToString(System.Collections.Generic.List<FacilityMaster> value){
			return "[" + string.Join(",", (value.Select (x => x.ToString())).ToArray()) + "]";
		}
		
		public	System.Collections.Generic.List<FacilityMaster>	Parse(string serialized)
		{
			return FacilityMaster.ParseList(serialized);
		}
	}
}
