/*
 * Collects every achievements adapter component on the same GameObject, initializes them one per
 * frame in a coroutine, and forwards each adapter's unlock event through its own
 * OnAchievementUnlock. Initialize must run first, because it fills the adapter list that
 * GetAdapter and SetCurrentAdapter search. IsInitialized and OnInitialize signal when the
 * coroutine has finished. Current stays null until SetCurrentAdapter picks an adapter.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace WelbeVo
{
    public class AchievementsManager : MonoBehaviour
    {
        private readonly List<AchievementsAdapter> achievementAdapters = new List<AchievementsAdapter>();

        private AchievementsAdapter currentAdapter;
        private bool isInitialized;

        public AchievementsAdapter Current
        {
            get { return currentAdapter; }
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
        }

        public event Action<string> OnAchievementUnlock;

        public event Action OnInitialize;

        public void Initialize()
        {
            FindAllAdapters();

            StartCoroutine(StartInitialization());
        }

        /// <summary>
        /// Returns the first listed adapter that is a T, subclasses included, and throws if none
        /// matches, for example when called before Initialize has filled the list.
        /// </summary>
        public T GetAdapter<T>() where T : AchievementsAdapter
        {
            T adapter = FindAdapterOfType<T>();
            if (adapter != null)
                return adapter;
            else
                throw new InvalidOperationException();
        }

        public void SetCurrentAdapter<T>() where T : AchievementsAdapter
        {
            T adapter = FindAdapterOfType<T>();
            if (adapter != null)
                currentAdapter = adapter;
            else
                throw new InvalidOperationException(string.Format("Adapter of type {0} was not found.", typeof(T)));
        }

        private void FindAllAdapters()
        {
            GetComponents(achievementAdapters);
        }

        private T FindAdapterOfType<T>() where T : AchievementsAdapter
        {
            for (int i = 0; i < achievementAdapters.Count; i++)
            {
                if (achievementAdapters[i] is T)
                    return (T)achievementAdapters[i];
            }
            return null;
        }

        private IEnumerator StartInitialization()
        {
            for (int i = 0; i < achievementAdapters.Count; i++)
            {
                // Waits a frame before each adapter, so three adapters are done after three
                // frames. With none, the coroutine runs straight through inside Initialize, and
                // OnInitialize fires before Initialize returns.
                yield return null;

                achievementAdapters[i].Initialize();
                achievementAdapters[i].OnAchievementUnlock += OnAchievementUnlocked;
            }

            isInitialized = true;

            if (OnInitialize != null)
                OnInitialize();
        }

        private void OnAchievementUnlocked(string identifier)
        {
            if (OnAchievementUnlock != null)
                OnAchievementUnlock(identifier);
        }
    }
}
