/*
 * Shows the first unit in list order that reports ready. Later units act as fallbacks, and if none
 * is ready nothing is shown.
 */
using UnityEngine;

namespace WelbeVo
{
    [CreateAssetMenu(fileName = "New prioritized ads sequencer", menuName = "Ads sequencers/Prioritized")]
    public class PrioritizedAdsSequencer : AdsSequencer
    {
        public override void ShowNext()
        {
            int i = 0;
            for (i = 0; i < adsUnits.Length; i++)
            {
                if (IsAdsUnitReady(adsUnits[i]))
                {
                    ShowAdsUnit(adsUnits[i]);
                    break;
                }
            }
        }
    }
}
