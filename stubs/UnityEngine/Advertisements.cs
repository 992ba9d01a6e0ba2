// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements), an ad service: no ads are shown.
// IsReady is true once Initialize was called; Show logs the placement and calls the result callback with Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static string gameId;

        static Advertisement()
        {
            Engine.Resetting += () => gameId = null;
        }

        public static bool isInitialized => gameId != null;

        public static void Initialize(string gameId) => Advertisement.gameId = gameId;

        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads shows " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
