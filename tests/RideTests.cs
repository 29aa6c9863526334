// Tap to ride, steering, road and rows, coins, power-ups and the shield, played in the example's scene in this
// process, then the rules they rest on. Random is seeded; rows still come at random lanes, so checks fall in the
// first seconds of a ride, before the first row arrives, or on objects a test lays in the rider's lane itself.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RideTests
{
	// The menu of a fresh level, as after a reload to the menu (events cleared, menu choice 0).
	static void Menu()
	{
		Play.Level();
		UnityEngine.Random.seed = 1;
		Play.Wait(12);
	}

	// A ride just past the tutorial.
	static Character Ride()
	{
		Menu();
		Play.Tap(240, 400);
		Play.Wait(10);
		Play.Tap(240, 400);
		return GameObject.Find("PaajiWithScooter").GetComponent<Character>();
	}

	// A lane object from the game's pool, laid on the road at lane x, that far ahead of the rider.
	static GameObject Put(string name, float x, float ahead)
	{
		GameObject game = GameObject.Find("game");
		GameObject thing = game.GetComponent<ObstaclePooling>().RemoveObstacles(name);
		thing.transform.position = new Vector3(x, thing.transform.position.y, GameObject.Find("PaajiWithScooter").transform.position.z + ahead);
		thing.transform.parent = game.GetComponent<RoadPanning>().road[1].transform;
		return thing;
	}

	// The text of the label drawn at that spot (the HUD's coins: 330, 60).
	static string Label(float x, float y)
	{
		foreach (ScreenItem item in EngineHost.Screen)
		{
			if (item.Kind == "label" && item.Rect.x == x && item.Rect.y == y)
			{
				return item.Text;
			}
		}
		return null;
	}

	static AudioSource Sound(string clip)
	{
		foreach (AudioSource source in GameObject.Find("Sounds").GetComponents<AudioSource>())
		{
			if (source.clip.name == clip)
			{
				return source;
			}
		}
		return null;
	}

	static bool OnRoad(string piece)
	{
		return GameObject.Find("game").GetComponent<RoadPanning>().road.Exists(delegate(GameObject g) { return g.name == piece; });
	}

	static float Swipe(Character rider, float x0, float y0, float x1, float y1)
	{
		EngineHost.Swipe(x0, y0, x1, y1);
		Play.Wait(0.6f);
		return rider.transform.position.x;
	}

	static float Key(Character rider, KeyCode key)
	{
		EngineHost.Key(key);
		Play.Wait(0.5f);
		return rider.transform.position.x;
	}

	// A tap in the menu's middle band sends the logo away and the rider into the officer; the ride starts
	// with the tutorial picture, and the road waits for a touch.
	[Fact]
	public void TapInMenuBandRidesIntoOfficerAndShowsTutorialUntilTouch()
	{
		Menu();
		Transform logo = GameObject.Find("SignalLogoPivot").transform;
		float shown = logo.eulerAngles.z;
		// Below the band (layout y 120 to 712 from the bottom) a tap starts nothing.
		Play.Tap(240, 700);
		Play.Wait(1);
		Assert.Equal(GameEvents.eGameEvents.GameMenu, GameEvents.GetGameState());
		Play.Tap(240, 400);
		Play.Wait(0.6f);
		Assert.Equal(GameEvents.eGameEvents.GameTapped, GameEvents.GetGameState());
		Assert.True(GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName()).GetComponent<Animation>().IsPlaying("wheelie"));
		Assert.Equal(180f, Mathf.Repeat(logo.eulerAngles.z - shown, 360f), 0);
		Assert.Equal(0.3f, GameObject.Find("MenuBottomButtons").transform.position.y, 2);
		Play.Wait(10);
		Assert.Null(GameObject.Find("TrafficPolice"));
		Assert.Equal(GameEvents.eGameEvents.GameTutorialMode, GameEvents.GetGameState());
		Assert.True(Play.Shows("Tutorial") && Play.Shows("HUD_Score"));
		Transform piece = GameObject.Find("game").GetComponent<RoadPanning>().road[0].transform;
		float z = piece.position.z;
		Play.Wait(1);
		Assert.Equal(z, piece.position.z);
		Play.Tap(240, 400);
		Play.Wait(0.2f);
		Assert.Equal(GameEvents.eGameEvents.GameStart, GameEvents.GetGameState());
		Assert.False(Play.Shows("Tutorial"));
		Assert.True(piece.position.z < z);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialMode"));
	}

	// Swipes and arrow keys move the rider between the lanes at x -2.2, 0 and 2.2, and jump and slide.
	[Fact]
	public void SwipesAndArrowKeysChangeLaneJumpAndSlide()
	{
		Character rider = Ride();
		Assert.Equal(-2.2f, Swipe(rider, 315, 400, 165, 400));
		Assert.Equal(0f, Swipe(rider, 165, 400, 315, 400));
		Assert.Equal(2.2f, Key(rider, KeyCode.RightArrow));
		Assert.Equal(0f, Key(rider, KeyCode.LeftArrow));
		Transform model = rider.transform.Find("Chopper");
		Animation clips = model.GetComponent<Animation>();
		EngineHost.Swipe(240, 475, 240, 325);
		Play.Wait(0.5f);
		Assert.True(clips.IsPlaying("jump") && model.position.y > 1f);
		Play.Wait(1.5f);
		Assert.Equal(0f, model.position.y);
		EngineHost.Key(KeyCode.DownArrow);
		Play.Wait(0.2f);
		Assert.True(clips.IsPlaying("slide"));
		Assert.Equal(0.21f, model.Find("Collider").GetComponent<BoxCollider>().size.y);
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
	}

	// Passed pieces go round to the far end with new rows, the pace follows the play time, and the road
	// turns to water and back. Nitro keeps the rider safe through the long ride; the play-time clock is set ahead.
	[Fact]
	public void RoadRecyclesPiecesWithRowsByPlayTimeAndSwitchesToWaterAndBack()
	{
		Character rider = Ride();
		RoadPanning panning = GameObject.Find("game").GetComponent<RoadPanning>();
		GameObject first = panning.road[0];
		Play.Wait(2);
		Assert.Same(first, panning.road[panning.road.Count - 1]);
		Assert.Contains(first.GetComponentsInChildren<Transform>(), delegate(Transform t) { return t.tag == "Obstacles"; });
		Assert.Equal(40f, RoadPanning.speedFactor);
		RoadPanning.time = 80f;
		Play.Wait(2);
		Assert.Equal(45f, RoadPanning.speedFactor);
		Put("Nitro", 0f, 6f);
		RoadPanning.time = 93f;
		Assert.True(Play.Until(delegate { return ObstacleManager.waterRoadMode; }, 15f));
		RoadPanning.time = 190f;
		Put("Nitro", 0f, 6f);
		Assert.True(Play.Until(delegate { return OnRoad("RTWTransitionRoad"); }, 5f));
		Assert.True(Play.Until(delegate { return Character.waterChMode; }, 5f));
		Assert.True(OnRoad("WaterRoad") && rider.waterCharacter.activeSelf && !rider.roadCharacter.activeSelf);
		Assert.True(Play.Until(delegate { return OnRoad("WTRTransitionRoad"); }, 15f));
		Assert.True(Play.Until(delegate { return Character.roadChMode; }, 5f));
		Assert.True(rider.roadCharacter.activeSelf && !rider.waterCharacter.activeSelf);
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
	}

	// CarBehaviour: a car in an outer lane turns only toward the rider's lane or the middle, so with the rider on
	// the far side it keeps its own lane (every outer car went to the middle).
	[Fact]
	public void OuterLaneCarKeepsItsLaneWhenTheRiderIsOnTheFarSide()
	{
		Character rider = Ride();
		Key(rider, KeyCode.RightArrow);
		CarBehaviour car = Put("Car1", -2.2f, 100f).GetComponentInChildren<CarBehaviour>();
		car.area = Enumerations.Area.Left;
		car.speed = 18f;
		Assert.True(Play.Until(delegate { return car.transform.position.z < rider.transform.position.z + 10f; }, 5f));
		Assert.Equal(-2.2f, car.transform.position.x, 2);
	}

	// Each coin met adds to the HUD's session coins and plays the coin sound a step higher: 1, 1.5, 2,
	// 2.5, 3, then 1 again.
	[Fact]
	public void CoinsCountOnHudAndRaiseCoinSoundPitchInSteps()
	{
		Ride();
		Put("CoinLane", 0f, 6f);
		Put("CoinLane", 0f, 26f);
		string pitches = "";
		int coins = 0;
		Play.Until(delegate
		{
			if (PlayerSessionData.SESSION_COINS != coins)
			{
				coins = PlayerSessionData.SESSION_COINS;
				pitches += Sound("Coins").pitch + " ";
			}
			return coins == 10;
		}, 2f);
		Play.Wait(0.1f);
		Assert.Equal("10", Label(330, 60));
		Assert.Equal("1 1.5 2 2.5 3 1 1.5 2 2.5 3 ", pitches);
	}

	// Each power-up shows its HUD bar and does its work: the shocker a super jump, the magnet pulls in the
	// coins of the next lane, nitro a fast ride steered by tilting the phone.
	[Fact]
	public void PowerUpsShowHudBarsAndWork()
	{
		Character rider = Ride();
		Transform model = rider.transform.Find("Chopper");
		Put("Shocker", 0f, 6f);
		Play.Wait(0.5f);
		Assert.True(Play.Shows("JumperBar_Filled") && model.Find("RotateEffects/Shockers3Deffect").gameObject.activeSelf);
		EngineHost.Swipe(240, 475, 240, 325);
		float top = 0f;
		bool super = false;
		Play.Until(delegate
		{
			top = Mathf.Max(top, model.position.y);
			super |= model.GetComponent<Animation>().IsPlaying("superJump");
			return false;
		}, 1.5f);
		Assert.True(super && top > 3.5f);
		Put("Magnet", 0f, 6f);
		Put("CoinLane", 2.2f, 16f);
		Play.Wait(1.5f);
		Assert.True(Play.Shows("MagnetBar_Filled"));
		Assert.Equal("5", Label(330, 60));
		Put("Nitro", 0f, 6f);
		Assert.True(Play.Until(delegate { return Play.Shows("NitroBar_Filled"); }, 1f));
		Assert.Equal(95f, RoadPanning.speedFactor);
		EngineHost.Tilt(-0.5f);
		Play.Wait(0.5f);
		Assert.Equal(-2.2f, rider.transform.position.x);
		EngineHost.Tilt(0.3f);
		Play.Wait(1f);
		EngineHost.Tilt(0f);
		Assert.Equal(2.2f, rider.transform.position.x);
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
	}

	// A double tap uses one saved shield, which takes the next hit; the next shield is ready 5 s after.
	[Fact]
	public void DoubleTapUsesSavedShieldThatAbsorbsHitAndNextComesAfterFiveSeconds()
	{
		Character rider = Ride();
		PlayerDataFile.ShieldCount = 10;
		Play.Wait(0.5f);
		EngineHost.Tap(240, 400);
		EngineHost.Tap(240, 400);
		Play.Wait(0.2f);
		Assert.Equal(9, PlayerDataFile.ShieldCount);
		Assert.True(Play.Shows("ShieldBar_Filled") && Play.Shows("HUD_Shield"));
		Assert.Equal("9", Label(50, 705));
		Put("Barrier", 0f, 4f);
		Assert.True(Play.Until(delegate { return !Play.Shows("ShieldBar_Filled"); }, 1f));
		Assert.True(GameObject.Find("Main Camera/Puff").GetComponent<ParticleSystem>().isPlaying);
		Play.Wait(4.5f);
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
		EngineHost.Key(KeyCode.Space);
		Play.Wait(0.1f);
		Assert.Equal(9, PlayerDataFile.ShieldCount);
		Play.Wait(0.8f);
		EngineHost.Key(KeyCode.Space);
		Play.Wait(0.1f);
		Assert.Equal(8, PlayerDataFile.ShieldCount);
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
	}

	// Inputprocessor and Character: a drag steers only past 5 px a frame, along its larger axis; no lane lies
	// beyond -2.2 or 2.2; two taps 0.4 s apart are no double tap.
	[Fact]
	public void SwipesSteerPastFivePixelsAFrameAlongLargerAxisWithinTheLanes()
	{
		Character rider = Ride();
		PlayerDataFile.ShieldCount = 10;
		Play.Wait(0.3f);
		EngineHost.Tap(240, 400);
		Play.Wait(0.4f);
		EngineHost.Tap(240, 400);
		Play.Wait(0.2f);
		Assert.Equal(10, PlayerDataFile.ShieldCount);
		Assert.Equal(0f, Swipe(rider, 240, 400, 220, 400));
		Assert.Equal(-2.2f, Swipe(rider, 240, 400, 216, 400));
		Assert.Equal(-2.2f, Swipe(rider, 315, 400, 165, 400));
		Assert.Equal(Enumerations.Area.Left, rider.characterArea);
		Assert.Equal(0f, Swipe(rider, 200, 420, 300, 360));
		Assert.Equal(2.2f, Key(rider, KeyCode.RightArrow));
		Assert.Equal(2.2f, Key(rider, KeyCode.RightArrow));
		Assert.Equal(Enumerations.Area.Right, rider.characterArea);
		EngineHost.Swipe(240, 475, 260, 325);
		Play.Wait(0.3f);
		Assert.True(rider.transform.Find("Chopper").position.y > 0.5f);
		Assert.Equal(2.2f, rider.transform.position.x);
		Assert.Equal(Enumerations.CharacterState.Moving, rider.state);
	}

	// Character: Space uses no shield when none is saved, nor a second one while a shield is on.
	[Fact]
	public void SpaceUsesNoShieldWhenNoneSavedOrOneIsOn()
	{
		Ride();
		PlayerDataFile.ShieldCount = 0;
		Play.Wait(0.3f);
		EngineHost.Key(KeyCode.Space);
		Play.Wait(0.2f);
		Assert.False(Play.Shows("ShieldBar_Filled"));
		Assert.Equal(0, PlayerDataFile.ShieldCount);
		PlayerDataFile.ShieldCount = 2;
		EngineHost.Key(KeyCode.Space);
		Play.Wait(0.2f);
		Assert.True(Play.Shows("ShieldBar_Filled"));
		EngineHost.Key(KeyCode.Space);
		Play.Wait(0.2f);
		Assert.Equal(1, PlayerDataFile.ShieldCount);
	}

	// PowerUp: nitro, magnet and shocker bars last 25 s and 5 s more for each level of their own upgrade, the
	// shield 30 s (ResetSteps is what a purchase calls).
	[Fact]
	public void PowerUpBarsLastFiveSecondsLongerPerUpgradeLevel()
	{
		Play.OwnProfile();
		Type powerUp = typeof(Character).Assembly.GetType("PowerUp");
		Array bars = (Array)powerUp.GetField("progressBars").GetValue(null);
		PropertyInfo limit = powerUp.GetProperty("TimeLimit");
		MethodInfo resetSteps = powerUp.GetMethod("ResetSteps");
		for (int level = 0; level <= 5; level++)
		{
			PlayerDataFile.NitroLevel = level;
			PlayerDataFile.MagnetLevel = (level + 2) % 6;
			PlayerDataFile.ShockerLevel = (level + 4) % 6;
			resetSteps.Invoke(null, null);
			Assert.Equal(25 + 5 * level, limit.GetValue(bars.GetValue(0)));
			Assert.Equal(25 + 5 * ((level + 2) % 6), limit.GetValue(bars.GetValue(1)));
			Assert.Equal(25 + 5 * ((level + 4) % 6), limit.GetValue(bars.GetValue(2)));
			Assert.Equal(30, limit.GetValue(bars.GetValue(3)));
		}
		// The bars are static: leave them at level 0 for the tests after this one.
		PlayerDataFile.NitroLevel = PlayerDataFile.MagnetLevel = PlayerDataFile.ShockerLevel = 0;
		resetSteps.Invoke(null, null);
	}

	// Every lane that the rows ask for, on the road and on water, in each time band, is a prefab
	// ("WaterCoinlane" loaded nothing, and placing the row threw).
	[Fact]
	public void EveryLaneTheRowsAskForIsAPrefab()
	{
		Menu();
		ObstacleManager rows = GameObject.Find("game").GetComponent<ObstacleManager>();
		foreach (bool water in new[] { false, true })
		{
			foreach (float time in new[] { 10f, 110f, 400f, 610f, 800f, 1010f })
			{
				for (int i = 0; i < 20; i++)
				{
					ObstacleManager.waterRoadMode = water;
					RoadPanning.time = time;
					ObstacleManager.patternList.Clear();
					rows.GeneratePatternThroughTime(null, 1);
					foreach (Patterns row in ObstacleManager.patternList)
					{
						foreach (string lane in new[] { row.Left, row.Center, row.Right })
						{
							Assert.True(lane == null || lane == "Empty" || Resources.Load(lane) != null, lane);
						}
					}
				}
			}
		}
	}

	// ObstacleManager.GetPowerUp: the 22nd row gets its power-up also when the kind drawn first is at its repeat
	// limit and the draw is made again (the first draw then wrote "Empty" over it).
	[Fact]
	public void TwentySecondRowGetsAPowerUpWhenTheFirstDrawIsAtItsLimit()
	{
		Menu();
		ObstacleManager rows = GameObject.Find("game").GetComponent<ObstacleManager>();
		MethodInfo getPowerUp = typeof(ObstacleManager).GetMethod("GetPowerUp", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo rowCount = typeof(ObstacleManager).GetField("patternCount", BindingFlags.NonPublic | BindingFlags.Static);
		FieldInfo nitroNo = typeof(ObstacleManager).GetField("nitroNo", BindingFlags.NonPublic | BindingFlags.Instance);
		ObstacleManager.waterRoadMode = ObstacleManager.policeMode = false;
		for (int i = 0; i < 30; i++)
		{
			rowCount.SetValue(null, 21);
			nitroNo.SetValue(rows, 1);
			Patterns row = new Patterns("Empty", "Empty", "Empty");
			getPowerUp.Invoke(rows, new object[] { row });
			Assert.NotEqual("Empty", row.Left);
		}
	}

	// Past five minutes each time band's new draw fills the queue (a draw of 5 left it empty and
	// the row placer refilled it without end), and each band sets its pace.
	[Fact]
	public void TimeBandDrawsPastFiveMinutesFillTheQueueAndSetThePace()
	{
		Menu();
		ObstacleManager rows = GameObject.Find("game").GetComponent<ObstacleManager>();
		float[] times = { 10f, 110f, 400f, 610f, 800f };
		float[] speeds = { 40f, 45f, 50f, 55f, 60f };
		for (int i = 0; i < 300; i++)
		{
			int band = i < 2 ? i : 2 + i % 3;
			RoadPanning.time = times[band];
			rows.GeneratePatternThroughTime(null, 1);
			Assert.NotEmpty(ObstacleManager.patternList);
			Assert.Equal(speeds[band], ObstacleManager.Speed);
		}
	}
}
