using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class bannerreklam : MonoBehaviour
{

    private BannerView bannerView;
    public string reklam_android;
    public string reklam_ios;
    public string banner_android;
    public string banner_ios;

    private InterstitialAd interstitial;


    // Start is called before the first frame update
  void Start()
    {
#if UNITY_IOS
        MobileAds.Initialize(reklam_ios);
#else
        MobileAds.Initialize(reklam_android);
#endif


        // Start runs before the first Update, which uses bannerView, so the banner must be created
        // here.
        RequestBanner();


    }

    // Update is called once per frame
    void Update()
    {

        // This check runs every frame, so the banner follows scene changes. The scene name must
        // match "GamePlay" exactly.
        if (SceneManager.GetActiveScene().name != "GamePlay")
        {
            bannerView.Show();
        }
        else
        {
            bannerView.Hide();
        }

        

    }


    void RequestBanner()
    {

#if UNITY_IOS
         string adUnitId = banner_ios;
#else
         string adUnitId = banner_android;
#endif

        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);


        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
        Debug.Log("banner verildi");
    }

}
