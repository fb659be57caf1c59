/*
 * Byte-array cache whose data file uses the "asset" extension. The explicit IStorageCache members
 * forward to the inherited Read, Write and Version, so CacheLoaderBase can use it.
 */
using System;

namespace FennoRo.Models.Tasks
{
	public	class AssetCache : BinaryStorageCacheBase , IStorageCache<byte[]>
		{		

		public override string GetDataPath(){
		return	GetPath("asset");
		}

		public AssetCache ( Func<string> dataPath, Func<string> worldId, Func<string> cacheId):base(dataPath, worldId, cacheId){

		}
	byte[]	IStorageCache<byte[]>.Read(){
			return  this.Read();
		}

		void IStorageCache<byte[]>.Write(byte[] obj){
			this.Write(obj);
		}

		string	IStorageCache<byte[]>.Version{
			get{ return Version;}
			set{Version = value;}
		}
		}
}
