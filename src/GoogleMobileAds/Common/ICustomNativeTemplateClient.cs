using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side access to one loaded custom native template ad. The string keys are asset
    /// names, as returned by GetAvailableAssetNames.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template ID.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the image byte array which is referenced by the given key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Retrieves the list of available assets for the ad.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the strings referenced by the given key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs a click on the native ad associated with the control reference by
        /// the given key.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression for the native ad.
        /// </summary>
        void RecordImpression();
    }
}
