using GoogleMobileAds.Api;
using UnityEngine;

public class gecisreklam : MonoBehaviour
{
    private static gecisreklam _instance;
    public string reklamid_android;
    public string reklamid_ios;
    public string gecis_android;
    public string gecis_ios;


    private InterstitialAd interstitial;


    public gecisreklam() { }
    public static gecisreklam Instance

    {

        get

        {

            return _instance;

        }

    }


    // Start is called before the first frame update
    void Start()
    {
        // A duplicate removes itself before it can replace _instance or load an ad.
        if (FindObjectsOfType(typeof(gecisreklam)).Length > 1)
        {
            Destroy(gameObject);
            return;

        }
        _instance = this;

#if UNITY_IOS
        MobileAds.Initialize(reklamid_ios);
#else
        MobileAds.Initialize(reklamid_android);
#endif

        gecisreklamyarat();

        DontDestroyOnLoad(gameObject);


    }

    // Update is called once per frame
    void Update()
    {
      

    }


    void gecisreklamyarat()
    {


#if UNITY_IOS
        string adUnitId = gecis_ios;
#else
        string adUnitId = gecis_android;
#endif

        interstitial = new InterstitialAd(adUnitId);
        // Called when the ad is closed.
        interstitial.OnAdClosed += gecisreklamgoster;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
        Debug.Log("reklam yaratıldı");
    }

    /// <summary>
    /// This signature matches the OnAdClosed event handler.
    /// </summary>
    public void gecisreklamgoster(object sender, System.EventArgs args)
    {

        if (interstitial != null)
        {
            interstitial.Destroy();
        }


        gecisreklamyarat();
        Debug.Log("reklam gösterdi");

    }

    /// <summary>
    /// interstitial stays null until Start has created one.
    /// </summary>
    public void gecisshow()
    {
        interstitial.Show();
    }
}
