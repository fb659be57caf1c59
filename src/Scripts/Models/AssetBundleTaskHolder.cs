/*
 * Immutable record that ties a resource entry and its URL to the task loading its AssetBundle.
 * AssetManager caches one per asset name and reads its Info name and its Task.
 */
namespace FennoRo.Models
{
    using Solleren.IteratorTasks;
    using FennoRo.RPC;
    using UnityEngine;

    /// <summary>
    /// 取得中（取得済み）のAssetBundleとその情報
    /// </summary>
    public class AssetBundleTaskHolder
    {
        public AssetBundleTaskHolder(ResourceInfo info, string url, Task<AssetBundle> task)
        {
            Info = info;
            Url = url;
            Task = task;
        }

        public ResourceInfo Info { get; private set; }

        public string Url { get; private set; }

        public Task<AssetBundle> Task { get; private set; }
    }
}
