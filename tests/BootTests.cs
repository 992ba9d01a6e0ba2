/*
 * Loads the Loader scene, steps 3 s of game time in 0.01 s waits, and checks that the Loader
 * passes through checking the connection, initializing and finished, printing each state's text in
 * that order. It then checks that MainMenu opens, that ads, achievements and leaderboards are
 * initialized with the Google Play adapters, and that no exception was logged.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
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
            Loader loader = UnityEngine.Object.FindObjectOfType<Loader>();
            var states = new List<Loader.LoaderState>();
            string screen = "";
            // Play clears the screen before each call, so each wait's output is appended here and
            // the whole run can be searched in order.
            for (int frame = 0; frame < 300; frame++)
            {
                screen += Play("wait 0.01");
                if (loader != null && !states.Contains(loader.State)) states.Add(loader.State);
            }
            Assert.Equal(new[] { Loader.LoaderState.CheckingConnection, Loader.LoaderState.Initializing, Loader.LoaderState.Finished }, states.ToArray());
            screen += Play("show");

            int checking = screen.IndexOf("StateText: Checking internet connection...");
            int initializing = screen.IndexOf("StateText: Initializing plugins...");
            int starting = screen.IndexOf("StateText: Starting game...");
            // IndexOf gives -1 for a missing text, so a first index of 0 or more followed by
            // strict order means all three texts were printed in sequence.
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
