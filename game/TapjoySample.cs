/*
 * Connects the ad plugin's static events to game state and rewards. Awake subscribes every
 * handler, Start connects for the current platform, and OnDestroy removes the same set. Three
 * public static flags mark which rewarded video is in progress: key, freebie or continue. The
 * video, view and failure handlers read these flags to label analytics events, and clear them when
 * a flow ends or fails. isVideoAdCompleted limits HandleVideoAdCompleted to one reward per video,
 * and openingFullScreenAd records whether a plugin view is open, which decides whether time scale
 * is restored and whether a display ad is shown.
 */
using UnityEngine;

public class TapjoySample : MonoBehaviour
{

    /// <summary>
    /// Set true in HandleViewOpened for every view type, not only full-screen ads, and false in
    /// HandleViewClosed; while true, failure handlers leave Time.timeScale alone and fetched
    /// display ads are not shown.
    /// </summary>
    private bool openingFullScreenAd = false;

	/// <summary>
	/// Handlers test these in key, freebie, continue order, so if more than one is set only the
	/// first picks the event label and reward. This class never sets them to true; it only reads
	/// and clears them.
	/// </summary>
	public static bool isKeyVideoActivated;
	public static bool isFreebieVideoActivated;
	public static bool isContinueVideoActivated;
	/// <summary>
	/// Guards against a second reward: set true after the first completion, reset to false when a
	/// video starts, fails or a view opens.
	/// </summary>
	public static bool isVideoAdCompleted;
       
    /// <summary>
    /// Unity runs Awake before Start, so every handler is already subscribed when the connect
    /// request is made here.
    /// </summary>
    void Start()
    {
		if(Application.platform == RuntimePlatform.Android) {
			// Attaches the current thread to the Java VM so later plugin calls into Java can run
			// from it.
			AndroidJNI.AttachCurrentThread();
		}

        // set the callback handler to this copy of the TapjoySample, which will receive events
        TapjoyPlugin.SetCallbackHandler("TapjoyPlugin"); // name of gameobject that this script is attached to

		// Only Android and iOS make a connect request; on any other platform, such as the editor,
		// no connect is requested.
		if(Application.platform == RuntimePlatform.Android) {
			TapjoyPlugin.RequestTapjoyConnect("YOUR_ANDROID_APP_ID", "YOUR_ANDROID_SECRET_KEY");
		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			var flags = new System.Collections.Generic.Dictionary<string, string> {
				{ "TJC_OPTION_COLLECT_MAC_ADDRESS", "1" }
			};

			TapjoyPlugin.RequestTapjoyConnect("YOUR_IOS_APP_ID", "YOUR_IOS_SECRET_KEY", flags);
		}
        // Keeps the GameObject alive across scene loads, so the static event subscriptions stay
        // valid and OnDestroy is not triggered by a scene change.
        DontDestroyOnLoad(this);
    }

    // set all event handlers
    void Awake()
    {
        // The events are static, so each += keeps a reference to this instance until OnDestroy
        // removes it; a second instance would subscribe again and every handler would run twice.
        TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;

        TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
        TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
        TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
        TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
        TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
        TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;        

        TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
        TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;

        TapjoyPlugin.getDisplayAdSucceeded += HandleGetDisplayAdSucceeded;
        TapjoyPlugin.getDisplayAdFailed += HandleGetDisplayAdFailed;
		TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;

        TapjoyPlugin.viewOpened += HandleViewOpened;
        TapjoyPlugin.viewClosed += HandleViewClosed;

        TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
    }

    // remove all event handlers 
    void OnDestroy()
    {
        // Must mirror Awake exactly; any handler not removed here leaves a static event pointing
        // at a destroyed component.
        TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;

        TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
        TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
        TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
        TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;
        TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
        TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;

        TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
        TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;
		
        TapjoyPlugin.getDisplayAdSucceeded -= HandleGetDisplayAdSucceeded;
        TapjoyPlugin.getDisplayAdFailed -= HandleGetDisplayAdFailed;
		TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;
		
        TapjoyPlugin.viewOpened -= HandleViewOpened;
        TapjoyPlugin.viewClosed -= HandleViewClosed;

        TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;
    }
	
	/* Connect */

    public void HandleTapjoyConnectSuccess()
    {
        Debug.Log("C#: HandleTapjoyConnectSuccess");
    }

    public void HandleTapjoyConnectFailed()
    {
       Debug.Log("C#: HandleTapjoyConnectFailed");
    }

