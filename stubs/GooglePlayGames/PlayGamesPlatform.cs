// Stand-in for the Google Play Games plug-in (a sign-in and achievements service, not rebuilt): sign-in always
// succeeds, achievements are kept in memory, scores are logged, saved games keep their bytes in
// memory, and the platform's own screens are logged instead of shown.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly LocalUser user = new LocalUser();
        private readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        private readonly SavedGameClient savedGames = new SavedGameClient();

        static PlayGamesPlatform()
        {
            Engine.Resetting += () => instance = null;
        }

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance.Configuration = configuration;
        }

        public PlayGamesClientConfiguration Configuration { get; private set; }

        public ILocalUser localUser => user;

        public ISavedGameClient SavedGame => Configuration.IsSavedGamesEnabled ? savedGames : null;

        public bool IsAuthenticated() => user.authenticated;

        /// <summary>Null for an achievement the platform does not know yet.</summary>
        public Achievement GetAchievement(string achId)
        {
            Achievement achievement;
            return achievements.TryGetValue(achId, out achievement) ? achievement : null;
        }

        /// <summary>An incremental achievement, as the game's console page would set it up.</summary>
        public void DefineAchievement(string achId, int totalSteps)
        {
            achievements[achId] = new Achievement { IsIncremental = true, TotalSteps = totalSteps };
        }

        /// <summary>
        /// This runs without sign-in, unlike the real platform, which passes false to the callback
        /// when no player is signed in. SetStepsAtLeast and ReportScore below behave the same way.
        /// </summary>
        public void UnlockAchievement(string achievementID, Action<bool> callback)
        {
            Achievement achievement = GetAchievement(achievementID);
            if (achievement == null) achievements[achievementID] = achievement = new Achievement();
            achievement.IsUnlocked = true;
            achievement.CurrentSteps = achievement.TotalSteps;
            Debug.Log("Play Games unlocks achievement " + achievementID);
            callback?.Invoke(true);
        }

        public void SetStepsAtLeast(string achId, int steps, Action<bool> callback)
        {
            Achievement achievement = GetAchievement(achId);
            if (achievement == null || !achievement.IsIncremental)
            {
                callback?.Invoke(false);
                return;
            }
            achievement.CurrentSteps = Math.Min(achievement.TotalSteps, Math.Max(achievement.CurrentSteps, steps));
            achievement.IsUnlocked = achievement.CurrentSteps >= achievement.TotalSteps;
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Play Games reports score " + score + " to " + board);
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI() => Debug.Log("Play Games shows the achievements screen");

        public void ShowLeaderboardUI() => Debug.Log("Play Games shows the leaderboards screen");

        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class Achievement
    {
        public bool IsIncremental { get; set; }
        public bool IsUnlocked { get; set; }
        public int CurrentSteps { get; set; }
        public int TotalSteps { get; set; }
    }

    public struct PlayGamesClientConfiguration
    {
        public static PlayGamesClientConfiguration DefaultConfiguration => new Builder().Build();

        public bool IsSavedGamesEnabled { get; private set; }

        public class Builder
        {
            private bool enableSavedGames;

            public Builder EnableSavedGames()
            {
                enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { IsSavedGamesEnabled = enableSavedGames };
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, InternalError = -2, BadInputError = -4 }

    public enum DataSource { ReadCacheOrNetwork = 1, ReadNetworkOnly = 2 }

    public enum ConflictResolutionStrategy { UseLongestPlaytime = 1 }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate();
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    /// <summary>Each saved game's bytes, kept in memory; a new one reads as empty.</summary>
    internal sealed class SavedGameClient : ISavedGameClient
    {
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        private sealed class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
        }

        /// <summary>
        /// Ignores source and resolutionStrategy, which the real client uses to choose between
        /// cached, network and conflicting copies.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            if (string.IsNullOrEmpty(filename)) completedCallback(SavedGameRequestStatus.BadInputError, null);
            else completedCallback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            byte[] data;
            completedCallback(SavedGameRequestStatus.Success, files.TryGetValue(metadata.Filename, out data) ? (byte[])data.Clone() : new byte[0]);
        }

        /// <summary>
        /// Ignores updateForMetadata, which the real client applies to the saved game's
        /// description, cover image and played time.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            files[metadata.Filename] = (byte[])updatedBinaryData.Clone();
            callback(SavedGameRequestStatus.Success, metadata);
        }
    }
}
