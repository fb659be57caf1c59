/*
 * Combines a text StorageCache, which converts values with the given serializer, with a loader
 * function. The string cacheId overload wraps the id in a lambda.
 */
using System;
using Solleren.IteratorTasks;

namespace FennoRo.Models.Tasks
{
	public class CacheLoader<T> : CacheLoaderBase<T>
	{

	public	CacheLoader(Func<string> dataPath, Func<string> worldId, string cacheId, Func<Task<T>> loader, IToStringSerializer<T> serializer)
		:this(dataPath, worldId, ()=>cacheId, loader, serializer)
		{}

	public	CacheLoader(Func<string> dataPath, Func<string> worldId, Func<string> cacheId, Func<Task<T>> loader, IToStringSerializer<T> serializer)
		: base(new StorageCache<T>(dataPath, worldId, cacheId, serializer), loader)
		{}
	}
}
