/*
 * Requests one interstitial ad when the component starts, then checks it every frame and shows it
 * once the SDK reports it loaded. The ad object is destroyed together with the component.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
public class iklanAdmobInterstitial : MonoBehaviour
{

	void Start ()
	{
        RequestInterstitial();
	}
	
	void Update ()
	{
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
	}
    void OnDestroy()
    {
        interstitial.Destroy();
    }
    private void RequestInterstitial()
    {
              string AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
              interstitial = new InterstitialAd(AD_UNIT_ID);

              AdRequest request = new AdRequest.Builder().Build();
              // Load the interstitial with the request.
              interstitial.LoadAd(request);
    }
    private InterstitialAd interstitial;
}
