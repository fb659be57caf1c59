/*
 * Extension methods on AssetManager that fetch card illustrations, thumbnails, textures,
 * materials, sounds and quest data from asset bundles through GetAsset callbacks, plus two loads
 * that read from Resources instead. LoadAsset adds the name to the static loadingList and takes it
 * off the manager's unload list, so UnloadReserved skips releasing anything still loading. The
 * entry is removed only after the caller's callback has run. Most bundle lookups call back only
 * when the bundle and its mainAsset are non-null, so on a missing bundle the caller hears nothing.
 * loadingList is static, so it is shared by every AssetManager.
 */
namespace FennoRo.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// アセットマネージャーの拡張
    /// </summary>
    public static class AssetManagerExtensions
    {
        /// <summary>
        /// 効果音(SE)をまとめた AssetBundle 名
        /// </summary>
        const string SoundSeName = "SoundSe";

        /// <summary>
        /// クエスト案内テキストのファイル名
        /// </summary>
        const string QuestNaviTextName = "QuestNaviText";

        /// <summary>
        /// 期間限定クエストの決闘画像ファイル名
        /// </summary>
        const string LimitedTimeDuelImageName = "DuelEvent";

        /// <summary>
        /// 現在ロード中のもの
        /// </summary>
        static List<string> loadingList = new List<string>();

        /// <summary>
        /// カードのイラスト取得
        /// </summary>
        private static string GetCardIllustName(int cardNumber, string cardName)
        {
            // The number is zero-padded to at least four digits and appended, e.g. cardNumber 7
            // gives cardName + "0007"; numbers over 9999 keep all their digits.
            return cardName + cardNumber.ToString("d4");
        }
        /// <summary>
        /// Loads a card illustration whose bundle name and in-bundle asset name are both the
        /// generated name; a non-Texture result reaches the callback as null.
        /// </summary>
        public static void GetCardIllust(this AssetManager manager, int cardNumber, string cardName, System.Action<Texture> completedFunc)
        {
            var name = GetCardIllustName(cardNumber, cardName);
            manager.LoadAsset(name, typeof(Texture), obj =>
            {
                completedFunc(obj as Texture);
            });
        }

        /// <summary>
        /// カードイラストを予約して解放
        /// </summary>
        public static void UnloadCardIllustReserved(this AssetManager manager, int cardNumber, string cardName)
        {
            var name = GetCardIllustName(cardNumber, cardName);
            // Builds the same name as GetCardIllust, so the release matches what was loaded.
            manager.UnloadReserved(name);
        }

        /// <summary>
        /// ロードに使ったやつを解放予約
        /// </summary>
        public static void UnloadReserved(this AssetManager manager, string name)
        {
            // A name that is still loading is not queued at all, and nothing re-queues it when the
            // load ends, so the caller must ask again later.
            if (!loadingList.Any(s => s == name))
            {
                //ロード中でなかったら解放予約する
                manager.AddUnloadAssetName(name);
            }
        }

        /// <summary>
        /// カードのサムネイル取得
        /// </summary>
        public static void GetCardThumbnail(this AssetManager manager, int assetNumber, System.Action<Texture> completedFunc)
        {
            // e.g. assetNumber 5 gives "CardThumb_005", used as both bundle name and asset name.
            var name = "CardThumb_" + assetNumber.ToString("d3");
            manager.LoadAsset(name, typeof(Texture), obj =>
            {
                completedFunc(obj as Texture);
            });
        }

        /// <summary>
        /// AssetBundle内からリソースを取得
        /// </summary>
        private static void LoadAsset(this AssetManager manager, string name, System.Type type, System.Action<UnityEngine.Object> completedFunc)
        {
            //読み込み中のものリストにつける
            if (!loadingList.Any(s => s == name))
            {
                // The Any check keeps at most one entry per name, even when the same name is
                // requested twice.
                loadingList.Add(name);
            }

            //Releaseを呼ばれても解放対象から外す
            manager.RemoveUnloadAssetName(name);
            // The bundle name and object name are both name, so the asset inside must share its
            // bundle's name. If GetObject never calls back, the name stays in loadingList and
            // later UnloadReserved calls skip it.
            GetObject(manager, name, name, type, obj =>
            {
                // The caller runs before the entry is removed, so an UnloadReserved made from
                // inside completedFunc is ignored.
                completedFunc(obj);

                //読み込み完了
                loadingList.RemoveAll(s => s == name);
            });
        }

        /// <summary>
        /// AssetBundle内からテクスチャを取得
        /// </summary>
        public static void GetTexture(this AssetManager manager, string name, System.Action<Texture> completedFunc)
        {
            // Goes through LoadAsset, so textures take part in the loading and unload-list
            // tracking.
            manager.LoadAsset(name, typeof(Texture), (obj) =>
            {
                completedFunc(obj as Texture);
            });
        }

        /// <summary>
        /// AssetBundle内からマテリアルを取得
        /// </summary>
        public static void GetMaterial(this AssetManager manager, string name, string matName, System.Action<Material> completedFunc)
        {
            // Unlike GetTexture, this skips LoadAsset: the name is neither tracked as loading nor
            // removed from the unload list, and the material name may differ from the bundle name.
            GetObject(manager, name, matName, typeof(Material), (obj) =>
            {
                completedFunc(obj as Material);
            });
        }

        /// <summary>
        /// AssetBundle内からオブジェクトを取得
        /// </summary>
        private static void GetObject(AssetManager manager, string name, string objName, System.Type type, System.Action<UnityEngine.Object> completedFunc)
        {
            // The callback fires only when both the bundle and its mainAsset exist.
            manager.GetAsset(name, asset =>
            {
                if (asset != null && asset.mainAsset != null)
                {
                    var obj = asset.Load(objName, type);
                    completedFunc(obj);
                }
            });
        }

        /// <summary>
        /// Loads a BGM clip and passes the callback both the clip and the name it was resolved
        /// under.
        /// </summary>
        public static void GetSoundBgm(this AssetManager manager, string assetName, string audioClipName, System.Action<AudioClip, string> completedFunc)
        {
            manager.GetAsset(assetName, asset =>
            {
                if (asset != null && asset.mainAsset != null)
                {
                    AudioClip clip = null;

                    var name = audioClipName;

                    // A non-null audioClipName picks that clip inside the bundle. With null, the
                    // bundle's mainAsset is used and assetName is reported, e.g. (assetName
                    // "Bgm01", null) calls back with mainAsset and "Bgm01".
                    if (name != null)
                    {
                        //アセット内に複数あるときはaudioClipNameがnot nullになる
                        clip = asset.Load(name, typeof(AudioClip)) as AudioClip;
                    }
                    else
                    {
                        //サウンドパスが空のときは、ファイルパスの名前でファイル名で引いてくる。
                        name = assetName;
                        // If mainAsset is not an AudioClip, the callback still runs, with a null
                        // clip.
                        clip = asset.mainAsset as AudioClip;
                    }

                    completedFunc(clip, name);
                }
            });
        }

        /// <summary>
        /// SEを取ってくる
        /// </summary>
        public static void GetSoundSe(this AssetManager manager, string name, System.Action<AudioClip> completedFunc)
        {
            var sename = name;

            // Every SE lives in the single SoundSe bundle; name only selects the clip inside it,
            // loaded without a type filter.
            manager.GetAsset(SoundSeName, asset =>
            {
                if (asset != null && asset.mainAsset != null)
                {
                    completedFunc(asset.Load(sename) as AudioClip);
                }
            });
        }

        /// <summary>
        /// クエスト案内所の表示データを取ってくる
        /// </summary>
        public static void GetQuestNavigateShow(this AssetManager manager, string name, System.Action<object[]> completedFunc)
        {
            var assetname = name;
            manager.GetAsset(assetname, asset =>
            {
                if (asset != null && asset.mainAsset != null)
                {
                    // name is the bundle name here; every Texture2D in it is handed over as an
                    // object array.
                    var list = asset.LoadAll(typeof(Texture2D));

                    completedFunc(list);
                }
            });
        }

        /// <summary>
        /// クエスト案内所のテキストを取ってくる
        /// </summary>
        public static void GetQuestNavigateText(this AssetManager manager, System.Action<TextAsset> completedFunc)
        {
            var assetname = QuestNaviTextName;
            manager.GetAsset(assetname, asset =>
            {
                if (asset != null && asset.mainAsset != null)
                {
                    // The bundle and the text asset inside it are both named QuestNaviText.
                    completedFunc(asset.Load(QuestNaviTextName) as TextAsset);
                }
            });
        }

        /// <summary>
        /// TIPSのマスターデータを取ってくる
        /// </summary>
        public static void GetAdviceMasterText(this AssetManager manager, System.Action<TextAsset> completedFunc)
        {
            // Reads synchronously from Resources, not from a bundle; the callback is skipped when
            // the asset is missing.
            var asset = Resources.Load("Advice/AdviceMaster") as TextAsset;

            if (asset != null)
            {
                completedFunc(asset as TextAsset);
            }
        }

        public static void GetAdviceResources(this AssetManager manager, System.Action<object[]> completedFunc)
        {
            // LoadAll returns an array, so the callback also runs when the folder holds no
            // textures and the array is empty.
            var list = Resources.LoadAll("Advice/Textures", typeof(Texture2D));
            if (list != null)
            {
                completedFunc(list);
            }
        }

        /// <summary>
        /// 期間限定決闘の動的素材を取得
        /// </summary>
        public static void GetLimitedTimeDuelTexture(this AssetManager manager, System.Action<Texture> completedFunc)
        {
            //AssetBundle名は画像名
            var name = LimitedTimeDuelImageName;

            //AssetBundle内のファイル名も画像名
            manager.GetTexture(name, (asset) =>
            {
                // Routed through GetTexture and LoadAsset, so the image is tracked while loading;
                // null textures never reach the caller.
                if (asset != null)
                {
                    completedFunc(asset);
                }
            });
        }
    }
}
