/*
 * Shows a rewarded video when the button is pressed and adds 100 to Money when the ads service
 * reports a reward tagged "Money". The handler is subscribed only while this object is enabled.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class VerVideo : MonoBehaviour
{

    void OnDisable()
    {
        // Instance and Ads are checked first because the service may already be gone by the time
        // this object is disabled.
        if (WelbeVo.PriledexUnit.Instance != null &&
            WelbeVo.PriledexUnit.Ads != null)
        {
            WelbeVo.PriledexUnit.Ads.OnRewardObtain -= OnRewardObtained;
        }
    }

    private void OnEnable()
    {

        WelbeVo.PriledexUnit.Ads.OnRewardObtain += OnRewardObtained;

    }
    public void BotonVerVideo()
    {
        WelbeVo.PriledexUnit.Ads.ShowRewardedVideo("Money");
    }

    private void OnRewardObtained(string rewardIdentifier)
    {
        if (rewardIdentifier == "Money")
        {
            Money.CurrentValue += 100;
        }
    }
}
