/*
 * Static hub for three events: game start, player fall and AI fall, each raised only when
 * something is subscribed. Each player fall adds one to fallCount, and every sixth one calls
 * ShowInterstitial on WelbeVo.PriledexUnit.Ads before OnCaerse, if both instances exist. AI falls
 * are not counted.
 */
using System;
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public static event Action OnGameStarts;
    public static event Action OnCaerse;
    public static event Action OnCaerseIA;
    public static int fallCount = 0;

    public static void CastOnGameStarts()
    {
        if (OnGameStarts != null)
        {
            OnGameStarts();
        }
    }

    public static void CastCheckCaerse()
    {
        fallCount++;

        if (fallCount % 6 == 0 && WelbeVo.PriledexUnit.Instance != null && WelbeVo.PriledexUnit.Ads != null)
        {
            WelbeVo.PriledexUnit.Ads.ShowInterstitial();
        }

        if (OnCaerse != null)
        {
            OnCaerse();
        }
    }

    public static void CastCheckCaerseIA()
    {
        if (OnCaerseIA != null)
        {
            OnCaerseIA();
        }
    }

}
