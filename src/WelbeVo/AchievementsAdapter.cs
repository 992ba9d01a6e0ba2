/*
 * Base component for an achievements backend. Subclasses supply initialization, unlocking,
 * progress queries and an optional built-in screen. They raise the two events through the
 * protected helpers, so listeners such as a manager hear about unlocks and progress updates.
 */
using System;

using UnityEngine;

namespace WelbeVo
{
    public abstract class AchievementsAdapter : MonoBehaviour, IAchievementsAdapter
    {
        public abstract bool HasOwnGUI { get; }

        public abstract bool IsInitialized { get; }

        public event Action<string> OnAchievementUnlock;

        public event Action OnUpdate;

        public abstract void Initialize();

        public abstract float GetAchievementProgress(string identifier);

        public abstract bool IsAchievementUnlocked(string identifier);

        public abstract void ShowOwnGUI();

        public abstract void UnlockAchievement(string identifier);

        public abstract void UpdateAchievementProgress(string identifier, int currentSteps, int totalSteps);

        /// <summary>
        /// Subclasses call this after a confirmed unlock; with no subscribers it does nothing.
        /// </summary>
        protected void NotifyAchievementUnlock(string identifier)
        {
            if (OnAchievementUnlock != null)
                OnAchievementUnlock(identifier);
        }

        protected void NotifyUpdate()
        {
            if (OnUpdate != null)
                OnUpdate();
        }
    }
}
