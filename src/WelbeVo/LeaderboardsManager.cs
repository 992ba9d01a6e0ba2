/*
 * Initialize gathers the adapters on this GameObject, and a coroutine then calls each adapter's
 * Initialize in component order before setting IsInitialized. SetCurrentAdapter picks the first
 * adapter of a requested type and throws if there is none.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Collects every LeaderboardsAdapter on this GameObject and initializes them one per frame.
    /// </summary>
    public class LeaderboardsManager : MonoBehaviour
    {
        /// <summary>
        /// Refilled by GetComponents on each Initialize call, which clears the list first.
        /// </summary>
        private readonly List<LeaderboardsAdapter> leaderboardsAdapters = new List<LeaderboardsAdapter>();

        private LeaderboardsAdapter currentAdapter;
        private bool isInitialized;

        /// <summary>
        /// Null until SetCurrentAdapter finds a match.
        /// </summary>
        public LeaderboardsAdapter Current
        {
            get { return currentAdapter; }
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
        }

        public void Initialize()
        {
            GetComponents(leaderboardsAdapters);

            StartCoroutine(StartInitialization());
        }

        public void SetCurrentAdapter<T>() where T : LeaderboardsAdapter
        {
            for (int i = 0; i < leaderboardsAdapters.Count; i++)
            {
                // Subclasses of T also match, and when several adapters qualify the first in
                // component order wins.
                if (leaderboardsAdapters[i] is T)
                {
                    currentAdapter = leaderboardsAdapters[i];
                    return;
                }
            }
            throw new InvalidOperationException(string.Format("Adapter of type {0} was not found.", typeof(T)));
        }

        private IEnumerator StartInitialization()
        {
            for (int i = 0; i < leaderboardsAdapters.Count; i++)
            {
                // The frame wait comes before each call, so the first adapter starts one frame
                // after Initialize. With no adapters, IsInitialized is set during the coroutine's
                // first step.
                yield return null;

                leaderboardsAdapters[i].Initialize();
            }

            // Set once the calls have returned, which does not mean that each adapter already
            // reports IsInitialized.
            isInitialized = true;
        }
    }
}
