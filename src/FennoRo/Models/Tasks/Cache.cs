/*
 * Keeps one CacheLoaderBase's load task and its result. Load reuses the first task, Reload always
 * asks the loader again, and Data is set each time a task completes.
 */
using Solleren.IteratorTasks;

namespace FennoRo.Models.Tasks
{
	public class Cache<T> : IMockData<T>
	{
		protected readonly CacheLoaderBase<T> _loader;

		public Cache(CacheLoaderBase<T> loader)
		{
			_loader = loader;
		}

		void IMockData<T>.SetData(T data)
		{
			this.Data = data;
		}

		public T Data { get; private set; }

		Task<T> _task;
		
		public Task<T> Load(string version)
		{
			if (_task != null)
			{
				return _task;
			}
			return Reload(version);
		}
		
		public Task<T> Reload(string version)
		{
			_task = _loader.Load(version).OnComplete(t =>
			{
				this.Data = t.Result;
			});

			return _task;
		}
	}
}
