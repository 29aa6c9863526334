// Crash and game over, continue, pause and after the ride, and the rules they rest on:
// CollisionProcessor's crash and shield branches, the continue offer's key price and refusal, the pause
// panel's switches, ScoreCalculator's tally, the reload onto each screen, and the power-up bars at a crash.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameOverTests
{
	// The level on a fresh profile, as after a reload to the menu (the last scene's listeners dropped), from the
	// menu to the first ride's tutorial picture; the rows come from a fixed seed (riding straight on, the rider
	// crashes 6 to 10 s into the ride).
	public static Character ToTutorial()
	{
		Play.Level();
		UnityEngine.Random.seed = 7;
		Play.Wait(12);
		Play.Tap(240, 400);
		Play.Wait(10);
		return GameObject.Find("PaajiWithScooter").GetComponent<Character>();
	}

	// A ride just past the tutorial.
	public static Character Ride()
	{
		Character rider = ToTutorial();
		Play.Tap(240, 400);
		return rider;
	}

	// Frames until the screen shows this style, texture or text.
	public static bool WaitFor(string style, float seconds)
	{
		return Play.Until(delegate { return Play.Shows(style); }, seconds);
	}

	// The text of the label of this style drawn at this x.
	static string Label(string style, float x)
	{
		foreach (ScreenItem item in EngineHost.Screen)
		{
			if (item.Style == style && item.Rect.x == x)
			{
				return item.Text;
			}
		}
		return null;
	}

	// A copy of a prefab of the example's scene, named as the pools name it, where the rider is: the rider
	// meets it on the next frame.
	public static GameObject AtRider(string prefab, Character rider)
	{
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), rider.transform.position, Quaternion.identity);
		copy.name = prefab;
		return copy;
	}

	// The HUD's score in a printed screen.
	static int Score(string screen)
	{
		return int.Parse(Regex.Match(screen, "RightAlignedYellow \"(\\d+)\" at \\(350, 20").Groups[1].Value);
	}

	// Riding straight on, the rider crashes; the continue offer (1 key, the 5 keys owned) follows; when
	// it runs out the tally shows the score, saved as the high score and sent to the leaderboard, and the
	// coins total, saved.
	[Fact]
	public void CrashBringsTheContinueOfferThenTheTallySavesAndSendsTheScore()
	{
		Play.Run run = Play.Example([.. Play.Ride, "wait 14", "screen", "wait 20", "screen"]);
		string[] screens = run.Output.Split("> screen");
		Assert.Contains("box Board_Continue", screens[1]);
		Assert.Contains("label MiddleAlignedWhite54 \"1\" at (370", screens[1]);
		Assert.Contains("label MiddleAlignedWhite54 \"5\" at (200", screens[1]);
		Assert.Contains("button UseButton", screens[1]);
		string score = run.Saved("HIGH_SCORE");
		Assert.Contains("box BG_GameOver", screens[2]);
		Assert.Contains("label MiddleAlignedWhite54 \"" + score + "\" at (150, 360", screens[2]);
		Assert.Contains("label MiddleAlignedBlack \"" + run.Saved("COINS") + "\" at (295, 30", screens[2]);
		Assert.Contains("[android] submitDistanceScore(" + score + ")", run.Output);
	}

	// "Use keys" on the offer takes the key it costs and the ride goes on: HUD back, score growing.
	[Fact]
	public void UseKeysTakesTheKeyAndTheRideGoesOn()
	{
		Play.Run run = Play.Example([.. Play.Ride, "wait 14", "tap 401 527", "wait 1", "screen", "wait 1", "screen"]);
		string[] screens = run.Output.Split("> screen");
		Assert.Equal("4", run.Saved("KEYS"));
		Assert.Contains("button Pause_Button", screens[1]);
		Assert.True(Score(screens[2]) > Score(screens[1]));
	}

	// Escape while riding opens the pause panel with its switches; Resume counts 3, 2, 1 in real
	// seconds (the game's time stands still) and the ride goes on.
	[Fact]
	public void PausePanelThenThreeTwoOneAndTheRideGoesOn()
	{
		Play.Run run = Play.Example([.. Play.Ride, "wait 1", "key Escape", "wait 1", "screen", "tap 240 524", "wait 0.5", "screen",
			"wait 1", "screen", "wait 1", "screen", "wait 1", "screen"]);
		string[] screens = run.Output.Split("> screen");
		Assert.Contains("button Pause_SFX_On", screens[1]);
		Assert.Contains("button Pause_Music_On", screens[1]);
		Assert.Contains("box Pause_3", screens[2]);
		Assert.Contains("box Pause_2", screens[3]);
		Assert.Contains("box Pause_1", screens[4]);
		Assert.Contains("button Pause_Button", screens[5]);
	}

	// "Ride again" on the tally reloads the level straight into a ride (no menu, no tutorial), and the
	// bridges that outlive the reload are not made again.
	[Fact]
	public void RideAgainReloadsStraightIntoARide()
	{
		Play.Run run = Play.Example([.. Play.Ride, "wait 28", "tap 240 680", "wait 4", "screen"]);
		string screen = run.Output.Substring(run.Output.LastIndexOf("> screen"));
		Assert.Contains("button Pause_Button", screen);
		Assert.DoesNotContain("Tutorial", screen);
		Assert.Single(Regex.Matches(run.Output, "sendView\\(MainMenuScreen\\)"));
		Assert.Single(Regex.Matches(run.Output, "SetCallbackHandler"));
	}

	// CollisionProcessor: a hit with the shield on is absorbed (the shield goes, the rider rides on), nitro
	// passes through, and with neither the rider dies, the clip picked by the obstacle's tag, and the pause
	// button goes; the offer comes 2 s later.
	[Fact]
	public void HitsKillByTheirTagUnlessTheShieldOrNitroTakesThem()
	{
		Character rider = Ride();
		PlayerDataFile.ShieldCount = 2;
		EngineHost.Key(KeyCode.Space);
		Play.Wait(0.5f);
		Assert.True(Play.Shows("ShieldBar_Filled"));
		GameObject barrier = AtRider("Barrier", rider);
		Play.Wait(0.2f);
		UnityEngine.Object.Destroy(barrier);
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
		Assert.False(Play.Shows("ShieldBar_Filled"));
		Assert.Equal(1, PlayerDataFile.ShieldCount);

		AtRider("Nitro", rider);
		Play.Wait(0.2f);
		Assert.True(Play.Shows("NitroBar_Filled"));
		AtRider("Barrier", rider);
		Play.Wait(0.2f);
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);

		rider = Ride();
		AtRider("StopBoard", rider);
		Play.Wait(0.2f);
		Assert.Equal(Enumerations.CharacterState.Dead, rider.state);
		Assert.True(rider.anim.IsPlaying("crashToScreen"));
		Assert.False(Play.Shows("Pause_Button"));
		Play.Wait(1.6f);
		Assert.False(Play.Shows("Board_Continue"));
		Assert.True(WaitFor("Board_Continue", 0.5f));
	}

	// Dying with the magnet and shocker bars on throws nothing and switches every bar and its
	// effect off, so none is left on into a continue.
	[Fact]
	public void DyingWithMagnetAndShockerOnSwitchesEveryBarOff()
	{
		Character rider = Ride();
		PlayerDataFile.Keys = 1;
		AtRider("Magnet", rider);
		AtRider("Shocker", rider);
		Play.Wait(0.2f);
		Assert.True(Play.Shows("MagnetBar_Filled") && Play.Shows("JumperBar_Filled"));
		GameObject barrier = AtRider("Barrier", rider);
		Assert.True(WaitFor("Board_Continue", 3));
		UnityEngine.Object.Destroy(barrier);
		Play.Tap(401, 527);
		Play.Wait(0.5f);
		Assert.Empty(EngineHost.Errors);
		Assert.True(Play.Shows("Pause_Button"));
		Assert.False(Play.Shows("MagnetBar_Filled") || Play.Shows("JumperBar_Filled"));
		Assert.False(EngineHost.FindAny("PaajiWithScooter/Chopper/RotateEffects/Shockers3Deffect").activeSelf);
	}

	// ScoreCalculator: coins picked before a continue are credited once; the tally starts
	// from the coins saved before the ride, then drains the ride's coins into the total and 10 points each into
	// the score, which is saved as the high score and sent to the leaderboard.
	[Fact]
	public void TallyAfterAContinueCreditsTheRidesCoinsOnce()
	{
		Character rider = Ride();
		PlayerDataFile.Coins = 100;
		PlayerDataFile.Keys = 1;
		for (int i = 0; i < 3; i++)
		{
			AtRider("CoinLane", rider);
		}
		GameObject barrier = AtRider("Barrier", rider);
		Assert.True(WaitFor("Board_Continue", 3));
		UnityEngine.Object.Destroy(barrier);
		Assert.Equal(3, PlayerSessionData.SESSION_COINS);
		Play.Tap(401, 527);
		Assert.True(WaitFor("Board_Continue", 60));
		Assert.True(WaitFor("BG_GameOver", 11));
		Assert.Equal("100", Label("MiddleAlignedBlack", 295));
		Play.Wait(6);
		int coins = PlayerSessionData.SESSION_COINS;
		int score = PlayerSessionData.SESSION_SCORE + 10 * coins;
		Assert.Equal("" + score, Label("MiddleAlignedWhite54", 150));
		Assert.Equal("" + (100 + coins), Label("MiddleAlignedBlack", 295));
		Assert.Equal(100 + coins, PlayerDataFile.Coins);
		Assert.Equal(score, PlayerDataFile.HighScore);
		Assert.Contains("submitDistanceScore(" + score + ")", AndroidJavaObject.Calls);
	}

	// The continue offer: each continue costs a key more; "use keys" when short keeps the keys, holds the offer
	// and alerts the phone, whose OK lets the offer run out into the tally, whose lower score leaves the best
	// saved and in the session.
	[Fact]
	public void EachContinueCostsAKeyMoreAndShortKeysAreRefused()
	{
		Ride();
		PlayerDataFile.Keys = 2;
		PlayerDataFile.HighScore = 1000000;
		Assert.True(WaitFor("Board_Continue", 30));
		Assert.Equal("1", Label("MiddleAlignedWhite54", 370));
		Play.Tap(401, 527);
		Assert.Equal(1, PlayerDataFile.Keys);
		Assert.True(WaitFor("Board_Continue", 60));
		Assert.Equal("2", Label("MiddleAlignedWhite54", 370));
		Play.Tap(401, 527);
		Play.Wait(12);
		Assert.True(Play.Shows("Board_Continue"));
		Assert.Equal(1, PlayerDataFile.Keys);
		Assert.Contains("showAlertDialogWithOneButton(_You do not have enough Keys._Ok_OnOkKeyNotEnough)", AndroidJavaObject.Calls);
		GameObject.Find("AndroidInterface").SendMessage("OnOkKeyNotEnough");
		Assert.True(WaitFor("BG_GameOver", 11));
		Assert.Equal(1000000, PlayerDataFile.HighScore);
		Assert.Equal(1000000, PlayerSessionData.HIGH_SCORE);
	}

	// The pause panel's switches save sound and music off and on again, their faces following; Escape on the
	// panel starts the countdown too.
	[Fact]
	public void PauseSwitchesSaveSoundAndMusicAndEscapeResumes()
	{
		Ride();
		EngineHost.Key(KeyCode.Escape);
		Play.Wait(1);
		Play.Tap(240, 260);
		Play.Tap(240, 348);
		Assert.True(PlayerDataFile.IsSFXOff && PlayerDataFile.IsMusicOff);
		Assert.True(Play.Shows("Pause_SFX_Off") && Play.Shows("Pause_Music_Off"));
		Play.Tap(240, 260);
		Play.Tap(240, 348);
		Assert.False(PlayerDataFile.IsSFXOff || PlayerDataFile.IsMusicOff);
		Assert.True(Play.Shows("Pause_SFX_On") && Play.Shows("Pause_Music_On"));
		EngineHost.Key(KeyCode.Escape);
		Assert.True(WaitFor("Pause_3", 0.5f));
		Assert.True(WaitFor("Pause_Button", 4));
	}

	// The rider takes lane input only while a ride runs (state GameStart), not while the tutorial
	// picture holds the ride, and the pause button shows while it rides, not once it crashed.
	[Fact]
	public void RiderMovesOnlyWhileARideRunsAndThePauseButtonOnlyWhileRiding()
	{
		Character rider = ToTutorial();
		float x = rider.transform.position.x;
		EngineHost.Key(KeyCode.LeftArrow);
		Play.Wait(1);
		Assert.Equal(x, rider.transform.position.x);
		Play.Tap(240, 400);
		Play.Wait(1);
		Assert.Equal(-2.2f, rider.transform.position.x, 3);
		Assert.True(Play.Shows("Pause_Button"));
		AtRider("Barrier", rider);
		Play.Wait(0.2f);
		Assert.False(Play.Shows("Pause_Button"));
	}

	// MainMenu.reloadLevel: from the tally, Upgrades, Store, Ride again and Menu each reload the level onto
	// their screen, and the bridges that outlive reloads stay single.
	[Fact]
	public void TallyButtonsReloadOntoTheirScreensWithTheBridgesKeptSingle()
	{
		Ride();
		Assert.True(WaitFor("BG_GameOver", 30));
		Play.Tap(240, 758);
		Assert.True(WaitFor("BG_Upgrades", 1));
		EngineHost.Key(KeyCode.Escape);
		Play.Wait(2);
		Play.Tap(240, 400);
		Assert.True(WaitFor("BG_GameOver", 60));
		Play.Tap(397, 750);
		Assert.True(WaitFor("BG_Store", 1));
		EngineHost.Key(KeyCode.Escape);
		Play.Wait(2);
		Play.Tap(240, 400);
		Assert.True(WaitFor("BG_GameOver", 60));
		Play.Tap(240, 680);
		Assert.True(WaitFor("Pause_Button", 15));
		Assert.True(WaitFor("BG_GameOver", 60));
		Play.Tap(82, 756);
		Assert.True(WaitFor("HelpButton", 3));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AndroidInterface)));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(TapjoySample)));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(LeadBolt)));
	}
}
