/*
 * Converts SkillMaster lists to cache text and back. ToString joins each element's ToString with
 * commas inside square brackets, so an empty list gives "[]". Parse and the extra public ParseList
 * both call SkillMaster.ParseList.
 */
using System.Linq;

namespace FennoRo.RPC
{
	public class SkillMasterSerializer : Models.Tasks.IToStringSerializer<System.Collections.Generic.List<SkillMaster>> 
	{
		public	string ToString(System.Collections.Generic.List<SkillMaster> value){
			return "[" + string.Join(",", (value.Select (x => x.ToString())).ToArray()) + "]";
		}
		
		public	System.Collections.Generic.List<SkillMaster>	 Parse(string serialized)
		{
			return SkillMaster.ParseList(serialized);
		}
		
		public	System.Collections.Generic.List<SkillMaster> ParseList(string serialized)
		{
			return SkillMaster.ParseList (serialized);
		}
	}
}
