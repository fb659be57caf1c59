using System;
using System.Linq;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using Solleren.IteratorTasks;
using UnityEngine;
using Xunit;

namespace FennoRo.Tests
{
    // A server call made the way the game makes it: XxxAsync -> API -> WWW -> the server -> the parsed
    // response, the task stepped by CoroutineTaskScheduler on the engine's frames.
    public class ApiClientTests
    {
        [Fact]
        public void ServerCallIsParsedAndAnErrorEnvelopeReachesTheHandler()
        {
            using (var harness = new Harness())
            {
                var api = new API(harness.Server.BaseUrl + "/api");

                var worlds = Harness.Run(api.GetForceLoginWorldAsync());
                Assert.Null(worlds.Error);
                Assert.Equal(new[] { "Fenno", "Ro", "Kalevala", "Pohjola", "Tuonela" }, worlds.Result.GameWorld.Select(w => w.WorldName));

                // the world in maintenance refuses a login with an rpcoderError envelope
                api.BaseUrl = worlds.Result.GameWorld[1].BaseUrl + "/api";
                var login = Harness.Run(api.UserLoginWorldAsync("demo-login-token", 2, "device", "", null));
                // Single() fails the test unless the aggregated error holds exactly one
                // RpcoderException.
                var error = login.Error.InnerExceptions.OfType<RpcoderException>().Single();
                Assert.Equal(API.TRANSITION, error.ErrorType);
                Assert.Equal("WorldSelection", error.TargetScene);

                // Starts as null, so the last assert shows that the handler really ran.
                string handled = null;
                api.ErrorHandler = (type, message, scene) => handled = type + ":" + scene;
                var routine = api.UserLoginWorld("demo-login-token", 2, "device", "", null, r => { });
                while (routine.MoveNext()) Player.Frame();
                Assert.Equal("TRANSITION:WorldSelection", handled);
            }
        }
    }
}
