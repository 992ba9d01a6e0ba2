using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Base for leaderboard services. LeaderboardsManager finds these on its GameObject and
    /// initializes them in order.
    /// </summary>
    public abstract class LeaderboardsAdapter : MonoBehaviour
    {
        public abstract bool IsInitialized { get; }

        public abstract void Initialize();
    }
}
