/*
 * Stores raw bytes in one file whose path the subclass supplies through GetDataPath; the version
 * file beside it is handled by StorageCacheBase.
 */
using System;
using System.IO;
using UnityEngine;

namespace FennoRo.Models.Tasks
{
	public abstract class  BinaryStorageCacheBase : StorageCacheBase
	{

		public BinaryStorageCacheBase( Func<string> dataPath, Func<string> worldId, Func<string> cacheId)
			: base (dataPath, worldId, cacheId){

		}

		public abstract string GetDataPath();

		public	byte[]	Read(){

			var path = GetDataPath();
			using (FileStream	reader = File.OpenRead(path))
			{
				int size = (int)reader.Length;
				byte[]	data = new byte[size];
				reader.Read(data, 0, size);
				return	data;
			}
		}

		public void Write(byte[] data){

			// Creating the folder first keeps the open from failing when the Cache folder or the
			// world subfolder is missing. FileMode.Create truncates older data.
			CheckCacheFolder();
			var path = GetDataPath();
			using (var writer = File.Open(path , FileMode.Create, FileAccess.Write , FileShare.None))
			{

				writer.Write (data, 0, data.Length);
			}
		}

		/// <summary>
		/// Deletes the data file, then the base deletes the version file, so the next Load finds no
		/// matching version.
		/// </summary>
		public override	void	Clear(){
			var path = GetDataPath();

			if (File.Exists (path)) {
				File.Delete (path);
			} else {
				Debug.Log("ファイルが見つからない "+path);
			}
			base.Clear();

		}
	}
}
