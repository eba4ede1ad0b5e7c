namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client interface for app-wide Mobile Ads settings: init, volume and mute.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initialize the mobile ads client.
        void Initialize(string appId);

        /// Sets the global app volume.
        void SetApplicationVolume(float volume);

        /// Mutes or Unmutes the app.
        void SetApplicationMuted(bool muted);
    }
}
