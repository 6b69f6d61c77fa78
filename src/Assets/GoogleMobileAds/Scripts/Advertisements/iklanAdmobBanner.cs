using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;


/// <summary>
/// Shows one banner at the bottom of the screen for as long as this object exists. It is created in
/// Start and released in OnDestroy.
/// </summary>
public class iklanAdmobBanner : MonoBehaviour {


    private AdSize adSize = new AdSize(355, 50);
    private BannerView bannerView;

	// Use this for initialization
	void Start () {
        RequestBanner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        // Releases the banner view that RequestBanner created.
        bannerView.Destroy();
    }


    private void RequestBanner()
    {
        string AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";

        // Create a 355x50 banner at the bottom of the screen.
        bannerView = new BannerView(AD_UNIT_ID, adSize, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
    }
}
