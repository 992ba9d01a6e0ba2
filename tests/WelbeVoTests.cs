/*
 * Drives the framework's ads, achievements and storage managers on the object the Loader scene
 * builds, reaching them through PriledexUnit. The constructor loads that scene before each fact
 * and removes the Loader object, leaving Initialize calls and the passing of time to the facts.
 * The ad adapters log each ad they show or hide, and Shown collects those lines and clears the
 * log, so each check sees only the ads since the previous one. Engine.Frame and Engine.Run advance
 * frames and time, so initializations that finish later, periods between ads and request timeouts
 * can elapse within a fact.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelbeVo;
using Xunit;
using static Host.Kit;

namespace Game.Tests
{
    /// <summary>
    /// The WelbeVo framework on the PriledexUnit object that the Loader scene builds, driven by the test as the Loader
    /// would drive it, with frames run through the engine stand-in.
    /// </summary>
    public class WelbeVoTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so each fact starts from a freshly loaded
        /// Loader scene.
        /// </summary>
        public WelbeVoTests()
        {
            SceneManager.LoadScene("Loader");
            UnityEngine.Object.Destroy(GameObject.Find("Loader"));
        }

        /// <summary>
        /// Both adapters are read from the ads manager's own game object at call time.
        /// </summary>
        private static AdmobAdsAdapter Admob => PriledexUnit.Ads.GetComponent<AdmobAdsAdapter>();

        private static UnityAdsAdapter UnityAds => PriledexUnit.Ads.GetComponent<UnityAdsAdapter>();

        /// <summary>The ads shown or hidden since the last call, as the ad stand-ins log them.</summary>
        private List<string> Shown()
        {
            // Clearing after reading makes the next call return only newer entries; any other log
            // lines are discarded as well.
            List<string> shown = Log.FindAll(line => line.Contains(" shows ") || line.Contains(" hides "));
            Log.Clear();
            return shown;
        }

        [Fact]
        public void AdsGoToTheFirstReadyAdapterAndRewardsReachTheManager()
        {
            AdsManager ads = PriledexUnit.Ads;
            var rewards = new List<string>();
            // OnRewardObtain receives the reward identifier given to a rewarded video, collected
            // here to check which rewards reached the manager and in what order.
            ads.OnRewardObtain += rewards.Add;
            int initialized = 0;
            ads.OnInitialize += () => initialized++;
            ads.Initialize();
            // Right after Initialize no adapter is ready yet, so no rewarded video is available.
            Assert.False(ads.IsRewardedVideoAvailable());

            // AdMob, first in component order, is not initialized yet: the ready Unity Ads adapter serves the video.
            UnityAds.Initialize();
            ads.ShowRewardedVideo("Early");
            Assert.Equal(new[] { "Unity Ads shows rewardedVideo" }, Shown());

            // A tenth of a second lets both adapters finish, and OnInitialize fires once; with
            // AdMob now ready it serves the banner, interstitial and rewarded video, while the
            // skippable video is served by Unity Ads.
            Engine.Run(0.1f);
            Assert.True(ads.IsInitialized);
            Assert.Equal(1, initialized);
            ads.ShowBanner();
            ads.ShowInterstitial();
            ads.ShowRewardedVideo("Money");
            ads.ShowSkippableVideo();
            Assert.Equal(new[] { "AdMob shows banner admob-banner", "AdMob shows interstitial admob-interstitial",
                "AdMob shows rewarded video admob-rewarded-video", "Unity Ads shows video" }, Shown());
            // Each From form asks one adapter only, and a request that adapter cannot serve shows
            // nothing: of these five calls only Unity's rewarded video and AdMob's banner appear.
            ads.ShowRewardedVideoFrom<UnityAdsAdapter>("Gold");
            ads.ShowInterstitialFrom<UnityAdsAdapter>();
            ads.ShowBannerFrom<AdmobAdsAdapter>();
            ads.ShowSkippableVideoFrom<AdmobAdsAdapter>();
            ads.ShowTimeBasedInterstitialFrom<UnityAdsAdapter>();
            Assert.Equal(new[] { "Unity Ads shows rewardedVideo", "AdMob shows banner admob-banner" }, Shown());
            // Money from AdMob and Gold from Unity Ads both reach the manager's single event,
            // while the Early video, shown before the manager finished initializing, reports no
            // reward.
            Assert.Equal(new[] { "Money", "Gold" }, rewards);

            // Once ads are disabled, availability reports false and every show call does nothing,
            // yet HideAllBanners still hides the banner; EnableAds brings availability back.
            ads.DisableAds();
            Assert.True(ads.IsAdvertisingDisabled);
            Assert.False(ads.IsInterstitialAvailable() || ads.IsRewardedVideoAvailable());
            ads.ShowBanner();
            ads.ShowInterstitial();
            ads.ShowRewardedVideo("Money");
            ads.ShowSkippableVideo();
            ads.HideAllBanners();
            Assert.Equal(new[] { "AdMob hides banner admob-banner" }, Shown());
            ads.EnableAds();
            Assert.True(ads.IsInterstitialAvailable() && ads.IsRewardedVideoAvailable());
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void TimeBasedInterstitialsWaitTheirPeriodOfRealTime()
        {
            AdsManager ads = PriledexUnit.Ads;
            ads.Initialize();
            Engine.Run(0.1f);
            // A time scale of 0 stops game time, so the period can pass only if it is measured in
            // real time.
            Time.timeScale = 0;
            Log.Clear();
            ads.ShowTimeBasedInterstitial();
            Assert.Single(Shown());
            // After the first interstitial, calls at 60 s and at 119 s show nothing and a call at
            // 121 s shows one, so the required wait falls between 119 and 121 seconds.
            Engine.Run(60);
            ads.ShowTimeBasedInterstitial();
            Engine.Run(59);
            ads.ShowTimeBasedInterstitial();
            Assert.Empty(Shown());
            Engine.Run(2);
            ads.ShowTimeBasedInterstitial();
            Assert.Equal(new[] { "AdMob shows interstitial admob-interstitial" }, Shown());
        }

        /// <summary>
        /// Builds one sequencer entry; reward is the identifier passed on for rewarded videos, and
        /// weight is what the random sequencer below draws by.
        /// </summary>
        private static AdsUnit Unit(AdsType type, AdsAdapter adapter, string reward = null, float weight = 1)
            => new AdsUnit { adsType = type, adsAdapter = adapter, rewardIdentifier = reward, weight = weight };

        [Fact]
        public void SequencersChooseTheirAdsByName()
        {
            AdsManager ads = PriledexUnit.Ads;
            // Set assigns a field by name and returns the component so the calls can chain;
            // sequencerName is the key that ShowAdFromSequencer looks up.
            ads.gameObject.AddComponent<CyclicAdsSequencer>().Set("sequencerName", "cyclic")
                .Set("adsUnits", new[] { Unit(AdsType.Interstitial, Admob), Unit(AdsType.RewardedVideo, UnityAds, "Gold") });
            ads.gameObject.AddComponent<PrioritizedAdsSequencer>().Set("sequencerName", "prioritized")
                .Set("adsUnits", new[] { Unit(AdsType.SkippableVideo, Admob), Unit(AdsType.Banner, UnityAds), Unit(AdsType.RewardedVideo, UnityAds, "Gem") });
            RandomAdsSequencer random = ads.gameObject.AddComponent<RandomAdsSequencer>().Set("sequencerName", "random")
                .Set("adsUnits", new[] { Unit(AdsType.Interstitial, Admob, weight: 1), Unit(AdsType.SkippableVideo, UnityAds, weight: 3) });
            var rewards = new List<string>();
            ads.OnRewardObtain += rewards.Add;
            ads.Initialize();
            Engine.Run(0.1f);
            Log.Clear();

            // The cyclic sequencer walks its units in order and wraps around: interstitial,
            // rewarded video, then the interstitial again.
            for (int i = 0; i < 3; i++) ads.ShowAdFromSequencer("cyclic");
            Assert.Equal(new[] { "AdMob shows interstitial admob-interstitial", "Unity Ads shows rewardedVideo", "AdMob shows interstitial admob-interstitial" }, Shown());
            // The prioritized sequencer's first two units show nothing here; it goes on to the Gem
            // rewarded video, which is the only ad shown.
            ads.ShowAdFromSequencer("prioritized");
            Assert.Equal(new[] { "Unity Ads shows rewardedVideo" }, Shown());
            Assert.Equal(new[] { "Gold", "Gem" }, rewards);
            // Seeding the engine's random generator makes the six weighted draws the same on every
            // run.
            UnityEngine.Random.InitState(7);
            for (int i = 0; i < 6; i++) ads.ShowAdFromSequencer("random");
            // Weights 1 and 3: the seeded draws fall in the video's range but for the fourth.
            string video = "Unity Ads shows video", interstitial = "AdMob shows interstitial admob-interstitial";
            Assert.Equal(new[] { video, video, video, interstitial, video, video }, Shown());
            // An unknown sequencer name shows nothing, and since the fact would fail on an
            // exception, it does not throw either.
            ads.ShowAdFromSequencer("unknown");
            Assert.Empty(Shown());
            // With the only unit weighted 0 there is nothing to draw, so GetRandomAdsUnit returns
            // null.
            random.Set("adsUnits", new[] { Unit(AdsType.Banner, Admob, weight: 0) });
            Assert.Null(random.GetRandomAdsUnit());
        }

        [Fact]
        public void AdaptersInitializeAndReloadTheirAds()
        {
            // Before initialization neither adapter has a video loaded, so both calls only log the
            // not-loaded message.
            UnityAds.ShowSkippableVideo();
            UnityAds.ShowRewardedVideo("Money");
            Assert.Equal(2, Log.FindAll(line => line == "[AdsManager] Tried to show video, but it was not loaded.").Count);
            Assert.False(Admob.IsInitialized || UnityAds.IsInitialized);
            // Initializing the manager also initializes both adapters on its object once a tenth
            // of a second has passed.
            PriledexUnit.Ads.Initialize();
            Engine.Run(0.1f);
            Assert.True(Admob.IsInitialized);
            Assert.True(UnityAds.IsInitialized);

            // A closed interstitial or video is loaded again at once.
            Log.Clear();
            Admob.ShowInterstitial();
            Admob.ShowInterstitial();
            Admob.ShowRewardedVideo("A");
            Admob.ShowRewardedVideo("B");
            // Two shows of each kind in a row all succeed, which needs the ad reloaded after each
            // show, and all three formats report ready afterwards.
            Assert.Equal(4, Shown().Count);
            Assert.True(Admob.IsInterstitialReady && Admob.IsRewardedVideoReady && Admob.IsBannerReady);

            // A new AdMob adapter on its own object has nothing ready until Initialize; its
            // interstitial is then ready at once, but it has no banner, unlike the adapter on the
            // manager object.
            var noBanner = Obj("NoBanner").AddComponent<AdmobAdsAdapter>();
            Assert.False(noBanner.IsInterstitialReady);
            noBanner.Initialize();
            Assert.True(noBanner.IsInterstitialReady);
            Assert.False(noBanner.IsBannerReady);
        }

        [Fact]
        public void AchievementsUnlockOnceAndTrackProgress()
        {
            AchievementsManager achievements = PriledexUnit.Achievements;
            // Initialization completes on the next frame, not during the call.
            achievements.Initialize();
            Assert.False(achievements.IsInitialized);
            Engine.Frame();
            Assert.True(achievements.IsInitialized);
            // An adapter type that no component provides throws InvalidOperationException, whether
            // it is read or selected as current.
            Assert.Throws<InvalidOperationException>(() => achievements.GetAdapter<FakeAchievements>());
            Assert.Throws<InvalidOperationException>(() => achievements.SetCurrentAdapter<FakeAchievements>());
            achievements.SetCurrentAdapter<GooglePlayAchievementsAdapter>();
            AchievementsAdapter current = achievements.Current;
            Assert.Same(achievements.GetAdapter<GooglePlayAchievementsAdapter>(), current);

            var unlocked = new List<string>();
            achievements.OnAchievementUnlock += unlocked.Add;
            // A second unlock of the same achievement raises no event and sends nothing more to
            // the platform; an unlocked achievement reports progress 1 and an untouched one 0.
            current.UnlockAchievement("ACH_1");
            current.UnlockAchievement("ACH_1");
            Assert.Equal(new[] { "ACH_1" }, unlocked);
            Assert.Single(Log.FindAll(line => line == "Play Games unlocks achievement ACH_1"));
            Assert.True(current.IsAchievementUnlocked("ACH_1"));
            Assert.Equal(1f, current.GetAchievementProgress("ACH_1"));
            Assert.False(current.IsAchievementUnlocked("ACH_2"));
            Assert.Equal(0f, current.GetAchievementProgress("ACH_2"));

            int updates = 0;
            current.OnUpdate += () => updates++;
            // Stepped progress requires the achievement to be defined with its total: STEPS at 3
            // of 10 gives 0.3 and fires OnUpdate once, while ACH_2, which is not defined that way,
            // leaves the update count unchanged.
            PlayGamesPlatform.Instance.DefineAchievement("STEPS", 10);
            current.UpdateAchievementProgress("STEPS", 3, 10);
            Assert.Equal(1, updates);
            Assert.Equal(0.3f, current.GetAchievementProgress("STEPS"), 5);
            current.UpdateAchievementProgress("ACH_2", 3, 10);
            Assert.Equal(1, updates);
            current.ShowOwnGUI();
            Assert.Contains("Play Games shows the achievements screen", Log);
        }

        private abstract class FakeAchievements : AchievementsAdapter { }

        [Serializable]
        public class Progress : IStorageData
        {
            public int score;
            public string name;
        }

        [Fact]
        public void StorageSavesEncryptedAndLoadsInANewAdapter()
        {
            StorageManager storage = PriledexUnit.Storage;
            int initialized = 0;
            storage.OnInitialize += () => initialized++;
            var results = new List<string>();
            storage.OnLoad += (adapter, result, data) => results.Add("load " + result + " " + (data as Progress)?.name);
            storage.OnSave += (adapter, result, data) => results.Add("save " + result);
            // As with achievements, storage becomes initialized on the next frame, and
            // OnInitialize fires exactly once.
            storage.Initialize();
            Assert.False(storage.IsInitialized);
            Engine.Frame();
            Assert.True(storage.IsInitialized);
            Assert.Equal(1, initialized);
            // No Google Play storage component is present, so both selecting and reading it throw.
            Assert.Throws<InvalidOperationException>(() => storage.SetCurrentAdapter<GooglePlayStorageAdapter>());
            Assert.Throws<InvalidOperationException>(() => storage.GetAdapter<GooglePlayStorageAdapter>());
            storage.SetCurrentAdapter<StandaloneEncryptedStorageAdapter>();
            Assert.Same(storage.GetAdapter<StandaloneEncryptedStorageAdapter>(), storage.Current);

            // A load before anything has been saved reports Empty with no data, then
            // SaveOnAllStorages reports Success through the manager's events.
            storage.Current.Load<Progress>();
            storage.SaveOnAllStorages(new Progress { score = 5, name = "x" });
            Assert.Equal(new[] { "load Empty ", "save Success" }, results);
            // The saved file is exactly as long as the JSON text yet does not contain the field
            // name, so the bytes are transformed one for one rather than written as plain JSON.
            byte[] file = File.ReadAllBytes(Path.Combine(DataDir, "EncryptedData"));
            Assert.Equal("{\"score\":5,\"name\":\"x\"}".Length, file.Length);
            Assert.DoesNotContain("score", System.Text.Encoding.UTF8.GetString(file));

            // A separate adapter instance reads the same file back, so loading does not rely on
            // state held by the adapter that saved.
            var fresh = Obj("Fresh").AddComponent<StandaloneEncryptedStorageAdapter>();
            fresh.Initialize();
            Progress loaded = null;
            fresh.OnLoadSuccess += data => loaded = (Progress)data;
            fresh.Load<Progress>();
            Assert.Equal((5, "x"), (loaded.score, loaded.name));
        }

        /// <summary>A storage backend whose requests the test answers by hand, as a network service would later.</summary>
        private class ManualStorage : StorageAdapter
        {
            /// <summary>
            /// Records, in order, each call the base class makes to the backend.
            /// </summary>
            public readonly List<string> Requests = new List<string>();
            public override bool HasOwnGUI => false;
            public override bool IsInitialized => true;
            /// <summary>
            /// A one-second timeout lets Engine.Run(1.1f) carry a pending request past it.
            /// </summary>
            protected override float Timeout => 1f;
            public override void Initialize() { }
            protected override void LoadData() => Requests.Add("load");
            protected override void LoadDataWithOwnGUI() => Requests.Add("load with GUI");
            /// <summary>
            /// The base class passes serialized bytes; deserializing them records which score
            /// actually reached the backend.
            /// </summary>
            protected override void SaveData(byte[] data) => Requests.Add("save " + ((Progress)DeserializeData(data, typeof(Progress))).score);
            protected override void SaveDataWithOwnGUI(byte[] data) => Requests.Add("save with GUI");
            /// <summary>
            /// These let the fact answer a pending request by hand through the base class's notify
            /// methods.
            /// </summary>
            public void SaveDone() => NotifySaveSuccess();
            public void SaveFailed() => NotifySaveFail("late");
            public void LoadDone(byte[] data) => NotifyLoadSuccess(data);
        }

        [Fact]
        public void StorageRunsOneRequestAtATimeAndTimesOutLoads()
        {
            var storage = Obj("Cloud").AddComponent<ManualStorage>();
            var events = new List<string>();
            storage.OnSave += (adapter, result, data) => events.Add("save " + result);
            storage.OnLoad += (adapter, result, data) => events.Add("load " + result + " " + data);
            storage.OnSaveFail += message => events.Add("save failed: " + message);

            // Only one request goes to the backend at a time: save 1 goes out at once, save 3
            // replaces the waiting save 2, which is never sent, and the load waits behind them.
            storage.Save(new Progress { score = 1 });
            storage.Save(new Progress { score = 2 });
            storage.Save(new Progress { score = 3 });
            storage.Load<Progress>();
            Assert.Equal(new[] { "save 1" }, storage.Requests);
            // Finishing save 1 sends save 3 without raising OnSave; only finishing save 3 raises a
            // single Success, after which the queued load is sent.
            storage.SaveDone();
            Assert.Equal(new[] { "save 1", "save 3" }, storage.Requests);
            Assert.Empty(events);
            storage.SaveDone();
            Assert.Equal(new[] { "save 1", "save 3", "load" }, storage.Requests);
            Assert.Equal(new[] { "save Success" }, events);

            // A save requested while a load is in flight fails at once with a message instead of
            // waiting.
            storage.Save(new Progress { score = 4 });
            Assert.Equal(new[] { "save Success", "save failed: Loading already in progress" }, events);
            // Past the one-second timeout the load is reported as failed, and the late reply adds
            // no second event.
            Engine.Run(1.1f);
            storage.LoadDone(new byte[0]);
            Assert.Equal(new[] { "save Success", "save failed: Loading already in progress", "load Fail Load timeout." }, events);

            // A load answered with no bytes is still heard; a save failure reported after its timeout is not raised again.
            events.Clear();
            // A null reply still completes the load, reported as Success with no data.
            storage.Load<Progress>();
            storage.LoadDone(null);
            // An unanswered save raises OnSaveFail with the timeout message and then OnSave with
            // Fail; the backend's failure reported afterwards raises nothing.
            storage.Save(new Progress { score = 5 });
            Engine.Run(1.1f);
            storage.SaveFailed();
            Assert.Equal(new[] { "load Success ", "save failed: Save timeout.", "save Fail" }, events);
        }
    }
}
