/*
 * Bridges the game and the Android activity through Unity's AndroidJavaObject. Static methods
 * forward store, leaderboard, achievement, analytics, dialog and loading-bar requests to named
 * Java methods. The instance methods that take one string parse incoming text and update
 * PlayerDataFile or PlayerPrefs. InitActivity must run first: every static call tests the shared
 * activity reference and does nothing, or returns false, while it is null, as on every non-Android
 * platform. Dialog requests send CallBacks member names, which are the same as names of instance
 * methods in this class.
 */
using System.Collections.Generic;
using UnityEngine;

public class AndroidInterface : MonoBehaviour
{
    /// <summary>
    /// Assigned only by InitActivity and left null off Android; every guard below tests it.
    /// </summary>
    private static AndroidJavaObject activity;

    /// <summary>
    /// One leaderboard entry; rank keeps the text as received rather than a parsed number.
    /// </summary>
    public struct LeaderBoardData
    {
        public int score;
        public string rank;
        public string name;
    };
    /// <summary>
    /// InitAchievement switches on these exact strings, so an incoming ID must match one character
    /// for character to be handled.
    /// </summary>
    public const string MillionareID = "CgkIjN_X3OAFEAIQAQ";
    public const string SignalBreakerID = "CgkIjN_X3OAFEAIQAg";
    public const string RaceTo10XID = "CgkIjN_X3OAFEAIQAw";
    public const string SuperSignalBreakerID = "CgkIjN_X3OAFEAIQBA";
    public const string IamOnFireID = "CgkIjN_X3OAFEAIQBQ";
    public const string TheEntireGangID = "CgkIjN_X3OAFEAIQBg";
    public const string InvincibleID = "CgkIjN_X3OAFEAIQBw";

    public static LeaderBoardData PLAYER_LB_DATA = new LeaderBoardData();
    public static List<LeaderBoardData> leaderBoardData = new List<LeaderBoardData>();

    //LeaderboardData
    public static bool IsLoadMoreScore = false;

    /// <summary>
    /// Member names are sent as text by the dialog methods and match the instance methods OnQuit,
    /// OnQuitCancel, OnOkKeyNotEnough, OnRateUs and OnLater.
    /// </summary>
    public enum CallBacks
    {
        OnQuit,
        OnQuitCancel,
        OnOkKeyNotEnough,
		OnRateUs,
		OnLater
    }

    //FBLiked
    public static int IsFBLiked = -1;

    //Notify
    public static bool IsNotified = false;


	public static AndroidJavaObject Activity
	{
		get
		{
			return activity;
		}
	}

    public void OnDoubleCoinsPurchased(string message)
    {
        PlayerDataFile.IS_DOUBLE_COINS = true;
    }
	public void CoinsPurchased(string message)
    {
        // Adds the amount mapped to the SKU, e.g. "pile_of_coins" adds 20000; a SKU missing from
        // InAppDataMap, such as double_coins, throws KeyNotFoundException.
        PlayerDataFile.Coins += InAppData.InAppDataMap[message];
    }

    public void KeysPurchased(string message)
    {
        PlayerDataFile.Keys += InAppData.InAppDataMap[message];
    }

    public void InitStorePrice(string message)
    {
        string[] parts = message.Split('~');
        // Expects "sku~price" and drops the last three characters of the price, so "x~abcdef"
        // stores "abc" under "x_RATE"; a price shorter than three characters throws
        // ArgumentOutOfRangeException.
        parts[1] = parts[1].Substring(0, parts[1].Length - 3);
        PlayerPrefs.SetString(parts[0] + "_RATE", parts[1]);
        PlayerPrefs.Save();
        // Rerunning ReadInAppData copies the new stored value into the static rate fields.
        InAppData.ReadInAppData();
    }


    public void InitStoreDesc(string message)
    {
        // Same "sku~text" form as InitStorePrice, but the text is stored whole under "<sku>_DESC".
        string[] parts = message.Split('~');
        PlayerPrefs.SetString(parts[0] + "_DESC", parts[1]);
        PlayerPrefs.Save();
        InAppData.ReadInAppData();
    }


