/*
 * Common base for ad network components, giving the manager one type to collect and initialize.
 */
using UnityEngine;

namespace WelbeVo
{
    public abstract class AdsAdapter : MonoBehaviour, IAdsAdapter
    {
        public abstract bool IsInitialized { get; }

        public abstract void Initialize();
    }
}
