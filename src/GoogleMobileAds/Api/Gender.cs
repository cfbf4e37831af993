namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an <see cref="AdRequest"/>'s gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The user is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user is female.
        /// </summary>
        Female,
    }
}
