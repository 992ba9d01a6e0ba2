/*
 * Runs the startup scene as a chain of coroutines. It first waits until a network is reachable. It
 * then starts the achievements, ads and leaderboards plugins one at a time, and after that picks
 * the Google Play adapters. Last, it starts loading the next scene. State and the label follow
 * each step, so other code can poll State.
 */
using System.Collections;
using WelbeVo;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loader : MonoBehaviour
{
    public enum LoaderState
    {
        Starting,
        CheckingConnection,
        Initializing,
        Finished
    }

    public LoaderState State
    {
        get { return state; }
    }

    [SerializeField] private string nextSceneName;
    [SerializeField] private Text stateText;

    /// <summary>
    /// Holds Starting, the enum's first value, until CheckConnection sets it.
    /// </summary>
    private LoaderState state;

    private void Start()
    {
        GameManager gm = GameManager.Instance;

        StartCoroutine(CheckConnection());
    }

    private IEnumerator CheckConnection()
    {
        state = LoaderState.CheckingConnection;
        stateText.text = "Checking internet connection...";
        // Real-time waits still pass when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.5f);

        // Polls every half second with no limit, so with no network the loader stays on this step.
        while (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return new WaitForSecondsRealtime(0.5f);
        }

        StartCoroutine(Initialize());
    }


    private IEnumerator Initialize()
    {
        state = LoaderState.Initializing;
        stateText.text = "Initializing plugins...";
        yield return new WaitForSecondsRealtime(0.5f);

        PriledexUnit.Achievements.Initialize();
        // Each plugin must report IsInitialized before the next one starts; one that never does
        // halts the chain here.
        yield return new WaitUntil(() => PriledexUnit.Achievements.IsInitialized);

        PriledexUnit.Ads.Initialize();
        yield return new WaitUntil(() => PriledexUnit.Ads.IsInitialized);

        PriledexUnit.Leaderboards.Initialize();
        yield return new WaitUntil(() => PriledexUnit.Leaderboards.IsInitialized);

        // Adapters are chosen only after all three plugins are initialized.
        PriledexUnit.Achievements.SetCurrentAdapter<GooglePlayAchievementsAdapter>();
        PriledexUnit.Leaderboards.SetCurrentAdapter<GooglePlayLeaderboardsAdapter>();

        StartCoroutine(StartLoadingScene());
    }

    private IEnumerator StartLoadingScene()
    {
        yield return null;

        stateText.text = "Starting game...";
        // The load is not awaited, so Finished is set as soon as loading begins, not when the
        // scene is ready.
        SceneManager.LoadSceneAsync(nextSceneName);
        state = LoaderState.Finished;
    }
}
