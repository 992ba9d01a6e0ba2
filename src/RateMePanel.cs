/*
 * Tracks how many stars the player picked and lights that many star images. The rate button opens
 * the app's Google Play page and stores GAMEWASRATED as 1 in PlayerPrefs only when at least four
 * stars are chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMePanel : MonoBehaviour
{
    [SerializeField]
    private string iosUri;

    [SerializeField]
    private Image[] starImages;

    [SerializeField]
    private Sprite disabledStar;

    [SerializeField]
    private Sprite enabledStar;

    /// <summary>
    /// Defaults to five, so pressing the rate button before touching any star passes the check.
    /// </summary>
    private int starNumber = 5;

    public void OnRateMeButtonPressed()
    {
        if (starNumber < 4)
        {
            return;
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        PlayerPrefs.SetInt("GAMEWASRATED", 1);
    }

    public void OnStarButtonPressed(int starNumber)
    {
        this.starNumber = starNumber;
        for(int i = 0; i < starImages.Length; i++)
        {
            starImages[i].sprite = (i < starNumber) ? enabledStar : disabledStar;
        }
    }
} // class RateMePanel
