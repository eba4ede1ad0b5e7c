namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an ad position when set.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The numeric values are explicit, so reordering the members keeps them the same.
        /// </summary>
        Top = 0,

        Bottom = 1,

        TopLeft = 2,

        TopRight = 3,

        BottomLeft = 4,

        BottomRight = 5,

        Center = 6,
    }
}
