using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side loader behind the native ad API.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when an ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad has loaded. Subscribe before calling LoadAd.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Sends a request to load an ad. Usually ad clients will
        /// want to configure their object with event handlers before calling
        /// this method.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