	/// <summary>
	/// Points reach the coin balance only when no rewarded video flag is set. Otherwise the points
	/// are not added; an event is sent with the video's label and all three flags are cleared, so
	/// the next earning goes to coins. Example: continue flag set, 50 points earned, so Coins is
	/// unchanged, "Continue_Video" is sent and the flags end false.
	/// </summary>
	public void HandleTapPointsEarned (int points) {
		if(!(isKeyVideoActivated || isFreebieVideoActivated || isContinueVideoActivated)) {
			PlayerDataFile.Coins += points;
			TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
			// The empty-string concatenation turns the int into text, e.g. 50 becomes "50".
			AndroidInterface.SendEvent("tapjoy_action", "tapjoyRewarded",""+points);
		} else {
			if(isKeyVideoActivated) {
				AndroidInterface.SendEvent("tapjoy_action", "responseAfterVideoCompletion", "24_Hours_Video");
			} else if (isFreebieVideoActivated)	{
				AndroidInterface.SendEvent("tapjoy_action", "responseAfterVideoCompletion", "1_Hour_Video");
			} else if (isContinueVideoActivated)	{
				AndroidInterface.SendEvent("tapjoy_action", "responseAfterVideoCompletion", "Continue_Video");
			}
			isKeyVideoActivated = false;
			isFreebieVideoActivated = false;
			isContinueVideoActivated = false;
		}
	}
	
	/// <summary>
	/// Resetting the guard here lets the coming completion grant its reward.
	/// </summary>
	public void HandleVideoAdStarted () {
        Debug.Log("C#: HandleVideoAdStarted");
		isVideoAdCompleted = false;
		AndroidInterface.SetLoadingBar(false);
		if(isKeyVideoActivated) {
			AndroidInterface.SendEvent("tapjoy_action", "onVideoStart", "24_Hours_Video");
		} else if (isFreebieVideoActivated)	{
			AndroidInterface.SendEvent("tapjoy_action", "onVideoStart", "1_Hour_Video");
		} else if (isContinueVideoActivated)	{
			AndroidInterface.SendEvent("tapjoy_action", "onVideoStart", "Continue_Video");
		}
	}

