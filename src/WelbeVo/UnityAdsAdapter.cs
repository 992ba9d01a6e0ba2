/*
 * Serves rewarded and skippable videos through Unity Ads, each from its own placement name.
 * Readiness comes straight from Advertisement.IsReady, so it does not depend on isInitialized. A
 * rewarded show stores the reward identifier and raises OnRewardObtain with it when the show
 * result is Finished; skipped or failed rewarded shows raise nothing.
 */
using System;
using UnityEngine;

using UnityEngine.Advertisements;

namespace WelbeVo
{
    public class UnityAdsAdapter : AdsAdapter, IRewardedVideoProvider, ISkippableVideoProvider
    {
        #region EDITOR FIELDS

        [SerializeField] private string androidGameId;

        [SerializeField] private string iosGameId;

        [SerializeField] private string rewardedVideoPlacementName;

        [SerializeField] private string skippableVideoPlacementName;
        #endregion

        private bool isInitialized;
        private string rewardIdentifier;

        public override bool IsInitialized
        {
            get { return isInitialized; }
        }

        public bool IsRewardedVideoReady
        {
            get { return Advertisement.IsReady(rewardedVideoPlacementName); }
        }

        public bool IsSkippableVideoReady
        {
            get { return Advertisement.IsReady(skippableVideoPlacementName); }
        }

        /// <summary>
        /// Starting with an empty handler lets OnRewardObtain be invoked without a null check.
        /// </summary>
        public event Action<string> OnRewardObtain = (a) => { };

        public override void Initialize()
        {
            // isInitialized is set as soon as this call returns, not from an SDK callback.
            Advertisement.Initialize(androidGameId);
            isInitialized = true;
        }

        public void ShowRewardedVideo(string rewardIdentifier)
        {
            if (Advertisement.IsReady(rewardedVideoPlacementName))
            {
                // Stored only when a show actually starts, so a refused call leaves the previous
                // identifier in place.
                this.rewardIdentifier = rewardIdentifier;

                Debug.Log("[AdsManager] Showing video.");

                var options = new ShowOptions
                {
                    resultCallback = OnRewardedVideoResult
                };

                Advertisement.Show(rewardedVideoPlacementName, options);
            }
            else
                Debug.Log("[AdsManager] Tried to show video, but it was not loaded.");
        }

        public void ShowSkippableVideo()
        {
            // Skippable videos are shown for their own sake; the result callback grants nothing.
            if (Advertisement.IsReady(skippableVideoPlacementName))
            {
                Debug.Log("[AdsManager] Showing video.");

                var options = new ShowOptions
                {
                    resultCallback = OnSkippableVideoResult
                };

                Advertisement.Show(skippableVideoPlacementName, options);
            }
            else
                Debug.Log("[AdsManager] Tried to show video, but it was not loaded.");
        }

        /// <summary>
        /// Only ShowResult.Finished grants the reward; Skipped and Failed results are ignored.
        /// </summary>
        private void OnRewardedVideoResult(ShowResult showResult)
        {
            if (showResult == ShowResult.Finished)
                OnRewardObtain(rewardIdentifier);
        }

        private void OnSkippableVideoResult(ShowResult showResult)
        {
        }
    }
}
