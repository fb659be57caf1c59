/*
 * Stores an array of 16-bit tile values as a raw byte file of two bytes per value, at the path
 * built with the "dat" extension. Buffer.BlockCopy copies memory as it is, so the bytes follow the
 * machine's byte order and Read mirrors Write.
 */
using System;
using Solleren.IteratorTasks;
using FennoRo.RPC;

namespace FennoRo.Models.Tasks
{
	public class MapOutlineStorageCache : BinaryStorageCacheBase, IStorageCache<ushort[]>
	{
		public MapOutlineStorageCache(Func<string> dataPath, Func<string> worldId, string cacheId)
			: this(dataPath, worldId, () => cacheId) { }

		public MapOutlineStorageCache(Func<string> dataPath, Func<string> worldId, Func<string> cacheId)
			: base(dataPath, worldId, cacheId)
		{
		}

		public override string GetDataPath()
		{
			return GetPath("dat");
		}

		public ushort[] Read()
		{
			var buf = base.Read();
			var result = new ushort[buf.Length / 2];
			Buffer.BlockCopy(buf, 0, result, 0, buf.Length);
			return result;
		}

		public void Write(ushort[] obj)
		{
			var buf = new byte[obj.Length * 2];
			Buffer.BlockCopy(obj, 0, buf, 0, buf.Length);
			base.Write(buf);
		}

		/// <summary>
		/// Forwards the interface's Version to the base class property.
		/// </summary>
		string IStorageCache<ushort[]>.Version
		{
			get { return Version; }
			set { Version = value; }
		}
	}
}
