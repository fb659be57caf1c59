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
        readonly string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fennoro-test-" + Guid.NewGuid().ToString("N"));

        public GameServer Server { get; private set; }
        public GameHost Host { get; private set; }

        public Harness()
        {
            Player.Reset();
            Player.DataFolder = folder;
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

        public string Screen()
        {
            output.GetStringBuilder().Clear();
            Host.Show();
            return output.ToString();
        }

        public void Do(string command, int frames = 30)
        {
            Assert.True(Host.Execute(command));
            Player.Frames(frames);
        }

        class Runner : MonoBehaviour
        {
        }

        // Steps a task the way the game does (CoroutineTaskScheduler on the engine's frames) until it ends.
        public static Task<T> Run<T>(Task<T> task)
        {
            ITaskScheduler scheduler = new CoroutineTaskScheduler(new GameObject("runner").AddComponent<Runner>().StartCoroutine);
            scheduler.StartTask(task);
            Player.Frames(10);
            Assert.True(task.IsDone);
            return task;
        }

        public void Dispose()
        {
            Player.Reset();
            Server.Dispose();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }
}
