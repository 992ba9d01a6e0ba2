/*
 * Shows one finished player's result as a row of UI labels. Setting a property stores the value
 * and rewrites its label at once. Player name has no field of its own and is read from and written
 * to its label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FinishPopupEntry : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField] private Text acrobaticsCountText;
    [SerializeField] private Text playerNameText;
    [SerializeField] private Text pointsText;
    [SerializeField] private Text timeText;

    #endregion

    #region Fields

    private int acrobaticsCount;
    private int points;
    private float time;

    #endregion

    #region Properties

    public int AcrobaticsCount
    {
        get { return acrobaticsCount; }
        set { UpdateAcrobaticsCount(value); }
    }

    public string PlayerName
    {
        get { return playerNameText.text; }
        set { playerNameText.text = value; }
    }

    public int Points
    {
        get { return points; }
        set { UpdatePoints(value); }
    }

    public float Time
    {
        get { return time; }
        set { UpdateTime(value); }
    }

    #endregion

    #region Class Implementation

    private void UpdateAcrobaticsCount(int acrobaticsCount)
    {
        this.acrobaticsCount = acrobaticsCount;
        // The count is shown with a plus sign in front, so 3 becomes "+3".
        acrobaticsCountText.text = $"+{acrobaticsCount}";
    }

    private void UpdatePoints(int points)
    {
        this.points = points;
        pointsText.text = points.ToString();
    }

    private void UpdateTime(float time)
    {
        this.time = time;

        // Shows minutes, seconds and hundredths, each as two digits, so 75.25 seconds becomes
        // "01:15:25". Only the minute part of the span is used, so hours are dropped and 3700
        // seconds shows as "01:40:00".
        TimeSpan t = TimeSpan.FromSeconds(time);
        timeText.text = string.Format("{0:00}:{1:00}:{2:00}", t.Minutes, t.Seconds, t.Milliseconds / 10);
    }

    #endregion
}
