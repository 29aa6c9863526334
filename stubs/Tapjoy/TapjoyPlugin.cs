// Stand-in for the Tapjoy advert plug-in (not its code): the calls and events the game uses. No advert service is
// here, so each request prints one line and answers through its failure event on the next frame, as the plug-in's
// messages reach the handler object; no reward or video is raised.
using UnityEngine;
using System;
using System.Collections.Generic;

public class TapjoyPlugin
{
#pragma warning disable 0067 // success, reward and video events: nothing here raises them
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action getFullScreenAdSucceeded;
	public static event Action getFullScreenAdFailed;
	public static event Action getDisplayAdSucceeded;
	public static event Action getDisplayAdFailed;
	public static event Action videoAdStarted;
	public static event Action videoAdFailed;
	public static event Action videoAdCompleted;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;
	public static event Action showOffersFailed;
#pragma warning restore 0067

	static readonly List<Action> answers = new List<Action>();

	// The name of the game object that the phone's plug-in sends its answers to.
	public static void SetCallbackHandler(string handlerName)
	{
		Debug.Log("[tapjoy] SetCallbackHandler: " + handlerName);
		GameObject.Find(handlerName).AddComponent<TapjoyAnswers>();
	}

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		RequestTapjoyConnect(appId, secretKey, null);
	}

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, string> flags)
	{
		Fail("RequestTapjoyConnect: no advert service here", connectCallFailed);
	}

	public static void GetTapPoints()
	{
		Fail("GetTapPoints: no advert service here", getTapPointsFailed);
	}

	public static void GetFullScreenAd()
	{
		Fail("GetFullScreenAd: no advert here", getFullScreenAdFailed);
	}

	public static void ShowFullScreenAd()
	{
		Fail("ShowFullScreenAd: no advert here", getFullScreenAdFailed);
	}

	public static void ShowDisplayAd()
	{
		Fail("ShowDisplayAd: no advert here", getDisplayAdFailed);
	}

	public static void ShowOffers()
	{
		Fail("ShowOffers: no advert here", showOffersFailed);
	}

	public static void ShowDefaultEarnedCurrencyAlert()
	{
		Debug.Log("[tapjoy] ShowDefaultEarnedCurrencyAlert: no alert here");
	}

	static void Fail(string message, Action failed)
	{
		Debug.Log("[tapjoy] " + message);
		answers.Add(failed);
	}

	// The answers to the requests made since the last frame.
	internal static void Answer()
	{
		Action[] due = answers.ToArray();
		answers.Clear();
		foreach (Action failed in due)
		{
			if (failed != null)
			{
				failed();
			}
		}
	}
}

// On the handler object: delivers the plug-in's answers a frame after their requests.
public class TapjoyAnswers : MonoBehaviour
{
	void Update()
	{
		TapjoyPlugin.Answer();
	}
}

// The event type named by the game's ITapjoyEvent; nothing here sends one.
public class TapjoyEvent
{
}
