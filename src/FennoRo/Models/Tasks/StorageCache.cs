/*
 * Stores one value as UTF-8 text in a file with the "txt" extension, using the serializer to
 * convert it. The version file beside it is kept by StorageCacheBase.
 */
using System;
using System.IO;
using System.Text;

namespace FennoRo.Models.Tasks
{
	public class StorageCache<T> : StorageCacheBase , IStorageCache<T>
	{
		private IToStringSerializer<T> _serializer;

		public StorageCache(Func<string> dataPath, Func<string> worldId, Func<string> cacheId, IToStringSerializer<T> serializer)
			: base(dataPath, worldId, cacheId)
		{
			_serializer = serializer;
		}
		
		private string GetDataPath()
		{
			return GetPath("txt");
		}
		
		public T Read()
		{
			string path = GetDataPath();
			using (StreamReader reader = new StreamReader(File.OpenRead(path), Encoding.UTF8))
			{
				return _serializer.Parse(reader.ReadToEnd());
			}
		}

		public void Write(T obj)
		{
			CheckCacheFolder();
			string path = GetDataPath();
			// FileMode.Create truncates the old file, so no text from a longer earlier value is
			// left after the new text.
			using (StreamWriter writer = new StreamWriter(File.Open(path , FileMode.Create, FileAccess.Write , FileShare.None), Encoding.UTF8))
			{
				var json =_serializer.ToString(obj);
				writer.Write (json);
			}
		}
		
		/// <summary>
		/// Deletes the data file if it exists, then the base deletes the version file.
		/// </summary>
		public override void Clear()
		{

			if (File.Exists(GetDataPath()))
				File.Delete(GetDataPath());
			base.Clear ();
		}
		
		string IStorageCache<T>.Version
		{
			get { return Version; }
			set { Version = value; }
		}
		
    }
}
