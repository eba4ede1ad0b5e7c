namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a Gender when set.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is zero, so a default Gender reads as Unknown.
        /// </summary>
        Unknown = 0,

        Male = 1,

        Female = 2
    }
}
