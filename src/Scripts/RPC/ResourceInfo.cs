/*
 * Describes a server resource by its version and URL, and derives its name from the URL's file
 * name. ToString writes the version and URL as a small JSON object, and Parse and ParseList build
 * instances from JSON text through LitJson.Solleren's JsonMapper.
 */
namespace FennoRo.RPC
{
    using System.Collections.Generic;

    using System.IO;
    using LitJson.Solleren;

    /// <summary>
    /// サーバーリゾース情報
    /// </summary>
    public class ResourceInfo
    {
        /// <summary>
        /// 名前
        /// </summary>
        private string _name;

        public ResourceInfo()
        {
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public ResourceInfo(string version, string url)
        {
            this.Version = version;
            this.Url = url;
        }

        /// <summary>
        /// 名称(URL名から推測)
        /// </summary>
        public string Name
        {
            get
            {
                // e.g. Url "data/SoundSe.unity3d" gives "SoundSe". The result is cached, so
                // changing Url afterwards leaves Name unchanged unless it came out empty.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = Path.GetFileNameWithoutExtension(Url);
                }
                return _name;
            }
        }

        /// <summary>
        /// バーションID
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// URL
        /// </summary>
        public string Url { get; set; }

        public override string ToString()
        {
            // Produces {"version":…,"url":…} using the ToJson string extension; Name is not
            // included.
            var builder = new[] { "\"version\":" + Version.ToJson(), "\"url\":" + Url.ToJson() };
            return "{" + string.Join(",", builder) + "}";
        }

        #region json parse

        public static ResourceInfo Parse(string json)
        {
            return JsonMapper.ToObject(json).Create<ResourceInfo>();
        }

        public static List<ResourceInfo> ParseList(string json)
        {
            return JsonMapper.ToObject(json).Create<List<ResourceInfo>>();
        }

        #endregion //json parse
    }
}
