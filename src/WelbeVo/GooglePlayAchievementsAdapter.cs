/*
 * Implements the achievements adapter on the Google Play Games platform. Each query and action
 * first goes through TryAuthenticate, which signs the local user in when needed and then runs the
 * given callback with the outcome. The actual work happens inside that callback. Successful
 * unlocks and step updates raise the base class's unlock and update events.
 */
using System;

using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace WelbeVo
{
    public class GooglePlayAchievementsAdapter : AchievementsAdapter
    {
        private bool isLoggedIn;
        private bool isInitialized;

        /// <summary>
        /// Google Play supplies its own achievements screen, which ShowOwnGUI opens.
        /// </summary>
        public override bool HasOwnGUI
        {
            get { return true; }
        }

        public override bool IsInitialized
        {
            get { return isInitialized; }
        }

        public override void Initialize()
        {
            if (PlayGamesPlatform.Instance != null)
                PlayGamesPlatform.InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);

            // Set regardless of which branch ran above.
            isInitialized = true;
        }

        public override float GetAchievementProgress(string identifier)
        {
            float result = 0;

            // When the user is already authenticated the callback runs at once, so result holds
            // the computed value by the time of the return below.
            TryAuthenticate((isSuccess) =>
            {
                if (isSuccess)
                {
                    Achievement achievement = PlayGamesPlatform.Instance.GetAchievement(identifier);
                    // Incremental achievements give the step fraction, so 3 of 10 steps gives 0.3;
                    // others give 1 if unlocked and 0 otherwise.
                    if (achievement != null)
                        result = achievement.IsIncremental ? (float)achievement.CurrentSteps / achievement.TotalSteps : achievement.IsUnlocked ? 1f : 0f;
                    else
                        result = 0;
                }
                else
                    result = 0;
            });

            return result;
        }

        public override bool IsAchievementUnlocked(string identifier)
        {
            bool result = false;

            TryAuthenticate((isSuccess) =>
            {
                if (isSuccess)
                {
                    Achievement achievement = PlayGamesPlatform.Instance.GetAchievement(identifier);
                    if (achievement != null)
                        result = achievement.IsUnlocked;
                }
                else
                    result = false;
            });

            return result;
        }

        public override void ShowOwnGUI()
        {
            TryAuthenticate((isSuccess) =>
            {
                if (isSuccess)
                    PlayGamesPlatform.Instance.ShowAchievementsUI();
            });
        }

        public override void UnlockAchievement(string identifier)
        {
            TryAuthenticate((isSuccess) =>
            {
                // The unlocked check skips the platform call for an achievement that
                // IsAchievementUnlocked reports as already unlocked, so no unlock event fires for
                // it.
                if (isSuccess && !IsAchievementUnlocked(identifier))
                {
                    PlayGamesPlatform.Instance.UnlockAchievement(identifier, (success) => AchievementUnlockCallback(success, identifier));
                }
            });
        }

        public override void UpdateAchievementProgress(string identifier, int currentSteps, int totalSteps)
        {
            TryAuthenticate((isSuccess) =>
            {
                if (isSuccess)
                {
                    // SetStepsAtLeast raises progress to currentSteps without lowering it;
                    // totalSteps is not passed on.
                    PlayGamesPlatform.Instance.SetStepsAtLeast(identifier, currentSteps, AchievementUpdateCallback);
                }
            });
        }

        private void AchievementUnlockCallback(bool success, string identifier)
        {
            if(success)
            {
                NotifyAchievementUnlock(identifier);
            }
        }

        private void AchievementUpdateCallback(bool success)
        {
            if (success)
            {
                NotifyUpdate();
            }
        }

        /// <summary>
        /// If the user is already authenticated, the callback receives true immediately; otherwise
        /// the platform's Authenticate reports success or failure to it.
        /// </summary>
        private void TryAuthenticate(Action<bool> callback)
        {
            if (!PlayGamesPlatform.Instance.IsAuthenticated())
                PlayGamesPlatform.Instance.localUser.Authenticate(callback);
            else
            {
                if (callback != null)
                    callback(true);
            }
        }
    }
}
