using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Root of the framework, on a persistent object of the boot scene. It holds the managers found
    /// on its object or its children, and runs every initializer under it on Awake.
    /// </summary>
    public class PriledexUnit : MonoBehaviour
    {
        public static PriledexUnit Instance { get; private set; }

        public static AdsManager Ads { get; private set; }

        public static AchievementsManager Achievements { get; private set; }

        public static LeaderboardsManager Leaderboards { get; private set; }

        public static StorageManager Storage { get; private set; }

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            Ads = GetComponentInChildren<AdsManager>();
            Achievements = GetComponentInChildren<AchievementsManager>();
            Leaderboards = GetComponentInChildren<LeaderboardsManager>();
            Storage = GetComponentInChildren<StorageManager>();

            foreach (IPriledexUnitInitializer initializer in GetComponentsInChildren<IPriledexUnitInitializer>())
                initializer.Initialize();
        }
    }
}
