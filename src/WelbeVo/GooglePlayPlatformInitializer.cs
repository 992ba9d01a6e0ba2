/*
 * Configures the Google Play Games platform at startup and registers the built configuration.
 * Saved games are turned on only when PriledexUnit's storage object has a GooglePlayStorageAdapter
 * on itself or its children.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace WelbeVo
{
    public class GooglePlayPlatformInitializer : Initializer, IPriledexUnitInitializer
    {
        public override void Initialize()
        {
            PlayGamesClientConfiguration.Builder builder = new PlayGamesClientConfiguration.Builder();

            if (PriledexUnit.Storage != null && PriledexUnit.Storage.GetComponentInChildren<GooglePlayStorageAdapter>() != null)
            {
                builder = builder.EnableSavedGames();
            }

            PlayGamesPlatform.InitializeInstance(builder.Build());
        }
    }
}
