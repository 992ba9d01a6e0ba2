/*
 * Base for components that choose which ad to show next from a configured list of ad units, each
 * pairing a format with an adapter. Subclasses implement ShowNext with their own selection order.
 * The two helpers map a unit's format to the matching provider interface, either to check
 * readiness or to show the ad. AdsManager finds sequencers on its GameObject and looks them up by
 * SequencerName.
 */
using UnityEngine;

namespace WelbeVo
{
    public abstract class AdsSequencer : MonoBehaviour, IAdsSequencer
    {
        public string SequencerName
        {
            get { return sequencerName; }
        }

        /// <summary>
        /// Compared by exact string match in AdsManager.ShowAdFromSequencer.
        /// </summary>
        [SerializeField] protected string sequencerName;

        [SerializeField] protected AdsUnit[] adsUnits;

        public abstract void ShowNext();

        /// <summary>
        /// Returns false when the unit's adapter does not implement the provider for its format,
        /// for example a Banner unit pointing at an adapter without banners. It also returns false
        /// when the format matches no case.
        /// </summary>
        protected bool IsAdsUnitReady(AdsUnit adsUnit)
        {
            switch (adsUnit.adsType)
            {
                case AdsType.Banner:
                    if (adsUnit.adsAdapter is IBannerProvider)
                        return ((IBannerProvider) adsUnit.adsAdapter).IsBannerReady;
                    break;
                case AdsType.Interstitial:
                    if (adsUnit.adsAdapter is IInterstitialProvider)
                        return ((IInterstitialProvider) adsUnit.adsAdapter).IsInterstitialReady;
                    break;
                case AdsType.SkippableVideo:
                    {
                        if (adsUnit.adsAdapter is ISkippableVideoProvider)
                            return ((ISkippableVideoProvider) adsUnit.adsAdapter).IsSkippableVideoReady;
                        break;
                    }
                case AdsType.RewardedVideo:
                    {
                        if (adsUnit.adsAdapter is IRewardedVideoProvider)
                            return ((IRewardedVideoProvider) adsUnit.adsAdapter).IsRewardedVideoReady;
                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// Shows without checking readiness or the manager's enabled flag, and silently skips a
        /// unit whose adapter lacks the needed interface. Rewarded units pass their own
        /// rewardIdentifier.
        /// </summary>
        protected void ShowAdsUnit(AdsUnit adsUnit)
        {
            switch (adsUnit.adsType)
            {
                case AdsType.Banner:
                    if (adsUnit.adsAdapter is IBannerProvider)
                        ((IBannerProvider) adsUnit.adsAdapter).ShowBanner();
                    break;
                case AdsType.Interstitial:
                    if (adsUnit.adsAdapter is IInterstitialProvider)
                        ((IInterstitialProvider) adsUnit.adsAdapter).ShowInterstitial();
                    break;
                case AdsType.SkippableVideo:
                    if (adsUnit.adsAdapter is ISkippableVideoProvider)
                        ((ISkippableVideoProvider) adsUnit.adsAdapter).ShowSkippableVideo();
                    break;
                case AdsType.RewardedVideo:
                    if (adsUnit.adsAdapter is IRewardedVideoProvider)
                        ((IRewardedVideoProvider) adsUnit.adsAdapter).ShowRewardedVideo(adsUnit.rewardIdentifier);
                    break;
            }
        }
    }
}
