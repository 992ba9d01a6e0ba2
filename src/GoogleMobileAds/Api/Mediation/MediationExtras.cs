/*
 * Abstract base for mediation extras: a string key and value dictionary, empty from the
 * constructor, plus the builder class names for Android and iOS.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        public MediationExtras()
        {
            Extras = new Dictionary<string, string>();
        }

        /// <summary>
        /// Subclasses may replace the dictionary, while other code can only read the reference.
        /// </summary>
        public Dictionary<string, string> Extras { get; protected set; }

        public abstract string AndroidMediationExtraBuilderClassName { get; }

        public abstract string IOSMediationExtraBuilderClassName { get; }
    }
}
