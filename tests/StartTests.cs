using Xunit;

namespace FennoRo.Tests
{
    public class StartTests
    {
        // The start: the first scene of the host's table leads to the ForceLogin screen with the server's worlds.
        [Fact]
        public void FirstSceneShowsForceLoginWithTheServersWorlds()
        {
            using (var harness = new Harness().Boot())
            {
                var screen = harness.Screen();
                Assert.Contains("scene: ForceLogin", screen);
                Assert.Contains("1:Fenno", screen);
                Assert.Contains("2:Ro", screen);
                // The first world of the server's list is the one preselected.
                Assert.Contains("Selected World / 1:Fenno", screen);
            }
        }
    }
}
