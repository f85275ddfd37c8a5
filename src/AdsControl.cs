/*
 * Keeps one persistent Unity Ads object that sets up the ad service with the Android ID where ads
 * are supported. It reports whether the rewarded placement is ready, shows it, and adds a reward
 * to the saved "Coin" value when a view finishes. Awake must run before ShowRewardVideo, because
 * the show options are only built there.
 */
using UnityEngine.Advertisements;
using UnityEngine;
public class AdsControl : MonoBehaviour
{
	private static AdsControl _instance;
	ShowOptions options;
	public string UnityID_Android;
	public string UnityID_IOS;
	public string UnityZoneID ;
	public string UnityGecisID ;
	public string UnityBannerID ;
	public float MoneyEarnEachTimeShow;
	protected AdsControl() { }
	public static AdsControl Instance

	{

		get

		{

			return _instance;

		}

	}
	void Awake()
	{
		// The count includes this object, so a later copy destroys itself and the first instance
		// stays across scene loads.
		if (FindObjectsOfType(typeof(AdsControl)).Length > 1)
		{
			Destroy(gameObject); 
			return;

		}
		_instance = this;
		DontDestroyOnLoad(gameObject); 
		if (Advertisement.isSupported)
		{
		    Advertisement.Initialize(UnityID_Android);    
	
			     
		}
	

		options = new ShowOptions { resultCallback = HandleShowResult };
	}
	public bool GetRewardAvailable()
	{
		return Advertisement.IsReady(UnityZoneID);
	}
	public void ShowRewardVideo()
	{
		Advertisement.Show(UnityZoneID, options);
	}
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				// Only a finished view pays: with a stored 10 and MoneyEarnEachTimeShow 5, the
				// saved value becomes 15. A skipped or failed view changes nothing.
				float Coin = PlayerPrefs.GetFloat("Coin", 0);
				Coin += MoneyEarnEachTimeShow;
				PlayerPrefs.SetFloat("Coin", Coin);
				Debug.Log("View reward video finish");

				break;
			case ShowResult.Skipped:
				
				break;
			case ShowResult.Failed:
				
				break;
		}
	}
}
