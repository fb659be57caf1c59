/*
 * Converts MapTileMaster lists to cache text and back. ToString joins each element's ToString with
 * commas inside square brackets, so an empty list gives "[]"; Parse calls MapTileMaster.ParseList.
 */
using System.Linq;

namespace FennoRo.RPC{
	public class MapTileMasterSerializer : Models.Tasks.IToStringSerializer<System.Collections.Generic.List<MapTileMaster>>
		{
		public	string ToString(System.Collections.Generic.List<MapTileMaster> value)
			{
			return "[" + string.Join(",", (value.Select (x => x.ToString())).ToArray()) + "]";
			}

		public	System.Collections.Generic.List<MapTileMaster>	Parse(string serialized)
				{
			return MapTileMaster.ParseList(serialized);
			}
		}
	}
