/*
 * Builds asset bundle download tasks. GetCacheTask hands an AssetLoader the data path and world-id
 * getters, the bundle name, the URL and LoadAssetBytesAsync as its byte fetcher. It then chains
 * CreateFromMemoryCoroutine to turn the bytes into an AssetBundle, and wraps the task in an
 * AssetBundleTaskHolder. Downloads retry up to NumRetry times, and failures surface as
 * RpcoderException with the code "RELOAD" or "RETENTION". ResetCacheTask rebuilds a task from an
 * existing holder's info and URL.
 */
namespace FennoRo.Models
{
    using System.Collections;
    using Solleren.IteratorTasks;
    using FennoRo.Models.Tasks;
    using FennoRo.RPC;
    using UnityEngine;
    using AssetLoader = FennoRo.Models.Tasks.AssetLoader;

    /// <summary>
    /// アセット情報（データ含む）
    /// </summary>
    static class Resource
    {
        /// <summary>
        /// 最大リトライ回数
        /// </summary>
        private const int NumRetry = 10;

        /// <summary>
        /// 世界ID用の関数
        /// </summary>
        private static System.Func<string> ali;

        /// <summary>
        /// AssetBundleの非同期取得
        /// </summary>
        public static AssetBundleTaskHolder GetCacheTask(ResourceInfo info, string dataPath, string url, bool isUseCache)
        {
            // The data path is passed as a lambda and the world id as a method group, so both are
            // read from GameModel.Current through delegates.
            var loader = new AssetLoader(() => GameModel.Current.DataPath, GameModel.Current.GetWorldId, info.Name, url, LoadAssetBytesAsync);
            // info.Version and isUseCache go to the loader; the byte result then feeds
            // CreateFromMemoryCoroutine.
            var task = loader.Load(info.Version, isUseCache).ContinueWith<AssetBundle>(CreateFromMemoryCoroutine);
            return new AssetBundleTaskHolder(info, url, task);
        }

        public static AssetBundleTaskHolder ResetCacheTask(AssetBundleTaskHolder asset, string dataPath)
        {
            // The two-argument overload always allows the cache.
            return ResetCacheTask(asset, dataPath, true);
        }

        public static AssetBundleTaskHolder ResetCacheTask(AssetBundleTaskHolder asset, string dataPath, bool isUseCache)
        {
            return GetCacheTask(asset.Info, dataPath, asset.Url, isUseCache);
        }

        /// <summary>
        /// AssetBundleを作る
        /// </summary>
        private static IEnumerator CreateFromMemoryCoroutine(byte[] data, System.Action<AssetBundle> success)
        {
            var req = AssetBundle.CreateFromMemory(data);
            yield return req;

            // Bytes that download but don't form a bundle raise "RETENTION" rather than being
            // retried.
            if (req.assetBundle == null)
                throw new RpcoderException("RETENTION", TermDefinition.Instance.AssetBundleIsIncomplete);

            success(req.assetBundle);
        }

        /// <summary>
        /// アセットデータの取得
        /// </summary>
        private static Solleren.IteratorTasks.Task<byte[]> LoadAssetBytesAsync(string url)
        {
            return new Solleren.IteratorTasks.Task<byte[]>(success => LoadAssetBytesCoroutine(url, success));
        }

        /// <summary>
        /// アセットデータの取得（直接WWWを呼ばれるとわかりにくいので）
        /// </summary>
        private static IEnumerator LoadAssetBytesCoroutine(string url, System.Action<byte[]> success)
        {
            string lastError = null;

            // Ticks are appended once, before the loop, so every retry requests the same URL,
            // while each call to this coroutine gets a new one.
            url += "?time_stamp=" + System.DateTime.Now.Ticks;

            // Up to 10 attempts, one right after another with no wait; the first one without an
            // error returns its bytes.
            for (var i = 0; i < NumRetry; ++i)
            {
                var www = new WWW(url);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    success(www.bytes);
                    yield break;
                }

                lastError = www.error;
            }

            // After the last failed attempt, the final WWW error text is appended to the message.
            throw new RpcoderException("RELOAD", TermDefinition.Instance.AssetBundleIsIncomplete + lastError);
        }
    }
}