    public static void BuyItem(string sku)
    {
		if(activity != null)
        activity.Call("onBuyButtonClicked", sku);
    }


    public static void UpdateDistanceLeaderBoard(int score)
    {
		if(activity != null)
        activity.Call("submitDistanceScore", score);
    }

    public static void UnlockAchievement(string achievementID)
    {
		if(activity != null)
        activity.Call("unlockAchievement", achievementID);
    }

    public static void ShowAchievementsScreen()
    {
		if(activity != null)
        activity.Call("onShowAchievementsRequested");
    }

    public static void ShowLeaderBoardScreen()
    {
		if(activity != null)
        activity.Call("onShowLeaderboardsRequested");
    }

    /// <summary>
    /// Returns false, not an error, when no activity is set.
    /// </summary>
    public static bool IsSignedIn()
    {
		if(activity != null)
        return activity.Call<bool>("isSignedIn");

		return false;
    }

    public static void SetSignIn(bool signIn)
    {

        if (signIn)
        {
			if(activity != null)
            activity.Call("onSignInButtonClicked");
        }
        else
        {
			if(activity != null)
            activity.Call("onSignOutButtonClicked");
        }
    }

    /// <summary>
    /// Syncs achievements both ways from "id~unlocked": when the service reports true the local
    /// PlayerDataFile flag is set, otherwise a locally earned one is pushed with UnlockAchievement.
    /// IDs not listed fall through both switches, and a message without '~' throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void InitAchievement(string achievementIdAndUnlocked)
    {
        string[] parts = achievementIdAndUnlocked.Split('~');

        // Any text other than exactly "true", including "True", counts as not unlocked.
        if (!parts[1].Equals("true"))
        {
            switch(parts[0])
            {
                case MillionareID:
                    if (PlayerDataFile.IsMillionareUnlocked)
                        UnlockAchievement(MillionareID);
                    break;
                case SignalBreakerID:
                    if (PlayerDataFile.IsSignalBreakerUnlocked)
                        UnlockAchievement(SignalBreakerID);
                    break;
                case RaceTo10XID:
                    if (PlayerDataFile.IsRaceTo10XDUnlocked)
                        UnlockAchievement(RaceTo10XID);
                    break;
                case SuperSignalBreakerID:
                    if (PlayerDataFile.IsSuperSignalBreakerUnlocked)
                        UnlockAchievement(SuperSignalBreakerID);
                    break;
                case IamOnFireID:
                    if (PlayerDataFile.IsIamOnFireUnlocked)
                        UnlockAchievement(IamOnFireID);
                    break;
                case TheEntireGangID:
                    if (PlayerDataFile.IsTheEntireGangUnlocked)
                        UnlockAchievement(TheEntireGangID);
                    break;
                case InvincibleID:
                    if (PlayerDataFile.IsInvincibleUnlocked)
                        UnlockAchievement(InvincibleID);
                    break;
            }

        }
        else
        {
            switch(parts[0])
            {
                case MillionareID:
                    PlayerDataFile.IsMillionareUnlocked = true;
                    break;
                case SignalBreakerID:
                    PlayerDataFile.IsSignalBreakerUnlocked = true;
                    break;
                case RaceTo10XID:
                    PlayerDataFile.IsRaceTo10XDUnlocked = true;
                    break;
                case SuperSignalBreakerID:
                    PlayerDataFile.IsSuperSignalBreakerUnlocked = true;
                    break;
                case IamOnFireID:
                    PlayerDataFile.IsIamOnFireUnlocked = true;
                    break;
                case TheEntireGangID:
                    PlayerDataFile.IsTheEntireGangUnlocked = true;
                    break;
                case InvincibleID:
                    PlayerDataFile.IsInvincibleUnlocked = true;
                    break;
            }
            
        }
    }

    public void OnSignInSucceeded(string message)
    {

    }

