using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // The native ad request callback interface.
    public interface IAdLoaderClient
    {
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Android only event.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Results arrive only through the events above; nothing is returned.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
