using UnityEngine;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// The Resources prefab GameManager: the manager, its materials and textures, and its canvas prefabs.
    /// </summary>
    public static class Prefabs
    {
        public const int TextureCount = 9;

        public static GameObject GameManager() => Engine.Asset(() =>
        {
            GameObject root = Obj("GameManager");
            root.AddComponent<GameManager>()
                .Set("gameplayCanvasPrefab", GameplayCanvas())
                .Set("hudCanvasPrefab", Obj("HudCanvas").AddComponent<HudCanvas>());

            MaterialManager materials = root.AddComponent<MaterialManager>();
            materials.motorbikeTextures = Textures("Motorbike", TextureCount);
            materials.summerRiderTextures = Textures("SummerRider", TextureCount);
            materials.winterRiderTextures = Textures("WinterRider", TextureCount);
            materials.Set("playerMaterials", Materials("Player"))
                .Set("foeMaterials", Materials("Foe"))
                .Set("levelFourFoeMaterials", Materials("LevelFourFoe"));
            return root;
        });

        private static MaterialSet Materials(string owner)
        {
            return new MaterialSet()
                .Set("motorbikeMaterials", new[] { new Material(owner + "Motorbike") })
                .Set("regularRiderClothesMaterials", new[] { new Material(owner + "SummerClothes") })
                .Set("regularRiderHelmetMaterials", new[] { new Material(owner + "SummerHelmet") })
                .Set("snowRiderClothesMaterials", new[] { new Material(owner + "WinterClothes") })
                .Set("snowRiderHelmetMaterials", new[] { new Material(owner + "WinterHelmet") });
        }

        /// <summary>The pause button and the pause panel with its buttons, each wired to the canvas.</summary>
        public static GameplayCanvas GameplayCanvas()
        {
            GameObject canvas = UI("GameplayCanvas");
            GameplayCanvas gameplay = canvas.AddComponent<GameplayCanvas>();
            Button("PauseButton", canvas, gameplay.OnPauseButtonPressed);
            GameObject pausePanel = UI("PausePanel", canvas, false);
            Button("ResumeButton", pausePanel, gameplay.OnResumeButtonPressed);
            Button("RestartButton", pausePanel, gameplay.OnRestartRaceRequested);
            Button("MainMenuButton", pausePanel, gameplay.OnReturnToMainMenuRequested);
            Button("NextRaceButton", pausePanel, gameplay.OnNextRaceRequested);
            gameplay.Set("pausePanel", pausePanel);
            return gameplay;
        }
    }
}
