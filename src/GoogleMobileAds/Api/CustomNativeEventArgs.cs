/*
 * Event data carrying the CustomNativeTemplateAd in its nativeAd property.
 */
using System;

namespace GoogleMobileAds.Api
{
  public class CustomNativeEventArgs : EventArgs
  {
    public CustomNativeTemplateAd nativeAd { get; set; }
}
}
