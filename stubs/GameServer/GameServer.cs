// Stand-in for the game server (not the real server): the HTTP listener on 127.0.0.1, the route
// table (API path -> handler), the error envelope that API.HandleError reads, and the asset bundles (blank, or
// listing the assets master.json's bundle_assets gives them). Each area of endpoints is a partial file of this class (Startup.cs, Masters.cs, ...) that
// registers its handlers in the constructor below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    /// <summary>An error answered in the envelope {"rpcoderError":{errorType,message,targetScene}}.</summary>
    public class ServerError : Exception
    {
        public ServerError(string errorType, string message, string targetScene = null) : base(message)
        {
            ErrorType = errorType;
            TargetScene = targetScene;
        }

        public string ErrorType { get; private set; }
        public string TargetScene { get; private set; }
    }

    public partial class GameServer : IDisposable
    {
        // error types of FennoRo.RPC.API
        public const string RESTART = "RESTART";
        public const string RETENTION = "RETENTION";
        public const string TRANSITION = "TRANSITION";
        public const string RELOAD = "RELOAD";

        /// <summary>Key the router adds to the args of a call posted under a world's base url (/world/&lt;id&gt;/api/...).</summary>
        public const string WorldArg = "_world_id";

        readonly Dictionary<string, Func<JObject, JObject>> routes = new Dictionary<string, Func<JObject, JObject>>();
        readonly object gate = new object();
        HttpListener listener;

        public GameServer(int port) : this(port, null)
        {
        }

        /// <param name="port">port on 127.0.0.1; 0 picks a free one (see <see cref="Port"/>)</param>
        /// <param name="masterPath">master-data file; null reads master.json beside this assembly</param>
        public GameServer(int port, string masterPath)
        {
            Master = MasterFile.Load(masterPath ?? Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "master.json"));
            Clock = () => DateTime.Now;
            State = new ServerState(this);
            State.Seed();

            // each area of endpoints registers its handlers here
            RegisterStartup();
            RegisterMasters();
            RegisterMobage();
            RegisterShop();
            RegisterCity();
            RegisterDungeon();
            RegisterTakeOver();
            RegisterCards();
            RegisterMap();
            RegisterDuel();

            Listen(port);
            Task.Run(Serve);
        }

        public static GameServer Start(int port)
        {
            return new GameServer(port);
        }

        public int Port { get; private set; }

        /// <summary>"http://127.0.0.1:&lt;port&gt;": the config's base_url (the client adds "/api").</summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>The base url a world answers at (GameWorld.BaseUrl); the client adds "/api".</summary>
        public string WorldBaseUrl(int worldId)
        {
            return BaseUrl + "/world/" + worldId;
        }

        public ServerState State { get; private set; }
        public MasterFile Master { get; private set; }

        /// <summary>The server's clock (server_time, dates, resource growth).</summary>
        public Func<DateTime> Clock { get; set; }

        /// <summary>Optional request log.</summary>
        public Action<string> Log { get; set; }

        /// <summary>Adds or replaces the handler of an API path such as "/startup/synchronize.php".</summary>
        public void Route(string path, Func<JObject, JObject> handler)
        {
            lock (gate)
            {
                routes[path] = handler;
            }
        }

        /// <summary>Answers a call as the HTTP side does (for the listener, and for tests that skip HTTP).</summary>
        public JObject Call(string path, JObject args)
        {
            lock (gate)
            {
                // an unknown path or a failing handler answers RETENTION: the client shows the message and
                // stays in its scene (RESTART would log out and force the Title scene)
                Func<JObject, JObject> handler;
                if (!routes.TryGetValue(path, out handler))
                {
                    return ErrorEnvelope(RETENTION, "unknown path " + path, null);
                }
                try
                {
                    var answer = handler(args ?? new JObject()) ?? new JObject();
                    KeyQuestAnswer(args, answer);
                    return answer;
                }
                catch (ServerError e)
                {
                    return ErrorEnvelope(e.ErrorType, e.Message, e.TargetScene);
                }
                catch (Exception e)
                {
                    return ErrorEnvelope(RETENTION, "server error on " + path + ": " + e.Message, null);
                }
            }
        }

        public static JObject ErrorEnvelope(string errorType, string message, string targetScene)
        {
            return new JObject { ["rpcoderError"] = new JObject { ["errorType"] = errorType, ["message"] = message, ["targetScene"] = targetScene } };
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l != null)
            {
                try { l.Stop(); l.Close(); } catch (ObjectDisposedException) { }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        void Listen(int port)
        {
            for (var attempt = 0; ; attempt++)
            {
                var chosen = port != 0 ? port : FreePort();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + chosen + "/");
                try
                {
                    l.Start();
                    listener = l;
                    Port = chosen;
                    return;
                }
                catch (HttpListenerException)
                {
                    l.Close();
                    if (port != 0 || attempt >= 10) throw;
                }
            }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (true)
            {
                var l = listener;
                if (l == null) return;
                HttpListenerContext context;
                try
                {
                    context = await l.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            try
            {
                var path = context.Request.Url.AbsolutePath;
                int? worldId = null;
                if (path.StartsWith("/world/"))
                {
                    var end = path.IndexOf('/', 7);
                    int id;
                    if (end > 7 && int.TryParse(path.Substring(7, end - 7), out id))
                    {
                        worldId = id;
                        path = path.Substring(end);
                    }
                }

                if (path.StartsWith("/bundles/"))
                {
                    if (Log != null) Log("GET " + path);
                    var listed = Master.Data["bundle_assets"]?[Path.GetFileNameWithoutExtension(path)];
                    Write(context.Response, 200, "application/octet-stream", listed == null ? new byte[8] : Encoding.UTF8.GetBytes(string.Join("\n", listed.Select(x => (string)x))));
                    return;
                }
                if (!path.StartsWith("/api/"))
                {
                    Write(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("not served by the game server stand-in: " + path));
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                JObject args = null;
                try
                {
                    args = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                }
                catch (JsonException)
                {
                }
                if (args != null && worldId != null) args[WorldArg] = worldId.Value;
                var answer = args != null ? Call(path.Substring(4), args) : ErrorEnvelope(RETENTION, "request is not a JSON object", null);
                var text = answer.ToString(Formatting.None);
                if (Log != null) Log("POST " + context.Request.Url.AbsolutePath + " " + body + " -> " + text);
                Write(context.Response, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(text));
            }
            catch (Exception e)
            {
                if (Log != null) Log("stand-in failed to answer: " + e.Message);
                try { context.Response.Abort(); } catch (Exception) { }
            }
        }

        static void Write(HttpListenerResponse response, int status, string contentType, byte[] bytes)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }
    }
}
