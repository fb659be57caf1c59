/*
 * Returns stored data when the stored version equals the requested one. Otherwise it runs the
 * loader and stores the result together with the version.
 */
using System;
using Solleren.IteratorTasks;

namespace FennoRo.Models.Tasks
{
	public class CacheLoaderBase<T>
	{
		protected readonly IStorageCache<T> _cache;
		protected readonly Func<Task<T>> _loader;

		public CacheLoaderBase(IStorageCache<T> cache, Func<Task<T>> loader)
		{
			_cache = cache;
			_loader = loader;
		}

		public Task<T> Load(string version)
		{
			return Load (version, true);
		}

		public Task<T> Load(string version, bool isUseCache)
		{
			// Passing false deletes the stored data and version before anything else.
			if (!isUseCache) {
				_cache.Clear ();
			}


			try
			{

				// A null version never uses the cache, and a failed read is swallowed and falls
				// through to the loader.
				if (version != null && version == _cache.Version && isUseCache) 
				{
					T	data = _cache.Read();
					return Task.Return(data);
				}
			}catch
			{

			}

			return _loader().OnComplete(t=>
			{
				if (t.Error == null)
				{
					WriteCache(version, t.Result);
				}
				else
				{
					_cache.Clear();
				}
			});
		}

	 	public void WriteCache(string version, T data)
		{
			try
			{

				// Data is written before the version, so the version is updated only when the data
				// write did not throw. With a null version nothing is stored.
				if (version != null)
				{
					_cache.Write(data);
					_cache.Version = version;
				}
			}catch (Exception e)
			{
				throw new RpcoderException("RETENTION", TermDefinition.Instance.FileAccessViolation + "\n" + e.Message, null);
			}
		}
	}
}