    public void OnScoreFetched(string data)
    {
        // Expects "score~name~rank"; a non-integer score throws FormatException before
        // PLAYER_LB_DATA changes.
        string[] parts = data.Split('~');
        PLAYER_LB_DATA.score = int.Parse(parts[0]);
        PLAYER_LB_DATA.name = parts[1];
        PLAYER_LB_DATA.rank = parts[2];
        int leaderboardScore = int.Parse(parts[0]);

        // Only a higher local best is resubmitted: local 1200 against fetched 900 sends 1200,
        // while an equal or lower local score sends nothing.
        if (PlayerDataFile.HighScore < leaderboardScore)
        {
        }
        else if (PlayerDataFile.HighScore > leaderboardScore)
        {
			if(activity != null)
            activity.Call("submitDistanceScore", PlayerDataFile.HighScore);
        }
    }


	public static void SendEvent(string category, string action, string label)
    {
		if(activity != null)
        activity.Call("sendEvent", category, action, label);
    }

	public static void SendView(string screenName)
    {
		if(activity != null)
        activity.Call("sendView", screenName);
    }

    //----------------- methods required to show pop-ups or toasts-----------------------//

    public void OnQuit()
    {
        // Game time is stopped before the finish request, so play does not advance while the app
        // closes.
        Time.timeScale = 0f;
		if(activity != null)
        activity.Call("finishApp");
    }

    public void OnQuitCancel()
    {
    }
    public void OnLater()
    {
        // Shows the quit confirmation; its buttons carry the names OnQuit and OnQuitCancel.
        ShowAlertPopUpWithTwoButtons("Quit ?", "Do you want to exit ?", "Yes", "No", CallBacks.OnQuit, CallBacks.OnQuitCancel);
    }
    public void OnRateUs()
    {
        Application.OpenURL("market://details?id=com.renlavia.SignalBreaker");
        // Marks the app as rated as soon as the URL is opened, whatever happens after.
        PlayerDataFile.IsAppRated = true;
    }
    public void OnOkKeyNotEnough()
    {
        // Find returns null when no "MenuItems" object is active, and GetComponent on it then
        // throws NullReferenceException.
        GameObject.Find("MenuItems").GetComponent<MainMenu>().OnResume();
    }
    public static void ShowPopUp(string message)
    {
		if(activity != null)
        activity.Call("showAlert", message);
    }


    public static void ShowAlertPopUpWithTwoButtons(string title, string msg, string positiveMsg, string negativeMsg, CallBacks positiveCallBack, CallBacks negativeCallBack)
    {
        // Fields are joined with '_' in fixed order and enum values become their names, e.g. the
        // quit dialog sends "Quit ?_Do you want to exit ?_Yes_No_OnQuit_OnQuitCancel".
        string msgData = title + "_" + msg + "_" + positiveMsg + "_" + negativeMsg + "_" + positiveCallBack + "_" + negativeCallBack;

		if(activity != null)
        activity.Call("showAlertDialogWithTwoButtons", msgData);
    }

    public static void ShowAlertPopUpWithOneButton(string title, string msg, string neutralMsg, CallBacks neutralCallBack)
    {
        // Same '_' format with four fields: title, message, button text and callback name.
        string msgData = title + "_" + msg + "_" + neutralMsg + "_" + neutralCallBack;

		if(activity != null)
        activity.Call("showAlertDialogWithOneButton", msgData);
    }

    public static void ShowToast(string text, bool IsShort)
    {
        if (true == IsShort)
        {
        }
        else
        {
        }
    }

    public static bool IsNetworkAvailable(bool showPopUp)
    {		
		// The && skips the Java call when activity is null, so off Android this always returns
		// false.
		if(activity != null && (activity.Call<bool>("isNetworkConnected")) == true)
        {
            return true;
        }
        if (showPopUp)
            ShowPopUp("Network not available.");
        return false;
    }

    public static void SetLoadingBar(bool show)
    {
        if (true == show)
        {
			if(activity != null)
            activity.Call("showLoadingBar");
        }
        else
        {
			if(activity != null)
          activity.Call("stopLoadingBar");
        }
    }

