/*
 * Pairs a MapOutlineStorageCache with a fetch whose text result is parsed into an array of 128 ×
 * 128 = 16384 tile values.
 */
using System;
using Solleren.IteratorTasks;
using FennoRo.RPC;

namespace FennoRo.Models.Tasks
{
	public class MapOutlinePanelLoader : CacheLoaderBase<ushort[]>
	{
		public MapOutlinePanelLoader(Func<string> dataPath, Func<string> worldId, string cacheId, Func<Task<string>> loader)
			: base(new MapOutlineStorageCache(dataPath, worldId, cacheId), () => loader().Select(x => ParseCommaSeparatedHex(x, MapOutlinePanel.N * MapOutlinePanel.N)))
		{
		}

	    /// <summary>
	    /// Spaces are skipped, each comma stores the value built so far, and the last value is
	    /// stored after the loop. Slots never reached stay zero. Example: "1a, 0f3" gives result[0]
	    /// = 26 and result[1] = 15 × 16 + 3 = 243.
	    /// </summary>
	    private static ushort[] ParseCommaSeparatedHex(string text, int blockSize)
	    {
	        var data = 0;
	        var result = new ushort[blockSize];
	        var index = 0;
	        foreach (var c in text)
	        {
	            if (c == ' ') continue;
	            if (c == ',')
	            {
	                result[index] = (ushort) data;
	                ++index;
	                data = 0;
	                continue;
	            }
	            var intValue = HexCharToInt(c);
	            data = data*16 + intValue;
	        }
	        result[index] = (ushort) data;
	        return result;
	    }

	    /// <summary>
	    /// Accepts upper- or lower-case hex letters; any other character gives -1.
	    /// </summary>
	    private static int HexCharToInt(char c)
	    {
	        switch (c)
	        {
	            case '0': case '1': case '2': case '3': case '4':
	            case '5': case '6': case '7': case '8': case '9':
	                return c - '0';
	            case 'a': case 'b': case 'c': case 'd': case 'e': case 'f':
	                return c - 'a' + 10;
	            case 'A': case 'B': case 'C': case 'D': case 'E': case 'F':
	                return c - 'A' + 10;
	            default:
	                return -1;
	        }
	    }
	}
}
