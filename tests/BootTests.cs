using GooglePlayGames;
using UnityEngine.SceneManagement;
using WelbeVo;
using Xunit;

namespace Game.Tests
{
    public class BootTests : GameTest
    {
        [Fact]
        public void LoaderInitializesThePluginsAndOpensTheMainMenu()
        {
            SceneManager.LoadScene("Loader");
            string screen = Play("wait 5", "show");

            int checking = screen.IndexOf("StateText: Checking internet connection...");
            int initializing = screen.IndexOf("StateText: Initializing plugins...");
            int starting = screen.IndexOf("StateText: Starting game...");
            Assert.True(checking >= 0 && checking < initializing && initializing < starting, screen);
            Assert.Contains("scene: MainMenu", screen.Substring(starting));
            Assert.True(PriledexUnit.Ads.IsInitialized);
            Assert.True(PriledexUnit.Achievements.IsInitialized);
            Assert.True(PriledexUnit.Leaderboards.IsInitialized);
            Assert.IsType<GooglePlayAchievementsAdapter>(PriledexUnit.Achievements.Current);
            Assert.IsType<GooglePlayLeaderboardsAdapter>(PriledexUnit.Leaderboards.Current);
            Assert.Empty(Exceptions);
        }
    }
}
