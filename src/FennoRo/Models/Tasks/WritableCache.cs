/*
 * Adds Save to the cache. Save writes a value and version straight into the storage cache through
 * the loader, without changing Data or the stored load task.
 */
using System;

namespace FennoRo.Models.Tasks
{
	public class WritableCache<T> : Cache<T>
	{
		public WritableCache(WritableCacheLoader<T> loader) : base(loader)
		{
		}

		public void Save(string version, T obj)
		{
			// The cast holds because the constructor accepts only a WritableCacheLoader.
			var loader = (WritableCacheLoader<T>)_loader;
			loader.Write(version, obj);
		}
	}

	public class WritableCacheLoader<T> : CacheLoaderBase<T>
	{
	public	WritableCacheLoader(Func<string> dataPath, Func<string> worldId ,Func<string> cacheId, Func<Solleren.IteratorTasks.Task<T>> loader, IToStringSerializer<T> serializer)
			: base(new StorageCache<T>(dataPath,  worldId, cacheId, serializer), loader)
		{
		}

		public void Write(string version, T obj)
		{
			WriteCache(version, obj);
		}
	}
}
