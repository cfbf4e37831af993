// A stand-in for the ad plug-in's Android interstitial client: no ad service is reached, no ad is served.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Android
{
    internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        private IAdListener listener;

        public AndroidInterstitialClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// Every load fails, since there is no ad service.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            listener.FireAdFailedToLoad("No ad service");
        }

        /// <summary>
        /// No ad is ever loaded.
        /// </summary>
        public bool IsLoaded()
        {
            return false;
        }

        public void ShowInterstitial()
        {
        }

        public void DestroyInterstitial()
        {
        }
    }
}
