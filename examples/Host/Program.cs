using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Starts the game at its boot scene and plays it from commands on stdin, one a line (see Commands).
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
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
