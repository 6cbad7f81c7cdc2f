namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Takes the app ID. The remaining calls configure the app's audio and background
        /// behaviour.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Sets the volume of the application.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets whether or not the application should be muted.
        /// </summary>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// iOS-only: whether the app pauses when sent to the background.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
