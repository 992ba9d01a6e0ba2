/*
 * Relays UI button presses to static events. Each event starts with an empty delegate, so raising
 * it needs no null check. The pause and resume buttons show or hide the pause panel and stop or
 * restart scaled game time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameplayCanvas : MonoBehaviour
{
    public static event Action OnNextRaceRequest = delegate() { };
    public static event Action OnRestartRaceRequest = delegate() { };
    public static event Action OnReturnToMainMenuRequest = delegate() { };
    public static event Action OnUnpauseRequest = delegate() { };
    [SerializeField] private GameObject pausePanel;

    public void OnNextRaceRequested()
    {
        OnNextRaceRequest();
    }

    public void OnRestartRaceRequested()
    {
        OnRestartRaceRequest();
    }

    public void OnReturnToMainMenuRequested()
    {
        OnReturnToMainMenuRequest();
    }

    public void OnUnpauseRequested()
    {
        OnUnpauseRequest();
    }

    public void OnPauseButtonPressed()
    {
        pausePanel.SetActive(true);
        // A time scale of 0 halts physics and any motion driven by scaled delta time; resuming
        // sets it back to 1.
        Time.timeScale = 0;
    }

    public void OnResumeButtonPressed()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }
}
