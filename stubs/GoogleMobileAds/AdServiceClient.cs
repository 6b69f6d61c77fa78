// Stand-in for the ad service: no network, an ad loads at once and is only logged when shown. Not Google's client.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    class AdServiceClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        string ad;
        bool isBanner;
        bool loaded;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            ad = "banner " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " at " + position;
            isBanner = true;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            ad = "interstitial " + adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log(ad + " loaded");
            if (isBanner)
                ShowBannerView();
        }

        public void ShowBannerView()
        {
            Debug.Log(ad + " shown");
        }

        public void HideBannerView()
        {
            Debug.Log(ad + " hidden");
        }

        public void DestroyBannerView()
        {
            DestroyInterstitial();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowInterstitial()
        {
            if (!loaded)
                return;
            loaded = false;
            Debug.Log(ad + " shown");
        }

        public void DestroyInterstitial()
        {
            loaded = false;
            Debug.Log(ad + " destroyed");
        }

        /// <summary>
        /// The body is empty in this stub, so the listener and key are dropped, whereas the
        /// plugin's own clients pass them to the native SDK for in-app purchase ads.
        /// </summary>
        public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey)
        {
        }
    }
}
