/*
 * Front end for showing ads. It gathers the ad adapters and sequencers attached to the same
 * GameObject and initializes the adapters one per frame. Each show request is routed by format to
 * the first adapter, in component order, that reports that format ready. A single enabled flag
 * gates the show and availability methods, and a shared timestamp throttles the time-based
 * interstitials. Rewards from rewarded-video adapters are re-raised through OnRewardObtain.
 * Initialize must be called before any request, since the adapter and sequencer lists are empty
 * until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace WelbeVo
{
    public class AdsManager : MonoBehaviour
    {
        #region EDITOR FIELDS

        /// <summary>
        /// Minimum seconds of real time between time-based interstitials.
        /// </summary>
        [SerializeField] private float timeBasedAdPeriod = 120;

        /// <summary>
        /// When true, Initialize backdates the timestamp so the first time-based interstitial is
        /// allowed at once.
        /// </summary>
        [SerializeField] private bool enableTimeBasedAdOnStart = true;

        #endregion

        private readonly List<AdsAdapter> adsAdapters = new List<AdsAdapter>();

        private readonly List<AdsSequencer> adsSequencers = new List<AdsSequencer>();

        private bool isInitialized;
        private bool isAdvertisementEnabled = true;

        /// <summary>
        /// Shared by ShowTimeBasedInterstitial and ShowTimeBasedInterstitialFrom, so a show through
        /// either one delays both.
        /// </summary>
        private float lastMainMenuAdTimestamp;

        public bool IsAdvertisingDisabled
        {
            get { return !isAdvertisementEnabled; }
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
        }

        public event Action OnInitialize;

        public event Action<string> OnRewardObtain;

        /// <summary>
        /// Only gates the show and availability methods; a banner already on screen stays until
        /// HideAllBanners is called.
        /// </summary>
        public void DisableAds()
        {
            isAdvertisementEnabled = false;
        }

        public void EnableAds()
        {
            isAdvertisementEnabled = true;
        }

        public void Initialize()
        {
            // With the default 120 s period the timestamp becomes 0 - 121 = -121, so the first
            // check compares realtimeSinceStartup against -1 and passes.
            if (enableTimeBasedAdOnStart) lastMainMenuAdTimestamp -= timeBasedAdPeriod + 1f;

            FindAllAdsAdapters();
            FindAllAdsSequencers();

            StartCoroutine(StartInitialization());
        }

        public void ShowBanner()
        {
            if (!isAdvertisementEnabled) return;

            // Adapters are tried in the order GetComponents returned them. The first one with a
            // ready banner shows it and the loop stops, so at most one banner is shown per call.
            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IBannerProvider)
                {
                    IBannerProvider adapter = (IBannerProvider) adsAdapters[i];
                    if (adapter.IsBannerReady)
                    {
                        adapter.ShowBanner();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the first adapter that is a T. If it is missing, not a banner provider or not
        /// ready, nothing happens and no other adapter is tried.
        /// </summary>
        public void ShowBannerFrom<T>() where T : AdsAdapter
        {
            if (!isAdvertisementEnabled) return;

            var foundAdapter = adsAdapters.Find((adapter) => adapter is T);
            if (foundAdapter is IBannerProvider)
            {
                IBannerProvider provider = (IBannerProvider) foundAdapter;
                if (provider.IsBannerReady)
                {
                    provider.ShowBanner();
                }
            }
        }

        /// <summary>
        /// Runs even when ads are disabled, and calls HideBanner on every banner provider, not only
        /// on the one that showed.
        /// </summary>
        public void HideAllBanners()
        {
            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IBannerProvider)
                {
                    IBannerProvider adapter = (IBannerProvider)adsAdapters[i];
                    
                    adapter.HideBanner();
                }
            }
        }

        /// <summary>
        /// Reports whether ShowInterstitial would find a ready adapter right now; returns false
        /// whenever ads are disabled.
        /// </summary>
        public bool IsInterstitialAvailable()
        {
            if (!isAdvertisementEnabled)
                return false;

            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IInterstitialProvider)
                {
                    IInterstitialProvider adapter = (IInterstitialProvider) adsAdapters[i];
                    if (adapter.IsInterstitialReady)
                    {
                        return true;
                    }
                }   
            }

            return false;
        }

        public void ShowInterstitial()
        {
            if (!isAdvertisementEnabled) return;

            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IInterstitialProvider)
                {
                    IInterstitialProvider adapter = (IInterstitialProvider) adsAdapters[i];
                    if (adapter.IsInterstitialReady)
                    {
                        adapter.ShowInterstitial();
                        break;
                    }
                }
            }
        }

        public void ShowInterstitialFrom<T>() where T : AdsAdapter
        {
            if (!isAdvertisementEnabled) return;

            var foundAdapter = adsAdapters.Find((adapter) => adapter is T);
            if (foundAdapter is IInterstitialProvider)
            {
                IInterstitialProvider provider = (IInterstitialProvider) foundAdapter;
                if (provider.IsInterstitialReady)
                {
                    provider.ShowInterstitial();
                }
            }
        }

        public void ShowTimeBasedInterstitial()
        {
            if (!isAdvertisementEnabled) return;

            // The timestamp moves forward even if no interstitial turns out to be ready, so a
            // failed attempt still starts a new period. With a 120 s period, a call at 300 s
            // blocks further calls until after 420 s.
            if (Time.realtimeSinceStartup > lastMainMenuAdTimestamp + timeBasedAdPeriod)
            {
                lastMainMenuAdTimestamp = Time.realtimeSinceStartup;

                ShowInterstitial();
            }
        }

        /// <summary>
        /// Shares the throttle with ShowTimeBasedInterstitial. A missing or unready T adapter still
        /// uses up the period, and no other adapter is tried instead.
        /// </summary>
        public void ShowTimeBasedInterstitialFrom<T>() where T : AdsAdapter
        {
            if (!isAdvertisementEnabled) return;

            if (Time.realtimeSinceStartup > lastMainMenuAdTimestamp + timeBasedAdPeriod)
            {
                lastMainMenuAdTimestamp = Time.realtimeSinceStartup;

                ShowInterstitialFrom<T>();
            }
        }

        public bool IsRewardedVideoAvailable()
        {
            if (!isAdvertisementEnabled)
                return false;

            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IRewardedVideoProvider)
                {
                    IRewardedVideoProvider adapter = (IRewardedVideoProvider) adsAdapters[i];
                    if (adapter.IsRewardedVideoReady)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The reward identifier goes to the chosen adapter and comes back through OnRewardObtain
        /// once that adapter reports a reward.
        /// </summary>
        public void ShowRewardedVideo(string rewardIdentifier)
        {
            if (!isAdvertisementEnabled) return;

            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IRewardedVideoProvider)
                {
                    IRewardedVideoProvider adapter = (IRewardedVideoProvider) adsAdapters[i];
                    if (adapter.IsRewardedVideoReady)
                    {
                        adapter.ShowRewardedVideo(rewardIdentifier);
                        break;
                    }
                }
            }
        }

        public void ShowRewardedVideoFrom<T>(string rewardIdentifier) where T : AdsAdapter
        {
            if (!isAdvertisementEnabled) return;

            var foundAdapter = adsAdapters.Find((adapter) => adapter is T);
            if (foundAdapter is IRewardedVideoProvider)
            {
                IRewardedVideoProvider provider = (IRewardedVideoProvider) foundAdapter;
                if (provider.IsRewardedVideoReady)
                {
                    provider.ShowRewardedVideo(rewardIdentifier);
                }
            }
        }

        /// <summary>
        /// Same first-ready routing as ShowBanner, for adapters implementing
        /// ISkippableVideoProvider.
        /// </summary>
        public void ShowSkippableVideo()
        {
            if (!isAdvertisementEnabled) return;

            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is ISkippableVideoProvider)
                {
                    ISkippableVideoProvider adapter = (ISkippableVideoProvider) adsAdapters[i];
                    if (adapter.IsSkippableVideoReady)
                    {
                        adapter.ShowSkippableVideo();
                        break;
                    }
                }
            }
        }

        public void ShowSkippableVideoFrom<T>() where T : AdsAdapter
        {
            if (!isAdvertisementEnabled) return;

            var foundAdapter = adsAdapters.Find((adapter) => adapter is T);
            if (foundAdapter is ISkippableVideoProvider)
            {
                ISkippableVideoProvider provider = (ISkippableVideoProvider) foundAdapter;
                if (provider.IsSkippableVideoReady)
                {
                    provider.ShowSkippableVideo();
                }
            }
        }

        /// <summary>
        /// Matches the name exactly and uses the first sequencer that has it; an unknown name does
        /// nothing.
        /// </summary>
        public void ShowAdFromSequencer(string sequencerName)
        {
            for (int i = 0; i < adsSequencers.Count; i++)
            {
                if (adsSequencers[i].SequencerName == sequencerName)
                {
                    adsSequencers[i].ShowNext();
                    break;
                }
            }
        }

        private void FindAllAdsAdapters()
        {
            // Fills the list with the AdsAdapter components on this GameObject, replacing anything
            // it held.
            GetComponents(adsAdapters);
        }

        private void FindAllAdsSequencers()
        {
            GetComponents(adsSequencers);
        }

        /// <summary>
        /// Attached to each rewarded-video adapter during initialization; with no subscribers the
        /// reward is dropped.
        /// </summary>
        private void OnRewardObtained(string rewardIdentifier)
        {
            if (OnRewardObtain != null)
                OnRewardObtain(rewardIdentifier);
        }

        /// <summary>
        /// Yielding before each adapter spreads initialization over one frame per adapter. With no
        /// adapters, the coroutine finishes inside Initialize and OnInitialize fires before
        /// Initialize returns.
        /// </summary>
        private IEnumerator StartInitialization()
        {
            for (int i = 0; i < adsAdapters.Count; i++)
            {
                yield return null;

                adsAdapters[i].Initialize();

                // Only rewarded-video providers are subscribed, since they carry the reward event
                // that OnRewardObtained forwards.
                if (adsAdapters[i] is IRewardedVideoProvider)
                {
                    IRewardedVideoProvider provider = (IRewardedVideoProvider) adsAdapters[i];
                    provider.OnRewardObtain += OnRewardObtained;
                }
            }

            isInitialized = true;

            if (OnInitialize != null)
                OnInitialize();
        }
    }
}
