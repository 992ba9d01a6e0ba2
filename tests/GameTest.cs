using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the engine afresh, with the host's tables and a fresh GAME_DATA_DIR, and collects the log.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        protected readonly List<string> Log = new List<string>();
        protected readonly List<string> Exceptions = new List<string>();
        protected readonly StringWriter Screen = new StringWriter();
        protected readonly Host.Commands Host;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            Engine.Reset();
            global::Host.Game.Setup();
            Application.logMessageReceived += OnLog;
            Host = new Host.Commands(Screen);
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            Log.Add(condition);
            if (type == LogType.Exception) Exceptions.Add(condition + "\n" + stackTrace);
        }

        protected static string ActiveScene => SceneManager.GetActiveScene().name;

        /// <summary>Runs the host's commands, one a line, and returns what they printed.</summary>
        protected string Play(params string[] commands)
        {
            Screen.GetStringBuilder().Clear();
            foreach (string command in commands) Host.Execute(command);
            return Screen.ToString();
        }

        protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

        protected static bool Active(string name) => GameObject.Find(name) != null;

        protected static string Text(string name) => Find<Text>(name).text;

        protected static MaterialManager Materials => GameManager.Instance.MaterialManager;

        /// <summary>Boots the game and loads a level; with go, waits for the countdown's GO.</summary>
        protected void Race(string level, bool go = true)
        {
            Boot();
            SceneManager.LoadScene(level);
            if (go) Play("wait 5");
        }

        /// <summary>Starts the game at the boot scene and waits for the main menu.</summary>
        protected void Boot()
        {
            SceneManager.LoadScene("Loader");
            Play("wait 2");
            Assert.Equal("MainMenu", ActiveScene);
        }

        public virtual void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            Engine.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
        }
    }
}
