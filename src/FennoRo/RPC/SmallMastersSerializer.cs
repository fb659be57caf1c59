/*
 * Converts a whole SmallMasters object to cache text with its own ToString, and back with
 * SmallMasters.Parse.
 */
namespace FennoRo.RPC
{
	public class SmallMastersSerializer : Models.Tasks.IToStringSerializer<SmallMasters>
		{

			public	string ToString(SmallMasters value){
				return value.ToString ();
			}
			
			public	SmallMasters	Parse(string serialized)
			{
				return SmallMasters.Parse(serialized);
			}
		}

}
