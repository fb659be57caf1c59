using System.Linq;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using Solleren.IteratorTasks;
using Xunit;

namespace FennoRo.Tests
{
    // Force login and world login through the client's own calls against the server stand-in.
    public class GameServerLoginTests
    {
        /// <summary>
        /// Steps the task to its end and checks Error first, so a failed call fails on its error
        /// rather than through Result.
        /// </summary>
        static T Result<T>(Task<T> task)
        {
            Assert.Null(Harness.Run(task).Error);
            return task.Result;
        }

        [Fact]
        public void RegisteredUserIsFoundByForceLoginAndWorldLogin()
        {
            using (var harness = new Harness())
            {
                var api = new API(harness.Server.BaseUrl + "/api");
                var world = Result(api.GetGameWorldAsync("new-token", "1.0.0")).GameWorld.First();
                // After the world lookup, later calls go to that world's own API address.
                api.BaseUrl = world.BaseUrl + "/api";

                var registered = Result(api.UserRegistAsync(null, "new-token", "Newcomer", 1, world.WorldId, 1, "device", ""));
                Assert.Equal("Newcomer", registered.LoginUserInfo.SimpleUser.UserName);

                var login = Result(api.UserLoginWorldAsync("new-token", world.WorldId, "device", "", null));
                Assert.Equal("Newcomer", login.LoginUserInfo.SimpleUser.UserName);
                Assert.NotEmpty(login.LoginUserInfo.Village);

                var user = Result(api.GetForceLoginUserAsync(null, "Newcomer")).User.Single();
                var forced = Result(api.ForceLoginAsync(FennoRo.Constant.Constants.Partner, user.UserId, "device", "", true, "", "", "", ""));
                Assert.Equal("Newcomer", forced.LoginUserInfo.SimpleUser.UserName);
            }
        }
    }
}
