/*
 * GetAsset first unloads reserved bundles other than the one requested. It then serves a cached
 * holder, or fetches the server's resource list and starts a cache task for the named entry.
 * Holders stay in _assets keyed by name and are shared by every caller of that name. A failed load
 * removes its holder, so the next request retries. Reservations take effect only at the next
 * GetAsset call.
 */
namespace FennoRo.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Solleren.IteratorTasks;
    using FennoRo.Models.Tasks;
    using FennoRo.RPC;
    using UnityEngine;

    /// <summary>
    /// サーバーのリソース情報からAssetBundleを取得・キャッシュし、解放予約されたものを解放する
    /// </summary>
    public class AssetManager
    {
        private readonly GameModel _game;

        /// <summary>
        /// Set by Initialize and passed to every cache task, so Initialize must run before GetAsset
        /// loads anything.
        /// </summary>
        private string _dataPath;

        /// <summary>
        /// One resource-list request shared by all GetAsset calls. It is replaced only when absent
        /// or failed; while it is still running, new calls just queue on it.
        /// </summary>
        private Task<GetResourceInfoResponse> _resourceInfo;

        private readonly Dictionary<string, AssetBundleTaskHolder> _assets = new Dictionary<string, AssetBundleTaskHolder>();

        private readonly List<string> _unloadAssetNames = new List<string>();

        public AssetManager(GameModel game)
        {
            _game = game;
        }

        public void Initialize(string dataPath)
        {
            _dataPath = dataPath;
        }

        /// <summary>
        /// AssetBundleを取得する（失敗したときは null を渡す）
        /// </summary>
        public void GetAsset(string name, Action<AssetBundle> completed)
        {
            // Runs before the lookup and skips the requested name, so a bundle reserved for
            // unloading survives being asked for again.
            UnloadReservedAssets(name);

            AssetBundleTaskHolder holder;
            if (_assets.TryGetValue(name, out holder))
            {
                OnLoaded(holder, completed);
                return;
            }

            if (_resourceInfo == null || _resourceInfo.Error != null)
            {
                var config = _game.Config;
                _resourceInfo = _game.Api.GetResourceInfoAsync(config.AssetVersion, "android", config.Language);
                _game.StartTask(_resourceInfo);
            }

            _resourceInfo.OnComplete(t =>
            {
                var info = t.Error == null ? t.Result.ResourceInfo.FirstOrDefault(x => x.Name == name) : null;
                if (info == null)
                {
                    completed(null);
                    return;
                }
                // Checked again because another request for the same name may have created a
                // holder while the list was loading. Checking avoids a second download.
                if (!_assets.TryGetValue(name, out holder))
                {
                    holder = Resource.GetCacheTask(info, _dataPath, info.Url, _game.IsStorageCacheUsed);
                    _assets[name] = holder;
                    _game.StartTask(holder.Task);
                }
                OnLoaded(holder, completed);
            });
        }

        private void OnLoaded(AssetBundleTaskHolder holder, Action<AssetBundle> completed)
        {
            holder.Task.OnComplete(t =>
            {
                if (t.Error != null)
                {
                    // Dropping the failed holder makes the next GetAsset for this name start a
                    // fresh task. The caller receives null.
                    _assets.Remove(holder.Info.Name);
                }
                completed(t.Error == null ? t.Result : null);
            });
        }

        /// <summary>
        /// 解放予約
        /// </summary>
        public void AddUnloadAssetName(string name)
        {
            // Duplicate names are ignored, so a name is listed at most once.
            if (!_unloadAssetNames.Contains(name))
            {
                _unloadAssetNames.Add(name);
            }
        }

        /// <summary>
        /// 解放予約の取り消し
        /// </summary>
        public void RemoveUnloadAssetName(string name)
        {
            _unloadAssetNames.Remove(name);
        }

        private void UnloadReservedAssets(string loadingName)
        {
            // Copied with ToArray because the loop removes names from the same list.
            foreach (var name in _unloadAssetNames.Where(x => x != loadingName).ToArray())
            {
                AssetBundleTaskHolder holder;
                // Only finished, successful bundles are unloaded, with Unload(false) keeping
                // objects already loaded from them. A reservation for a bundle still loading or
                // failed is dropped at 578 without unloading.
                if (_assets.TryGetValue(name, out holder) && holder.Task.IsDone && holder.Task.Error == null)
                {
                    holder.Task.Result.Unload(false);
                    _assets.Remove(name);
                }
                _unloadAssetNames.Remove(name);
            }
        }
    }
}
