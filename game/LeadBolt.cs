/*
 * Connects the game to an Android ad wrapper object: Start builds it, the static methods ask it to
 * preload, show or drop ads, and the string callbacks it triggers keep two static flags and the
 * menu in step. ShowAppAd does nothing until OnLeadBoltAdCached has set isAdCached after a
 * CacheAppAd request. The closed, failed and finished callbacks clear both flags so CacheAppAd can
 * load again, and they tell the MainMenu on the MenuItems object that the interstitial is gone.
 */
using UnityEngine;


public class LeadBolt : MonoBehaviour {

	public static AndroidJavaObject leadBoltAd;
	public static bool isAdCached = false;
	public static bool isAdLoaded = false;

	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android) {
			
			// On other platforms leadBoltAd stays null, and of the static methods only HideAd
			// checks for that before calling into it.
			leadBoltAd  = new AndroidJavaObject ("com.unity.wrapper.LeadBoltUnity", AndroidInterface.Activity);
		}
	}


	public void OnLeadBoltAdClosed(string msg)
	{	

		isAdCached = false;
		isAdLoaded = false;
		// Turns off the loading bar that ShowAppWall turns on.
		AndroidInterface.SetLoadingBar (false);
		GameObject.Find ("MenuItems").GetComponent<MainMenu> ().OnInterstitialClosed ();
	}

	public void OnLeadBoltAdCached(string msg)
	{

		isAdCached = true;
	}

	public void OnLeadBoltAdFailed(string msg)
	{	
		isAdCached = false;
		isAdLoaded = false;
		AndroidInterface.SetLoadingBar (false);
		GameObject.Find ("MenuItems").GetComponent<MainMenu> ().OnInterstitialClosed ();
	}

	public void OnLeadBoltAdLoaded(string msg)
	{
		isAdLoaded = true;
		AndroidInterface.SetLoadingBar (false);
		GameObject.Find ("MenuItems").GetComponent<MainMenu> ().OnInterstitialOpened ();
	}

	public void OnLeadBoltAdFinished(string msg)
	{
		isAdCached = false;
		isAdLoaded = false;
		GameObject.Find ("MenuItems").GetComponent<MainMenu> ().OnInterstitialClosed ();

	}
	
	//Leadbolt Methods======================


	// Function for caching the interstitial ad
	public static void CacheAppAd()
	{
		if(!isAdCached && AndroidInterface.IsNetworkAvailable(false))
		{
			// The false argument preloads without showing, and ShowAppAd repeats this call with
			// true.
			leadBoltAd.Call("loadAd", "YOUR_LEADBOLT_INTERSTITIAL_SECTION_ID", false);
		}
	}
	
	//Function for showing the cached ad
	public static void ShowAppAd()
	{
		if(isAdCached && AndroidInterface.IsNetworkAvailable(false))
		{
			leadBoltAd.Call("loadAd", "YOUR_LEADBOLT_INTERSTITIAL_SECTION_ID", true);
			
		}
	}
	
	//Function for Show Lead BoltApp Wall	
	public static void ShowAppWall()
	{
		if(AndroidInterface.IsNetworkAvailable(true))
		{
			AndroidInterface.SetLoadingBar(true);
			leadBoltAd.Call("loadAppWallAd","YOUR_LEADBOLT_APPWALL_SECTION_ID");
		}
	}
	
	//Function for Hiding Banner or Interstitial Ad
	public static void HideAd()
	{
		if(leadBoltAd!= null)
		{
			isAdCached = false;
			isAdLoaded = false;
			leadBoltAd.Call("destroyAd");
			leadBoltAd.Call("destroyAppWallAd");
			GameObject.Find ("MenuItems").GetComponent<MainMenu> ().OnInterstitialClosed ();
		}
	}

}
