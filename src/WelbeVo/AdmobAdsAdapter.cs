/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded-video formats behind the provider
 * interfaces that the ads manager queries. Initialize starts the SDK and requests the first ads.
 * After that, each close or load failure triggers a handler that rebuilds the ad and requests it
 * again, with no action needed from the caller. The reward identifier passed to ShowRewardedVideo
 * waits in a field until the SDK's reward event hands it to OnRewardObtain.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace WelbeVo
{
    public class AdmobAdsAdapter : AdsAdapter, IBannerProvider, IInterstitialProvider, IRewardedVideoProvider
    {
        #region EDITOR FIELDS

        [SerializeField] private string appIdentifier = "YOUR_ADMOB_APP_ID";
        [SerializeField] private string bannerIdentifier;
        [SerializeField] private bool useSmartBanner = true;
        [SerializeField] private string interstitialIdentifier;
        [SerializeField] private string rewardedVideoIdentifier;
        [SerializeField] private AdPosition bannerPosition;

        #endregion

        private bool isInitialized;

        private string rewardIdentifier;

        private BannerView bannerView;
        private InterstitialAd interstitialAd;
        private RewardBasedVideoAd rewardBasedVideoAd;

        public override bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// A banner counts as ready once it has been created, whether or not its load has finished.
        /// </summary>
        public bool IsBannerReady
        {
            get { return isInitialized && bannerView != null; }
        }

        /// <summary>
        /// The isInitialized check short-circuits before IsLoaded, so reading this before
        /// Initialize returns false instead of touching the still-null ad.
        /// </summary>
        public bool IsInterstitialReady
        {
            get { return isInitialized && interstitialAd.IsLoaded(); }
        }

        public bool IsRewardedVideoReady
        {
            get { return isInitialized && rewardBasedVideoAd.IsLoaded(); }
        }

        public event Action<string> OnRewardObtain;

        public override void Initialize()
        {
            MobileAds.Initialize(appIdentifier);

            // An empty banner id skips banners entirely, which leaves IsBannerReady false and
            // ShowBanner a no-op.
            if (!string.IsNullOrEmpty(bannerIdentifier))
                CreateBanner();
            
            CreateInterstitial();
            CreateRewardedVideo();

            isInitialized = true;
        }

        public void ShowBanner()
        {
            if (bannerView != null)
                bannerView.Show();
        }

        public void HideBanner()
        {
            if (bannerView != null)
                bannerView.Hide();
        }

        public void ShowInterstitial()
        {
            if (interstitialAd.IsLoaded())
                interstitialAd.Show();
        }

        public void ShowRewardedVideo(string rewardIdentifier)
        {
            // Stored before the ready check, so it is overwritten even when nothing is shown; the
            // reward handler reads whichever value was set last.
            this.rewardIdentifier = rewardIdentifier;

            if (rewardBasedVideoAd.IsLoaded())
                rewardBasedVideoAd.Show();
        }

        private void CreateBanner()
        {
            // Detaching the handlers before Destroy stops the old instance's events from calling
            // back into CreateBanner after it has been replaced.
            if (bannerView != null)
            {
                bannerView.OnAdClosed -= OnBannerAdClosed;
                bannerView.OnAdFailedToLoad -= OnBannerAdFailedToLoad;
                bannerView.Destroy();
            }

            bannerView = new BannerView(bannerIdentifier, useSmartBanner ? AdSize.SmartBanner : AdSize.Banner, bannerPosition);

            bannerView.OnAdClosed += OnBannerAdClosed;
            bannerView.OnAdFailedToLoad += OnBannerAdFailedToLoad;

            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }

        private void CreateInterstitial()
        {
            if (interstitialAd != null)
            {
                interstitialAd.OnAdClosed -= OnInterstitialAdClosed;
                interstitialAd.OnAdFailedToLoad -= OnInterstitialAdFailedToLoad;
                interstitialAd.Destroy();
            }

            interstitialAd = new InterstitialAd(interstitialIdentifier);

            interstitialAd.OnAdFailedToLoad += OnInterstitialAdFailedToLoad;
            interstitialAd.OnAdClosed += OnInterstitialAdClosed;

            AdRequest request = new AdRequest.Builder().Build();
            interstitialAd.LoadAd(request);
        }

        private void CreateRewardedVideo()
        {
            // The rewarded-video object is a shared SDK instance, so handlers are attached only on
            // the first call. Later calls just issue a new load request, which avoids stacking
            // duplicate subscriptions on every reload.
            if (rewardBasedVideoAd == null)
            {
                rewardBasedVideoAd = RewardBasedVideoAd.Instance;
                rewardBasedVideoAd.OnAdClosed += OnRewardBasedVideoAdClosed;
                rewardBasedVideoAd.OnAdFailedToLoad += OnRewardBasedVideoAdFailedToLoad;
                rewardBasedVideoAd.OnAdRewarded += OnRewardBasedVideoAdRewarded;
            }

            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideoAd.LoadAd(request, rewardedVideoIdentifier);
        }

        /// <summary>
        /// Rebuilding on close and on load failure keeps a banner request pending; the interstitial
        /// and rewarded handlers below follow the same pattern.
        /// </summary>
        private void OnBannerAdClosed(object sender, EventArgs e)
        {
            CreateBanner();
        }

        private void OnBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            CreateBanner();
        }

        private void OnInterstitialAdClosed(object sender, EventArgs e)
        {
            CreateInterstitial();
        }

        private void OnInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            CreateInterstitial();
        }

        private void OnRewardBasedVideoAdClosed(object sender, EventArgs e)
        {
            CreateRewardedVideo();
        }

        private void OnRewardBasedVideoAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            CreateRewardedVideo();
        }

        /// <summary>
        /// Reports the identifier saved by ShowRewardedVideo, not anything taken from the SDK's
        /// Reward argument.
        /// </summary>
        private void OnRewardBasedVideoAdRewarded(object sender, Reward e)
        {
            OnRewardObtain(rewardIdentifier);
        }
    }
}