    //------------------- pop-up method groups ends -------------------------//
    public static void InitActivity()
    {
        // Elsewhere activity stays null and the bonus check below is skipped.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Must be set before the calls below, since SetSignIn and CheckPackageAppIsPresent do
            // nothing without it.
            activity = player.GetStatic<AndroidJavaObject>("currentActivity");

            SetSignIn(true);
			if(activity != null)
                activity.Call("onLoaded");

            // IsAwarded is set together with the grant, so later runs skip the package scan and
            // just set IS_PACKAGE_PRESENT to true.
            if (PlayerDataFile.IsAwarded == false)
            {
                PlayerSessionData.IS_PACKAGE_PRESENT = CheckPackageAppIsPresent("com.renlavia.hds");
                if (PlayerSessionData.IS_PACKAGE_PRESENT)
                {
                    // Grants 1000 coins and marks six characters as bought.
                    PlayerDataFile.Coins += 1000;
                    PlayerDataFile.IsSidBought = true;
                    PlayerDataFile.IsJackBought = true;
                    PlayerDataFile.IsMarioBought = true;
                    PlayerDataFile.IsBellaBought = true;
                    PlayerDataFile.IsJuliaBought = true;
                    PlayerDataFile.IsEmmaBought = true;
                    PlayerDataFile.IsAwarded = true;
                    AndroidInterface.ShowPopUp("Thanks for downloading Humpty Dumpty Smash. You have been awarded with 1000 coins and all unlocked characters.");
                }

            }
            else
            {
                PlayerSessionData.IS_PACKAGE_PRESENT = true;
            }
        }
    }

    public void OnNotify(string msg)
    {
        // Only the exact text "true" sets the flag; other text leaves it unchanged, and Start
        // resets it to false.
        if (msg.Equals("true"))
        {
            IsNotified = true;
        }
    }

    /// <summary>
    /// Hides the loading bar and resumes the menu, then settles the static video-ad flags and a
    /// pending like bonus.
    /// </summary>
    public void OnResume(string msg)
    {
		if(activity != null)
        activity.Call("stopLoadingBar");
        OnOkKeyNotEnough();
        // With no finished video all three activation flags are cleared; with a finished video and
        // the continue flag set, the menu resumes play after the video. The completion flag is
        // then cleared so one video counts only once.
        if(TapjoySample.isVideoAdCompleted == false)
        {
            TapjoySample.isKeyVideoActivated = false;
            TapjoySample.isFreebieVideoActivated = false;
            TapjoySample.isContinueVideoActivated = false;
        }
        else if(TapjoySample.isContinueVideoActivated == true)
        {
            GameObject.Find("MenuItems").GetComponent<MainMenu>().OnResumeAfterVideoWatched();
        }
        if (TapjoySample.isVideoAdCompleted == true)
        {
            TapjoySample.isVideoAdCompleted = false;
        }
        // Pairs with OnPause: a flag of 0 at pause becomes 1, which pays 500 coins here. The flag
        // always returns to -1, so a resume without that pause step pays nothing.
        if(IsFBLiked == 1)
        {
            PlayerDataFile.Coins += 500;
            PlayerDataFile.IsFBLiked = true;
            ShowPopUp ("You have earned 500 coins!!");
        }
        IsFBLiked = -1;

    }

    public void OnPause(string msg)
    {
        Time.timeScale = 0;
        GameObject.Find("MenuItems").GetComponent<MainMenu>().OnPause();
        // Advances the like flag only from 0 to 1; a value of -1 stays -1.
        if (IsFBLiked == 0)
            IsFBLiked++;
    }

    void Start()
    {
        // Keeps this object across scene loads so the instance methods stay available.
        DontDestroyOnLoad(this);
        IsNotified = false;
    }


    /// <summary>
    /// Walks the PackageManager's installed-package list with one Java call per entry and returns
    /// true at the first name equal to package; with no activity it returns false without scanning.
    /// </summary>
    public static bool CheckPackageAppIsPresent(string package)
    {
		if(activity != null)
        {
            AndroidJavaObject pm = activity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject installedPackages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
            int packageCount = installedPackages.Call<int>("size");
            for (int i = 0; i < packageCount; i++)
            {
                AndroidJavaObject appInfo = installedPackages.Call<AndroidJavaObject>("get", i);
                string packagename = appInfo.Get<string>("packageName");
                if (packagename.CompareTo(package) == 0)
                    return true;
            }
        }
        return false;
    }

}