	/// <summary>
	/// Ends the whole video flow: flags and guard are cleared, so later earned points are treated
	/// as plain coins.
	/// </summary>
	public void HandleVideoAdFailed () {
        Debug.Log("C#: HandleVideoAdFailed");
		if(isKeyVideoActivated) {
			AndroidInterface.SendEvent("tapjoy_action", "onVideoFailed", "24_Hours_Video");
		} else if (isFreebieVideoActivated)	{
			AndroidInterface.SendEvent("tapjoy_action", "onVideoFailed", "1_Hour_Video");
		} else if (isContinueVideoActivated)	{
			AndroidInterface.SendEvent("tapjoy_action", "onVideoFailed", "Continue_Video");
		}
		isKeyVideoActivated = false;
		isFreebieVideoActivated = false;
		isContinueVideoActivated = false;
		isVideoAdCompleted = false;
		AndroidInterface.SetLoadingBar(false);
		// While a plugin view is open, time scale is left as it is.
		if (!openingFullScreenAd) {
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// The reward block runs only on the first call after a reset. A key video gives 2 keys, a
	/// freebie video gives a tiered prize, and a continue video gives nothing here. The analytics
	/// event and the tap-point request below run on every call, repeats included.
	/// </summary>
	public void HandleVideoAdCompleted () {
		if(!isVideoAdCompleted) {
			if(isKeyVideoActivated) {
				PlayerDataFile.LastKeyVideoTime = System.DateTime.Now;
				PlayerDataFile.Keys += 2;
				AndroidInterface.ShowPopUp("You have earned 2 keys today!!");
			}
			else if(isFreebieVideoActivated) {
				PlayerDataFile.TotalFreebieClicks ++;
				PlayerDataFile.LastFreebieVideoTime = System.DateTime.Now;
                // Tiers are checked from the rarest down, so a count divisible by 25 wins over 13
                // and 10. Counts 50, 130 (130 % 25 is 5), 20 and 7 land in the 25, 13, 10 and base
                // tiers.
                if(PlayerDataFile.TotalFreebieClicks % 25 == 0)
                {
                    // The int overload of Random.Range excludes its maximum, so this gives 0 or 1
                    // with equal odds.
                    if (Random.Range(0,2) == 0)
                    {
                        PlayerDataFile.Coins += 10000;
                        AndroidInterface.ShowPopUp("You have earned 10000 coins today!!");
                    }
                    else
                    {
                        PlayerDataFile.ShieldCount += 20;
                        AndroidInterface.ShowPopUp("You have earned 20 shields today!!");
                    }
                }
                else if(PlayerDataFile.TotalFreebieClicks % 13 == 0)
				{
                    // prize is 0, 1 or 2, each with one chance in three.
                    int prize = Random.Range(0, 3);
                    if (prize == 0)
                    {
                        PlayerDataFile.Coins += 1001;
                        AndroidInterface.ShowPopUp("You have earned 1000 coins today!!");
                    }
                    else if (prize == 1)
                    {
                        PlayerDataFile.ShieldCount += 10;
                        AndroidInterface.ShowPopUp("You have earned 10 shields today!!");
                    }
                    else
                    {
                        PlayerDataFile.Coins += 5001;
                        AndroidInterface.ShowPopUp("You have earned 5000 coin today!!");
                    }
				}
                else if(PlayerDataFile.TotalFreebieClicks % 10 == 0)
				{
					int prize = Random.Range(0, 3);
					if (prize == 0)
					{
                        PlayerDataFile.Coins += 751;
                        AndroidInterface.ShowPopUp("You have earned 750 coins today!!");
                    }
					else if (prize == 1)
					{
						PlayerDataFile.ShieldCount += 5;
                        AndroidInterface.ShowPopUp("You have earned 5 shields today!!");
                    }
					else
					{
						PlayerDataFile.Coins += 501;
                        AndroidInterface.ShowPopUp("You have earned 500 coins today!!");
                    }
                }
                else
                {
                    // Base tier, for any count not divisible by 25, 13 or 10.
                    int prize = Random.Range(0, 3);
                    if (prize == 0)
                    {
                        PlayerDataFile.Coins += 251;
                        AndroidInterface.ShowPopUp("You have earned 250 coins today!!");
                    }
                    else if (prize == 1)
                    {
                        PlayerDataFile.ShieldCount += 3;
                        AndroidInterface.ShowPopUp("You have earned 3 shields today!!");
                    }
                    else
                    {
                        PlayerDataFile.Coins += 101;
                        AndroidInterface.ShowPopUp("You have earned 100 coins today!!");
                    }
                }
				
			}
			// Set even for a continue video or when no flag is set, so any repeat completion call
			// skips the reward block.
			isVideoAdCompleted = true;
		}
		if(isKeyVideoActivated) {
			AndroidInterface.SendEvent("tapjoy_action", "onVideoComplete", "24_Hours_Video");
		} else if (isFreebieVideoActivated)	{
			AndroidInterface.SendEvent("tapjoy_action", "onVideoComplete", "1_Hour_Video");
		} else if (isContinueVideoActivated)	{
			AndroidInterface.SendEvent("tapjoy_action", "onVideoComplete", "Continue_Video");
		}
		// Runs after the event on every completion, whether or not a reward was granted.
		TapjoyPlugin.GetTapPoints();
	}

    /* Full Screen Ad */

    public void HandleGetFullScreenAdSucceeded()
    {
        Debug.Log("C#: HandleGetFullScreenAdSucceeded");
        // Shown as soon as the fetch succeeds, without checking openingFullScreenAd.
        TapjoyPlugin.ShowFullScreenAd();
		AndroidInterface.SetLoadingBar(false);
    }

    public void HandleGetFullScreenAdFailed()
    {
        Debug.Log("C#: HandleGetFullScreenAdFailed");
		// A failed fetch ends any pending rewarded video, so later earned points go to coins.
		isKeyVideoActivated = false;
		isFreebieVideoActivated = false;
		isContinueVideoActivated = false;
		AndroidInterface.SetLoadingBar(false);
		if (!openingFullScreenAd) {
			Time.timeScale = 1;
		}
	}

    /* Tap Points */

    private void HandleGetTapPointsSucceeded(int points)
    {
        Debug.Log("C#: HandleGetTapPointsSucceeded: " + points);
    }

    public void HandleGetTapPointsFailed()
    {
       Debug.Log("C#: HandleGetTapPointsFailed");
    }

    public void HandleSpendTapPointsSucceeded(int points)
    {
        Debug.Log("C#: HandleSpendTapPointsSucceeded: " + points);
    }

    public void HandleSpendTapPointsFailed()
    {
        Debug.Log("C#: HandleSpendTapPointsFailed");
    }

    public void HandleAwardTapPointsSucceeded()
    {
        Debug.Log("C#: HandleAwardTapPointsSucceeded");
    }

    public void HandleAwardTapPointsFailed()
    {
        Debug.Log("C#: HandleAwardTapPointsFailed");
    }

    /* Display */

    public void HandleGetDisplayAdSucceeded()
    {
        Debug.Log("C#: HandleGetDisplayAdSucceeded");

        // While a view is open the fetched display ad is skipped, and nothing here retries it.
        if (!openingFullScreenAd)
        {
            TapjoyPlugin.ShowDisplayAd();            
        }
    }

    public void HandleGetDisplayAdFailed()
    {
        Debug.Log("C#: HandleGetDisplayAdFailed");
		// Clears the flags only; the loading bar and time scale are left as they are.
		isKeyVideoActivated = false;
		isFreebieVideoActivated = false;
		isContinueVideoActivated = false;
    }

    /* View */

    public void HandleViewOpened(TapjoyViewType viewType)
    {
        Debug.Log("C#: HandleViewOpened of view type " + viewType.ToString());
        // Set for every view type; the completion guard is reset along with it.
        openingFullScreenAd = true;
		isVideoAdCompleted = false;
		AndroidInterface.SetLoadingBar(false);
    }

    public void HandleViewClosed(TapjoyViewType viewType)
    {
        Debug.Log("C#: HandleViewClosed of view type " + viewType.ToString());
        openingFullScreenAd = false;
		// A completed video keeps its flag after the close, so HandleTapPointsEarned can still
		// label the video and skip the coin credit. Closing before completion clears the flags
		// instead.
		if (!isVideoAdCompleted) {
			isKeyVideoActivated = false;
			isFreebieVideoActivated = false;
			isContinueVideoActivated = false;
		}
    }

    public void HandleShowOffersFailed()
    {
        Debug.Log("C#: HandleShowOffersFailed");
        // Only hides the loading bar; the video flags and time scale are left unchanged.
        AndroidInterface.SetLoadingBar(false);
    }
	
}
