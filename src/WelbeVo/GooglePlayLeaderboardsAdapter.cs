using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace WelbeVo
{
    public class GooglePlayLeaderboardsAdapter : LeaderboardsAdapter
    {
        private bool isInitialized;

        public override bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// Initializes the platform with the default configuration, as the achievements adapter
        /// does.
        /// </summary>
        public override void Initialize()
        {
            if (PlayGamesPlatform.Instance != null)
                PlayGamesPlatform.InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);

            isInitialized = true;
        }
    }
}
