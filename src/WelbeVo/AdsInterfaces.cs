/*
 * Declares the contracts of the ads layer: one provider interface per ad kind, each pairing a
 * readiness flag with the call that shows the ad, and AdsType naming the four kinds. Only the
 * rewarded provider reports back to the game, through OnRewardObtain.
 */
using System;

namespace WelbeVo
{
    public interface IAdsAdapter
    {
    }

    public interface IAdsSequencer
    {
    }

    public interface IBannerProvider
    {
        bool IsBannerReady { get; }

        void ShowBanner();

        void HideBanner();
    }

    public interface IInterstitialProvider
    {
        bool IsInterstitialReady { get; }

        void ShowInterstitial();
    }

    public interface IRewardedVideoProvider
    {
        bool IsRewardedVideoReady { get; }

        /// <summary>
        /// Raised with the reward identifier the video was shown for, once it was watched.
        /// </summary>
        event Action<string> OnRewardObtain;

        void ShowRewardedVideo(string rewardIdentifier);
    }

    public interface ISkippableVideoProvider
    {
        bool IsSkippableVideoReady { get; }

        void ShowSkippableVideo();
    }

    public enum AdsType
    {
        Banner,
        Interstitial,
        SkippableVideo,
        RewardedVideo
    }
}
