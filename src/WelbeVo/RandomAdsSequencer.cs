/*
 * Shows a weighted random unit, retrying up to twice the list length when a draw is null or not
 * ready.
 */
using UnityEngine;

namespace WelbeVo
{
    [CreateAssetMenu(fileName = "New random ads sequencer", menuName = "Ads sequencers/Random")]
    public class RandomAdsSequencer : AdsSequencer
    {
        public override void ShowNext()
        {
            for (int i = 0; i < adsUnits.Length * 2; i++)
            {
                AdsUnit adsUnit = GetRandomAdsUnit();

                if (adsUnit != null)
                {
                    if (IsAdsUnitReady(adsUnit))
                    {
                        ShowAdsUnit(adsUnit);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Weights 1 and 3 give a total of 4. A draw of 2.5 passes 1, then 4 &gt; 2.5 picks the
        /// second unit, so that unit wins three times in four. Returns null when all weights are
        /// zero or the draw equals the total.
        /// </summary>
        public AdsUnit GetRandomAdsUnit()
        {
            float total = 0;
            for (int i = 0; i < adsUnits.Length; i++)
                total += adsUnits[i].weight;

            float rand = Random.value * total;

            total = 0f;
            int j = 0;
            for (j = 0; j < adsUnits.Length; j++)
            {
                total += adsUnits[j].weight;
                if (total > rand)
                {
                    return adsUnits[j];
                }
            }

            return null;
        }
    }
}
