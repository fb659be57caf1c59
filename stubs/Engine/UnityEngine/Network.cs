// Stand-in for the Unity engine: WWW and WWWForm doing real HTTP with HttpClient. A request starts at construction;
// Player.Frame() waits for it (in real time, up to 15 s) on the next frame and only then reports it done, so a run
// gives the same frames whatever the server's speed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private sealed class Result
        {
            public byte[] bytes = new byte[0];
            public string error;
            public readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        }

        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private readonly Task<Result> task;
        private Result result;
        private AssetBundle bundle;
        internal readonly int createdFrame;

        public WWW(string url) : this(url, null, null, false) { }

        public WWW(string url, byte[] postData) : this(url, postData, null, true) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, true) { }

        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDictionary(headers), true) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, true) { }

        private WWW(string url, byte[] postData, Dictionary<string, string> headers, bool post)
        {
            this.url = url;
            createdFrame = Time.frameCount;
            try
            {
                var request = new HttpRequestMessage(post ? HttpMethod.Post : HttpMethod.Get, url);
                if (post)
                {
                    request.Content = new ByteArrayContent(postData ?? new byte[0]);
                    request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                if (headers != null)
                {
                    foreach (var pair in headers)
                    {
                        if (string.Equals(pair.Key, "Content-Type", StringComparison.OrdinalIgnoreCase) && request.Content != null)
                        {
                            request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(pair.Value);
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                        }
                    }
                }
                task = Send(request, cancel.Token);
            }
            catch (Exception e)
            {
                task = Task.FromResult(new Result { error = e.Message });
            }
            Player.AddRequest(this);
        }

        private static Dictionary<string, string> ToDictionary(Hashtable table)
        {
            var dict = new Dictionary<string, string>();
            if (table != null)
            {
                foreach (DictionaryEntry entry in table)
                {
                    dict[entry.Key.ToString()] = entry.Value == null ? "" : entry.Value.ToString();
                }
            }
            return dict;
        }

        private static async Task<Result> Send(HttpRequestMessage request, CancellationToken token)
        {
            var r = new Result();
            try
            {
                using (var response = await client.SendAsync(request, token).ConfigureAwait(false))
                {
                    r.bytes = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    r.headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var h in response.Headers)
                    {
                        r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    }
                    foreach (var h in response.Content.Headers)
                    {
                        r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    }
                    if (!response.IsSuccessStatusCode)
                    {
                        r.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                r.error = e.Message;
            }
            finally
            {
                request.Dispose();
            }
            return r;
        }

        // Called by Player.Frame(): wait for the answer, then the request counts as done.
        internal void Finish(TimeSpan timeout)
        {
            if (result != null)
            {
                return;
            }
            if (task.Wait(timeout))
            {
                result = task.Result;
            }
            else
            {
                cancel.Cancel();
                result = new Result { error = "Request timeout" };
            }
        }

        public string url { get; private set; }
        public bool isDone => result != null;
        /// <summary>
        /// Both progress and uploadProgress jump from 0 to 1 with nothing in between, unlike
        /// Unity's, which follow the transfer.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;
        public string error => result == null ? null : result.error;
        public byte[] bytes => result == null ? new byte[0] : result.bytes;
        public int size => bytes.Length;
        public Dictionary<string, string> responseHeaders => result == null ? new Dictionary<string, string>() : result.headers;
        public string text => TextAsset.Decode(bytes);
        /// <summary>
        /// The bundle is always empty and does not use the downloaded bytes, unlike Unity, which
        /// builds it from them. Likewise texture is always a fresh blank 2x2 and audioClip a blank
        /// clip, not decoded from the response.
        /// </summary>
        public AssetBundle assetBundle => bundle ?? (bundle = new AssetBundle());
        public Texture2D texture => new Texture2D(2, 2);
        public AudioClip audioClip => new AudioClip();

        public void Dispose()
        {
            if (result == null)
            {
                cancel.Cancel();
                result = new Result { error = "Aborted" };
            }
            Player.RemoveRequest(this);
        }

        // Unity's WWWTranscoder: space becomes '+', other reserved or non-ASCII bytes %xx in lower-case hex.
        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);

        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null)
            {
                return null;
            }
            const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                if (b == 32)
                {
                    sb.Append('+');
                }
                else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0)
                {
                    sb.Append('%').Append(b.ToString("x2"));
                }
                else
                {
                    sb.Append((char)b);
                }
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s) => UnEscapeURL(s, Encoding.UTF8);

        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null)
            {
                return null;
            }
            var bytes = new MemoryStream();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+')
                {
                    bytes.WriteByte(32);
                }
                else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2]))
                {
                    bytes.WriteByte(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    var encoded = e.GetBytes(c.ToString());
                    bytes.Write(encoded, 0, encoded.Length);
                }
            }
            return e.GetString(bytes.ToArray());
        }
    }

    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));

        /// <summary>
        /// The encoding is ignored: the field is escaped as UTF-8 by data, where Unity uses the
        /// encoding given.
        /// </summary>
        public void AddField(string fieldName, string value, Encoding e) => AddField(fieldName, value);

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var pair in fields)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(WWW.EscapeURL(pair.Key)).Append('=').Append(WWW.EscapeURL(pair.Value));
                }
                return Encoding.ASCII.GetBytes(sb.ToString());
            }
        }

        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
    }
}
