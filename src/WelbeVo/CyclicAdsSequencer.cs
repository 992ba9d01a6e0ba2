/*
 * Shows the units in list order, wrapping around: with three units, successive calls show 0, 1, 2,
 * 0. Readiness is not checked.
 */
using UnityEngine;

namespace WelbeVo
{
    [CreateAssetMenu(fileName = "New cyclic ads sequencer", menuName = "Ads sequencers/Cyclic")]
    public class CyclicAdsSequencer : AdsSequencer
    {
        private int adsUnitIndex = 0;

        public override void ShowNext()
        {
            AdsUnit adsUnit = adsUnits[adsUnitIndex];

            ShowAdsUnit(adsUnit);

            adsUnitIndex = (adsUnitIndex + 1) % adsUnits.Length;
        }
    }
}
