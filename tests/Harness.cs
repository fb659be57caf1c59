using System;
using System.IO;
using System.Linq;
using FennoRo.Host;
using FennoRo.Models;
using FennoRo.Views;
using Solleren.IteratorTasks;
using GameServer = FennoRo.Stubs.GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FennoRo.Tests
{
    // The program as the host runs it: a fresh engine and game model, the game server stand-in in this
    // process, and the host's scene table pointed at it.
    public sealed class Harness : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        /// <summary>
        /// A new folder per harness, so a test's saved data is never read by another; Dispose
        /// deletes it.
        /// </summary>
        readonly string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fennoro-test-" + Guid.NewGuid().ToString("N"));

        public GameServer Server { get; private set; }
        public GameHost Host { get; private set; }

        public Harness()
        {
            Player.Reset();
            Player.DataFolder = folder;
            // The second argument lets Activator use a non-public constructor, so every harness
            // gets a fresh model.
            GameModel.Current = (GameModel)Activator.CreateInstance(typeof(GameModel), true);
            Server = GameServer.Start(0);
            Host = new GameHost { Out = output };
            Host.Settings["base_url"] = Server.BaseUrl;
        }

        public Harness Boot()
        {
            Host.Boot();
            Player.Frames(60);
            return this;
        }

        // The server's clock stopped at that time, by default at noon today (hours from either midnight).
        public Harness StopClock(DateTime? time = null)
        {
            var at = time ?? DateTime.Today.AddHours(12);
            Server.Clock = () => at;
            return this;
        }

        // No login news and today's bonus already received by every player: a login goes straight into the game.
        public Harness Quiet()
        {
            Server.State.World(1).CampaignUpdateDate = null;
            // Reads the server clock at call time, so stop the clock before calling this if the
            // test sets another day.
            Server.State.Players.ForEach(p => p.LastBonusDate = Server.Clock().Date);
            return this;
        }

        // Boots and force-logs in the user of that id (DemoLord by default) on a quiet server, the setup's changes made
        // to him on the server first: a lord in the tutorial comes to Quest, the others to City, where the dungeon guide
        // (shown to a lord whose units hunt in no dungeon) is closed unless the test keeps it or expects none.
        public Harness LogIn(Action<FennoRo.Stubs.Player> setup = null, int userId = 1001, bool closeGuide = true)
        {
            // Quiet comes first so the setup can still bring back login news or an unclaimed
            // bonus.
            Quiet();
            // Changes are made before Boot, so the client sees them from its first request.
            if (setup != null) setup(Server.State.PlayerById(userId));
            Boot();
            Do("type userIdInput " + userId);
            Do("tap searchButton");
            // Login gets 120 frames instead of the default 30.
            Do("tap loginButton", 120);
            // Read after the setup ran, since the setup may have changed it.
            var tutorial = Server.State.PlayerById(userId).IsTutorial;
            Assert.Contains(tutorial ? "scene: Quest" : "scene: City", Screen());
            if (closeGuide && !tutorial) Do("tap leftButton");
            return this;
        }

        // DemoLord, the seed's user 1001, as the server holds him.
        public FennoRo.Stubs.Player Demo
        {
            get { return Server.State.PlayerById(1001); }
        }

        // The token the device keeps (the editor's token reader reads it from the cache folder).
        public void StoreLoginToken(string token)
        {
            File.WriteAllText(Application.temporaryCachePath + "LoginToken.dat", token);
        }

        // A synchronization, as the game's timers start it.
        public void Synchronize()
        {
            GameModel.Current.StartTask(GameModel.Current.SynchronizeAsync());
            Player.Frames(60);
        }

        public string Screen()
        {
            // Cleared first, so the text holds only this Show and not earlier prints.
            output.GetStringBuilder().Clear();
            Host.Show();
            return output.ToString();
        }

        public void Do(string command, int frames = 30)
        {
            // A command the host rejects fails the test at once instead of leaving later steps to
            // fail.
            Assert.True(Host.Execute(command));
            Player.Frames(frames);
        }

        /// <summary>
        /// Empty on purpose: it exists only so a GameObject can host StartCoroutine.
        /// </summary>
        class Runner : MonoBehaviour
        {
        }

        // Steps a task the way the game does (CoroutineTaskScheduler on the engine's frames) until it ends.
        public static Task<T> Run<T>(Task<T> task)
        {
            ITaskScheduler scheduler = new CoroutineTaskScheduler(new GameObject("runner").AddComponent<Runner>().StartCoroutine);
            scheduler.StartTask(task);
            // Ten frames is all a task gets; one needing more fails the IsDone assert.
            Player.Frames(10);
            Assert.True(task.IsDone);
            return task;
        }

        public void Dispose()
        {
            // Reset again so engine state made by this test does not reach the next one.
            Player.Reset();
            Server.Dispose();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }

    // What the program prints besides the screen: the editor's web view prints the URL it opens, Debug.Log its lines.
    public sealed class Printed : IDisposable
    {
        /// <summary>
        /// Console.Out as it was at construction; when nested, dispose in reverse order or the
        /// wrong writer comes back.
        /// </summary>
        readonly TextWriter saved = Console.Out;
        readonly StringWriter writer = new StringWriter();

        public Printed()
        {
            Console.SetOut(writer);
        }

        public string Take()
        {
            var text = writer.ToString();
            // Cleared so each Take returns only what was printed since the previous Take.
            writer.GetStringBuilder().Clear();
            return text;
        }

        public void Dispose()
        {
            Console.SetOut(saved);
        }
    }
}
