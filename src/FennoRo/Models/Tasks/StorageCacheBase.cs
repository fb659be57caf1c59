/*
 * Builds the file paths shared by the caches and keeps a text version file beside each data file.
 * Paths take the form dataPath/Cache/worldId/cacheId.extension, with the worldId folder left out
 * when the id is empty. The three delegates are called on every use, so a change in the values
 * they return redirects later reads and writes.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace FennoRo.Models.Tasks
{
	public class StorageCacheBase
	{
		private readonly Func<string> _dataPath;
		private readonly Func<string> _cacheId;
		private readonly Func<string> _worldId;

		public StorageCacheBase(Func<string> dataPath, Func<string> worldId, Func<string> cacheId)
		{
			_dataPath = dataPath;
			_cacheId = cacheId;
			_worldId = worldId;
		}
		
		protected void CheckCacheFolder()
		{
			// Data writers call this before opening their files. The version setter does not call
			// it, so it needs the folder to exist already.
			string folder = Path.Combine(_dataPath(), "Cache");
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			var worldId = _worldId ();
			if (!string.IsNullOrEmpty (worldId)) {
				string folder2 = Path.Combine (folder, worldId);
				if (!Directory.Exists (folder2)) {
					Directory.CreateDirectory (folder2);
				}
				
			}
		}
		
		protected string GetPath(string extension)
		{
			string folder = Path.Combine(_dataPath(), "Cache");
				var worldId = _worldId ();
			if (!string.IsNullOrEmpty (worldId)) {
				folder = Path.Combine (folder,worldId);
			}
			// Example: dataPath "/d", worldId "5", cacheId "cards" and extension "txt" give
			// "/d/Cache/5/cards.txt"; with an empty worldId the result is "/d/Cache/cards.txt".
			string path = Path.Combine(folder, _cacheId() + '.' + extension);
			return path;
		}

		private	string	GetVersionPath(){
			return	GetPath("ver");
		}

		public string Version
		{
			get
			{
				// Null means there is no file, or the read failed with one of the caught
				// exceptions; other exception types propagate.
				string path = GetVersionPath();
				
				try
				{
					if (!File.Exists(path))
					{
						return null;
					}

					using (StreamReader reader = new StreamReader(File.OpenRead(path), Encoding.UTF8))
					{
						string str = reader.ReadToEnd();
						return str;
					}
				}
				catch (FileNotFoundException)
				{

				}
				catch (IOException)
				{

				}
				catch (AccessViolationException)
				{

				}
				return null;
			}

			set
			{
				string path = GetVersionPath();
				
				try
				{
					// FileMode.Create overwrites the old version. The caught IO errors are
					// swallowed, so the caller is not told when the write fails.
					using ( StreamWriter writer = new StreamWriter(File.Open(path , FileMode.Create, FileAccess.Write , FileShare.None), Encoding.UTF8))
					{
						writer.Write(value);
					}
				}
				catch (FileNotFoundException)
				{

				}
				catch (IOException)
				{

				}
				catch (AccessViolationException)
				{

				}
			}
		}

		public long ByteSize { get; protected set; }



		/// <summary>
		/// Removing the version file alone stops CacheLoaderBase from matching a version;
		/// subclasses override this to delete their data file too.
		/// </summary>
		public	virtual	void	Clear(){
			var path = GetVersionPath();
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			else
			{
				Debug.Log("????????????????????????????????? "+path);
			}

		}
    }
}
