using UnityEngine;

namespace Host
{
    /// <summary>
    /// Fills the engine's tables as the game's project settings, Resources folder and build settings do.
    /// </summary>
    public static class Game
    {
        public static void Setup()
        {
            Engine.AddTag("Ground", "Obstacle", "casco", "Checkpoint", "velocimetro", "caja", "Motorcycle", "IA");
            Engine.AddLayer("MotorcycleIA");
            Engine.AddLayer("RagdollIA");
            Engine.SetApplication("com.example.trialrace", "1.0");

            Engine.AddResource("GameManager", Prefabs.GameManager());

            Engine.AddScene("Loader", LoaderScene.Build);
            Engine.AddScene("MainMenu", MainMenuScene.Build);
            Engine.AddScene("Shop", ShopScene.Build);
            Engine.AddScene("menu", GarageScene.Build);
            foreach (string level in ControlNiveles.listaNiveles) Engine.AddScene(level, () => LevelScene.Build(level));
        }
    }
}
