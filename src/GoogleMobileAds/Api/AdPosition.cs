namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions to place an ad in a <see cref="BannerView"/>.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The banner ad will be displayed at the top of the user interface.
        /// </summary>
        Top = 0,

        /// <summary>
        /// The banner ad will be displayed at the bottom of the user interface.
        /// </summary>
        Bottom = 1,
    }
}
