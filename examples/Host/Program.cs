using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Starts the game at its boot scene and plays it from commands on stdin, one a line (see Commands). A scene name
    /// given as the argument is the one the boot scene goes on to, in place of MainMenu (the older garage scene "menu"
    /// is linked from no other scene).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0) LoaderScene.NextScene = args[0];
            Game.Setup();
            SceneManager.LoadScene("Loader");
            var commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!commands.Execute(line)) break;
            }
            return 0;
        }
    }
}
