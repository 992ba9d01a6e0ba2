/*
 * Builds the boot scene in code. A PriledexUnit root holds child objects that each pair a manager
 * component with its platform adapters: ads, achievements, leaderboards and storage, plus a
 * platform initializer. Chained Set calls give the adapters their identifier strings. Apart from
 * that tree, a canvas with a state label and a Loader are created, and the Loader gets the next
 * scene name and that label.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVo;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// The boot scene: the kept PriledexUnit object with its managers and adapters, and the Loader with its state text.
    /// </summary>
    public static class LoaderScene
    {
        /// <summary>
        /// Build reads this when it runs, so assign it before Build to change the Loader's target
        /// scene. Reassigning it afterwards leaves an already built Loader with the old name.
        /// </summary>
        public static string NextScene = "MainMenu";

        public static void Build()
        {
            GameObject unit = Obj("PriledexUnit");
            unit.AddComponent<PriledexUnit>();

            // Passing unit as the parent keeps each manager and its adapters under the
            // PriledexUnit root.
            GameObject ads = Obj("Ads", unit);
            ads.AddComponent<AdsManager>();
            // Both ad adapters sit on the same object as AdsManager, each configured with its own
            // identifier strings.
            ads.AddComponent<AdmobAdsAdapter>()
                .Set("bannerIdentifier", "admob-banner")
                .Set("interstitialIdentifier", "admob-interstitial")
                .Set("rewardedVideoIdentifier", "admob-rewarded-video");
            ads.AddComponent<UnityAdsAdapter>()
                .Set("androidGameId", "unity-ads-game")
                .Set("rewardedVideoPlacementName", "rewardedVideo")
                .Set("skippableVideoPlacementName", "video");

            GameObject achievements = Obj("Achievements", unit);
            achievements.AddComponent<AchievementsManager>();
            achievements.AddComponent<GooglePlayAchievementsAdapter>();

            GameObject leaderboards = Obj("Leaderboards", unit);
            leaderboards.AddComponent<LeaderboardsManager>();
            leaderboards.AddComponent<GooglePlayLeaderboardsAdapter>();

            GameObject storage = Obj("Storage", unit);
            storage.AddComponent<StorageManager>();
            storage.AddComponent<StandaloneEncryptedStorageAdapter>();

            Obj("PlatformInitializer", unit).AddComponent<GooglePlayPlatformInitializer>();

            GameObject canvas = UI("Canvas");
            Text stateText = Label("StateText", canvas);
            // Created without a parent argument, so the Loader stands apart from the PriledexUnit
            // tree.
            Obj("Loader").AddComponent<Loader>()
                .Set("nextSceneName", NextScene)
                .Set("stateText", stateText);
        }
    }
}
