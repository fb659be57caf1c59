/*
 * Pairs an AssetCache with a download function bound to webUrl, so a cache miss fetches the bytes
 * from there. The string cacheId overload wraps the id in a lambda.
 */
using System;
using Solleren.IteratorTasks;

namespace FennoRo.Models.Tasks
{
	 public class AssetLoader : CacheLoaderBase<byte[]>
	{

	public	AssetLoader(Func<string> dataPath, Func<string> worldId, string cacheId, string webUrl, Func<string,Task<byte[]>> loader)
		:this(dataPath, worldId, ()=>cacheId, webUrl, loader)
		{}

	public	AssetLoader(Func<string> dataPath, Func<string> worldId,  Func<string> cacheId, string webUrl, Func<string,Task<byte[]>> loader)
				:base(new AssetCache ( dataPath,  worldId, cacheId),()=>loader(webUrl))
		{}
	}
}
