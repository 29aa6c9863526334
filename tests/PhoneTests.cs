// Free coins and videos, the phone bridge and adverts, and the rules they rest on:
// AndroidInterface's parsing of the phone's messages, TapjoySample's rewards and flags, LeadBolt's requests.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PhoneTests
{
	// The level in this process with its bridges up (CharacterChanger makes them at the first frame, and
	// they start at the next).
	static GameObject Bridges(string name)
	{
		Play.Level();
		EngineHost.Step();
		EngineHost.Step();
		AndroidJavaObject.Calls.Clear();
		return GameObject.Find(name);
	}

	// TapjoySample on the level's bridge, with no video asked for yet.
	static TapjoySample Tapjoy()
	{
		TapjoySample.isKeyVideoActivated = false;
		TapjoySample.isFreebieVideoActivated = false;
		TapjoySample.isContinueVideoActivated = false;
		TapjoySample.isVideoAdCompleted = false;
		return Bridges("TapjoyPlugin").GetComponent<TapjoySample>();
	}

	// The output between two commands' echoes.
	static string Between(Play.Run run, string from, string to)
	{
		int start = run.Output.IndexOf("> " + from);
		return run.Output.Substring(start, run.Output.IndexOf("> " + to, start + 1) - start);
	}

	// With the network on, each video's Get button asks Tapjoy, whose failure turns the loading bar
	// off and frees the buttons; the offer wall is asked too; a like gives 500 coins once the player returns.
	[Fact]
	public void FreeCoinsVideosFailAndLikeGivesCoinsOnReturn()
	{
		Play.Run run = Play.Example("wait 12", "tap 400 755", "wait 8", "tap 397 750", "wait 0.5", "network on", "tap 375 237",
			"screen", "tap 375 397", "tap 375 557", "send AndroidInterface OnPause", "send AndroidInterface OnResume",
			"send AndroidInterface OnResume", "wait 0.2", "screen", "tap 375 597");
		string keyVideo = Between(run, "tap 375 237", "screen");
		Assert.Contains("[tapjoy] GetFullScreenAd", keyVideo);
		Assert.EndsWith("C#: HandleGetFullScreenAdFailed\n[android] stopLoadingBar()\n", keyVideo);
		Assert.EndsWith("[android] stopLoadingBar()\n", Between(run, "tap 375 397", "tap 375 557"));
		string screen = Between(run, "screen", "tap 375 397");
		Assert.Contains("button GetButton at (337, 215", screen);
		Assert.Contains("button GetButton at (337, 375", screen);
		Assert.Contains("[url] https://m.facebook.com/", run.Output);
		Assert.Equal(2, run.Output.Split("You have earned 500 coins!!").Length);
		Assert.Equal("500", run.Saved("COINS"));
		Assert.Equal("1", run.Saved("IS_FB_LIKED"));
		string after = Between(run, "wait 0.2", "tap 375 597");
		Assert.DoesNotContain("Board_FBLike", after);
		Assert.Contains("label MiddleAlignedBlack \"500\"", after);
		Assert.Contains("[tapjoy] ShowOffers", run.Output);
		Assert.Contains("C#: HandleShowOffersFailed", run.Output);
	}

	// The phone's messages: the daily notice gives 100 coins, the leaderboard entry shows and a
	// higher saved score is sent back, an unlocked achievement is saved, Escape asks for a rating and
	// the dialog's answers call back, the app's pause pauses a ride, quit finishes the app.
	[Fact]
	public void PhoneMessagesReachTheGame()
	{
		Play.Run run = Play.Example(new[] { "HIGH_SCORE\tint\t2000" }, "wait 1", "send AndroidInterface OnNotify true", "wait 11",
			"send AndroidInterface OnScoreFetched 1234~Rider~7", "send AndroidInterface InitAchievement " + AndroidInterface.MillionareID + "~true",
			"wait 0.2", "screen", "key Escape", "send AndroidInterface OnLater", "send AndroidInterface OnRateUs",
			"tap 240 400", "wait 10", "tap 240 400", "send AndroidInterface OnPause", "send AndroidInterface OnResume", "wait 1", "screen",
			"send AndroidInterface OnQuit");
		Assert.Contains("[android] showAlert(You have earned 100 coins today!)", run.Output);
		Assert.Equal("100", run.Saved("COINS"));
		string menu = Between(run, "screen", "key Escape");
		Assert.Contains("[android] submitDistanceScore(2000)", run.Output);
		Assert.Contains("label RightAlignedYellow \"Rider\"", menu);
		Assert.Contains("label RightAlignedYellow \"1234\"", menu);
		Assert.Contains("label RightAlignedYellow \"7\"", menu);
		Assert.Equal("1", run.Saved("IS_MillionareID"));
		Assert.Contains("[android] showAlertDialogWithTwoButtons(Rate Us_Provide us rating and Review ! _Now_Later_OnRateUs_OnLater)", run.Output);
		Assert.Contains("[android] showAlertDialogWithTwoButtons(Quit ?_Do you want to exit ?_Yes_No_OnQuit_OnQuitCancel)", run.Output);
		Assert.Contains("[url] market://details?id=", run.Output);
		Assert.Equal("1", run.Saved("IS_AppRated"));
		Assert.Contains("button Pause_Resume", Between(run, "wait 1\n> screen", "send AndroidInterface OnQuit"));
		Assert.EndsWith("[android] finishApp()\n", run.Output);
	}

	// The advert wall asked from the menu; while it is open the menu takes no taps; Escape closes
	// it and the menu answers again.
	[Fact]
	public void AdvertFreezesTheMenuUntilClosed()
	{
		Play.Run run = Play.Example("wait 12", "network on", "wait 0.2", "key Escape", "tap 235 37",
			"send LeadBolt OnLeadBoltAdLoaded", "tap 56 42", "wait 0.5", "key Escape", "tap 56 42");
		Assert.Contains("[android] loadAppWallAd(YOUR_LEADBOLT_APPWALL_SECTION_ID)", run.Output);
		Assert.DoesNotContain("HelpScreen", Between(run, "send LeadBolt", "key Escape\n[android] destroyAd"));
		Assert.Contains("[android] destroyAd()\n[android] destroyAppWallAd()", run.Output);
		Assert.EndsWith("[android] sendView(HelpScreen)\n", run.Output);
	}

	// In a ride an advert stops time as well: the score stands still and the pause button does nothing
	// until the advert closes. The ride's start caches an advert while the network is up.
	[Fact]
	public void AdvertStopsARideUntilClosed()
	{
		Play.Run run = Play.Example("wait 12", "network on", "wait 0.2", "key Escape", "tap 240 400", "wait 10", "tap 240 400",
			"send LeadBolt OnLeadBoltAdCached", "wait 1", "send LeadBolt OnLeadBoltAdLoaded", "screen", "tap 30 40", "wait 1", "screen",
			"send LeadBolt OnLeadBoltAdClosed", "wait 1", "screen");
		Assert.Contains("> tap 240 400\n[android] loadAd(YOUR_LEADBOLT_INTERSTITIAL_SECTION_ID, False)", run.Output);
		MatchCollection scores = Regex.Matches(run.Output, "label RightAlignedYellow \"(\\d+)\" at \\(350, 20");
		Assert.Equal(3, scores.Count);
		Assert.Equal(scores[0].Groups[1].Value, scores[1].Groups[1].Value);
		Assert.NotEqual(scores[1].Groups[1].Value, scores[2].Groups[1].Value);
		Assert.DoesNotContain("GamePauseScreen", run.Output);
	}

	// A price comes as "sku~price" with a three-letter currency code at its end, which is cut; a text
	// comes as "sku~text" and is kept whole. Both are saved and shown at once.
	[Fact]
	public void StorePriceAndTextFromThePhone()
	{
		AndroidInterface bridge = Bridges("AndroidInterface").GetComponent<AndroidInterface>();
		bridge.InitStorePrice("heap_of_keys~1.99EUR");
		bridge.InitStoreDesc("heap_of_keys~12 keys, a heap");
		Assert.Equal("1.99", InAppData.HEAP_OF_KEYS_RATE);
		Assert.Equal("12 keys, a heap", InAppData.HEAP_OF_KEYS_DESC);
		Assert.Equal("1.99", PlayerPrefs.GetString("heap_of_keys_RATE"));
		Assert.Equal("Rs.220", InAppData.BOX_OF_KEYS_RATE);
	}

	// "id~true": the phone has it, so it is saved as unlocked; "id~false": the phone lacks it, so one
	// unlocked here is sent again, and one locked here is not. Each of the seven ids has its own flag.
	[Fact]
	public void AchievementsSyncedWithThePhone()
	{
		AndroidInterface bridge = Bridges("AndroidInterface").GetComponent<AndroidInterface>();
		string[] ids = Array.ConvertAll(Array.FindAll(typeof(AndroidInterface).GetFields(), f => f.IsLiteral), f => (string)f.GetValue(null));
		Assert.Equal(7, ids.Length);
		foreach (string id in ids)
		{
			bridge.InitAchievement(id + "~false");
		}
		Assert.Empty(AndroidJavaObject.Calls);
		foreach (string id in ids)
		{
			bridge.InitAchievement(id + "~true");
		}
		Assert.Empty(AndroidJavaObject.Calls);
		PropertyInfo[] flags = Array.FindAll(typeof(PlayerDataFile).GetProperties(), p => p.Name.EndsWith("Unlocked"));
		Assert.Equal(7, flags.Length);
		Assert.All(flags, p => Assert.True((bool)p.GetValue(null)));
		foreach (string id in ids)
		{
			bridge.InitAchievement(id + "~false");
		}
		Assert.Equal(Array.ConvertAll(ids, id => "unlockAchievement(" + id + ")"), AndroidJavaObject.Calls.ToArray());
	}

	// "score~name~rank" fills the leaderboard entry; only a saved high score above the phone's is sent.
	[Fact]
	public void LeaderboardEntryParsedAndOnlyAHigherSavedScoreSent()
	{
		AndroidInterface bridge = Bridges("AndroidInterface").GetComponent<AndroidInterface>();
		PlayerDataFile.HighScore = 500;
		bridge.OnScoreFetched("500~Ann~3");
		bridge.OnScoreFetched("900~Ann~2");
		Assert.Empty(AndroidJavaObject.Calls);
		Assert.Equal(900, AndroidInterface.PLAYER_LB_DATA.score);
		Assert.Equal("Ann", AndroidInterface.PLAYER_LB_DATA.name);
		Assert.Equal("2", AndroidInterface.PLAYER_LB_DATA.rank);
		bridge.OnScoreFetched("499~Ann~4");
		Assert.Equal(new[] { "submitDistanceScore(500)" }, AndroidJavaObject.Calls.ToArray());
	}

	// The key video gives 2 keys once however often the completion comes; the points that follow a video
	// end it without coins; points with no video come from the offer wall and are credited as coins.
	[Fact]
	public void KeyVideoRewardOnceThenOfferWallPointsAsCoins()
	{
		TapjoySample tapjoy = Tapjoy();
		int keys = PlayerDataFile.Keys;
		int coins = PlayerDataFile.Coins;
		TapjoySample.isKeyVideoActivated = true;
		tapjoy.HandleVideoAdStarted();
		tapjoy.HandleVideoAdCompleted();
		tapjoy.HandleVideoAdCompleted();
		Assert.Equal(keys + 2, PlayerDataFile.Keys);
		Assert.True((DateTime.Now - PlayerDataFile.LastKeyVideoTime).TotalMinutes < 1);
		Assert.Equal(2, AndroidJavaObject.Calls.FindAll(c => c == "sendEvent(tapjoy_action, onVideoComplete, 24_Hours_Video)").Count);
		Assert.Single(AndroidJavaObject.Calls.FindAll(c => c == "showAlert(You have earned 2 keys today!!)"));

		tapjoy.HandleTapPointsEarned(10);
		Assert.False(TapjoySample.isKeyVideoActivated);
		Assert.Equal(coins, PlayerDataFile.Coins);
		tapjoy.HandleTapPointsEarned(7);
		Assert.Equal(coins + 7, PlayerDataFile.Coins);
		Assert.Contains("sendEvent(tapjoy_action, tapjoyRewarded, 7)", AndroidJavaObject.Calls);
	}

	// The freebie video's prize by the count of freebies watched: every 25th, 13th, 10th, else the small
	// one, the largest milestone first (50 takes the 25 prize, 130 the 13 prize); each prize drawn at
	// random among its kinds (coins, shields), all of which come up.
	[Fact]
	public void FreebiePrizeMilestones()
	{
		TapjoySample tapjoy = Tapjoy();
		string big = "10000 0|0 20";
		string thirteen = "1001 0|0 10|5001 0";
		string ten = "751 0|0 5|501 0";
		string small = "251 0|0 3|101 0";
		int[] before = { 24, 49, 12, 129, 9, 0 };
		string[] prizes = { big, big, thirteen, thirteen, ten, small };
		for (int i = 0; i < before.Length; i++)
		{
			List<string> kinds = new List<string>(prizes[i].Split('|'));
			for (int tries = 0; kinds.Count > 0 && tries < 100; tries++)
			{
				PlayerDataFile.TotalFreebieClicks = before[i];
				int coins = PlayerDataFile.Coins;
				int shields = PlayerDataFile.ShieldCount;
				TapjoySample.isFreebieVideoActivated = true;
				TapjoySample.isVideoAdCompleted = false;
				tapjoy.HandleVideoAdCompleted();
				string got = (PlayerDataFile.Coins - coins) + " " + (PlayerDataFile.ShieldCount - shields);
				Assert.Contains(got, prizes[i].Split('|'));
				kinds.Remove(got);
				Assert.Equal(before[i] + 1, PlayerDataFile.TotalFreebieClicks);
			}
			Assert.Empty(kinds);
		}
		Assert.True((DateTime.Now - PlayerDataFile.LastFreebieVideoTime).TotalMinutes < 1);
	}

	// Failures (the offer wall's too) and closing views: the loading bar goes off and the video flags are
	// cleared; time comes back unless an advert view is open; a view closed, or the app resumed, after the
	// video completes keeps the flags so that the points are put down to the video.
	[Fact]
	public void FailuresAndClosedViewsClearFlagsAndLoadingBar()
	{
		TapjoySample tapjoy = Tapjoy();
		TapjoySample.isContinueVideoActivated = true;
		Time.timeScale = 0f;
		tapjoy.HandleViewOpened(TapjoyViewType.VIDEO_AD);
		tapjoy.HandleVideoAdFailed();
		Assert.False(TapjoySample.isContinueVideoActivated);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "stopLoadingBar()", "sendEvent(tapjoy_action, onVideoFailed, Continue_Video)", "stopLoadingBar()" }, AndroidJavaObject.Calls.ToArray());

		TapjoySample.isFreebieVideoActivated = true;
		tapjoy.HandleViewClosed(TapjoyViewType.VIDEO_AD);
		Assert.False(TapjoySample.isFreebieVideoActivated);
		tapjoy.HandleGetFullScreenAdFailed();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("stopLoadingBar()", AndroidJavaObject.Calls[AndroidJavaObject.Calls.Count - 1]);

		TapjoySample.isKeyVideoActivated = true;
		tapjoy.HandleGetDisplayAdFailed();
		Assert.False(TapjoySample.isKeyVideoActivated);
		AndroidJavaObject.Calls.Clear();
		tapjoy.HandleShowOffersFailed();
		Assert.Equal(new[] { "stopLoadingBar()" }, AndroidJavaObject.Calls.ToArray());

		TapjoySample.isKeyVideoActivated = true;
		tapjoy.HandleViewOpened(TapjoyViewType.VIDEO_AD);
		tapjoy.HandleVideoAdCompleted();
		tapjoy.HandleViewClosed(TapjoyViewType.VIDEO_AD);
		Assert.True(TapjoySample.isKeyVideoActivated);

		// Back in the game: after a completed video the flags wait for its points once more; else they go.
		AndroidInterface bridge = GameObject.Find("AndroidInterface").GetComponent<AndroidInterface>();
		bridge.OnResume("");
		Assert.True(TapjoySample.isKeyVideoActivated);
		bridge.OnResume("");
		Assert.False(TapjoySample.isKeyVideoActivated);
	}

	// An advert is cached only with the network up and none cached, and shown only once cached; its end,
	// failure or hiding clears both flags.
	[Fact]
	public void AdvertCachedAndShownOnlyWhenItCan()
	{
		LeadBolt ads = Bridges("LeadBolt").GetComponent<LeadBolt>();
		LeadBolt.isAdCached = false;
		LeadBolt.CacheAppAd();
		LeadBolt.ShowAppAd();
		AndroidJavaObject.Answers["isNetworkConnected"] = true;
		LeadBolt.ShowAppAd();
		LeadBolt.CacheAppAd();
		ads.OnLeadBoltAdCached("");
		LeadBolt.CacheAppAd();
		LeadBolt.ShowAppAd();
		Assert.Equal(new[] { "loadAd(YOUR_LEADBOLT_INTERSTITIAL_SECTION_ID, False)", "loadAd(YOUR_LEADBOLT_INTERSTITIAL_SECTION_ID, True)" },
			AndroidJavaObject.Calls.FindAll(c => c.StartsWith("loadAd")).ToArray());

		ads.OnLeadBoltAdLoaded("");
		ads.OnLeadBoltAdFailed("");
		Assert.False(LeadBolt.isAdCached || LeadBolt.isAdLoaded);
		ads.OnLeadBoltAdCached("");
		ads.OnLeadBoltAdLoaded("");
		ads.OnLeadBoltAdFinished("");
		Assert.False(LeadBolt.isAdCached || LeadBolt.isAdLoaded);
		ads.OnLeadBoltAdCached("");
		LeadBolt.HideAd();
		Assert.False(LeadBolt.isAdCached);
	}
}
