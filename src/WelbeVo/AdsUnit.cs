/*
 * Serialized sequencer entry; weight sets its relative odds in RandomAdsSequencer's pick.
 */
using System;
using UnityEngine.Serialization;

namespace WelbeVo
{
    [Serializable]
    public class AdsUnit
    {
        public AdsType adsType;
        public AdsAdapter adsAdapter;
        public string rewardIdentifier;

        public float weight = 1;
    }
}
