namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Used to specify the format of the native ad to request.
    /// </summary>
    public enum NativeAdType
    {
        // A native ad template that's built and managed by Google and can be customized
        // by the developer.
        CustomTemplate = 0,
    }
}
