using UnityEngine;
using UnityEngine.Audio;

namespace Extensions.UnityEngine
{
    public static class AudioMixerExtensions
    {
        public static void GetFloatAsLinear(this AudioMixer audioMixer, string name, out float value)
        {
            // If the parameter isn't found, value stays as GetFloat set it, with no conversion.
            if (audioMixer.GetFloat(name, out value))
            {
                // Value in dB with range [-80, 20]
                // Value in linear with range [0, 1] 
                value = Mathf.Pow(10f, value * 0.05f);
            }
        }
        public static void SetFloatAsLinear(this AudioMixer audioMixer, string name, float value)
        {

            // Clamp minimum to a low level
            value = Mathf.Clamp(value, 0.002f, 1f);

            // Value in dB with range [-80, 20]
            // Value in linear with range [0, 1] 
            // value = 1 = 0dB
            // Decibels are 20 times the base-10 logarithm, so 0.5 is about -6 dB
            audioMixer.SetFloat(name, Mathf.Log(value) / Mathf.Log(10f) * 20);
        }
    }
}
