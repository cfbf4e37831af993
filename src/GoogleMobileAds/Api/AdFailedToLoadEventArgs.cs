using System;


namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Extended EventArgs with error message.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
