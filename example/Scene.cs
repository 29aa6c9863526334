// The host's part: level 0 and the prefabs that Resources.Load asks for, built in code as Unity's scene and
// prefab files would hold them. No game logic: objects, the game's scripts with their inspector values,
// colliders, clip names and lengths, sound and style names. Art, fonts and sounds are blank placeholders.
using UnityEngine;
using Enumerations;

public static class Scene
{
	// One rider per id, in CharacterChanger.GetPlayerName order.
	static readonly string[] Riders = { "Chopper", "Bella", "Mario", "Jack", "Hippie", "Julia", "LittleGirls", "Sporty" };

	// ObstacleManager and GenerateRoad lay rows over 63.3 units of road: a piece's EndRoad is that far on.
	const float PieceLength = 63.3f;

	// Every custom style the game's GUI names (MainMenu, PowerUp's bars).
	static readonly string[] Styles =
	{
		"MiddleAlignedBlack", "MiddleAlignedWhite", "MiddleAlignedWhite54", "MiddleAlignedYellow", "RightAlignedYellow",
		"UpperLeftAligned", "Pause_1", "Pause_2", "Pause_3", "Pause_BG1", "Pause_BG2", "Pause_Button", "Pause_Home",
		"Pause_Resume", "Pause_SFX_On", "Pause_SFX_Off", "Pause_Music_On", "Pause_Music_Off", "HUD_Shield", "HUD_Score",
		"HUD_Coin", "HUD_Multiplier", "NitroBar_Filled", "NitroBar_Progress", "MagnetBar_Filled", "JumperBar_Filled",
		"JumperBar_Progress", "ShieldBar_Filled", "ShieldBar_Progress", "BG_GameOver", "Board_Continue", "MenuAlpha",
		"RideAgain", "UseButton", "BuyButton", "Menu", "Push", "Store", "earnCoins", "BG_Character", "Key_Bought",
		"Key_Equipped", "Key_Buy", "BG_Store", "Store_coinStack", "Store_coinPile", "Store_coinBag", "Store_coinChest",
		"Store_coinVault", "Store_keyBunch", "Store_keyHeap", "Store_keyBox", "BG_HelpMenu", "Help1Screen",
		"Help2Screen", "Help3Screen", "BG_Upgrades", "Board_Shield", "Board_Nitro", "Board_Magnet", "Board_Shocker",
		"UpgradeFull", "LightOn", "LightOff", "BG_FreeCoins", "Board_Keys", "Key_Board_Keys", "Board_Freebies",
		"Freebie_Board_Freebies", "Board_TapJoy", "Board_FBLike", "GetButton", "GetButtonPressed", "TopButtonsBG",
		"HelpButton", "TrophyButton", "MoreGames", "UpdatedBG"
	};

	public static void Register()
	{
		EngineHost.RegisterLevel(0, BuildLevel);

		// The bridges that outlive reloads; the phone answers to these object names.
		GameObject bridges = Prefab("NotDestructible");
		Obj("AndroidInterface", bridges).AddComponent<AndroidInterface>();
		Obj("TapjoyPlugin", bridges).AddComponent<TapjoySample>();
		Obj("LeadBolt", bridges).AddComponent<LeadBolt>();

		foreach (string rider in Riders)
		{
			Rider(Prefab("Characters/" + rider), false);
			Rider(Prefab("Characters/" + rider + "JetSki"), true);
		}

		foreach (string piece in new[] { "FinalRoad", "HammerJackRoad", "WaterRoad", "RTWTransitionRoad", "WTRTransitionRoad" })
		{
			Piece(Prefab(piece));
		}

		Prefab("ObstaclePosition");
		GameObject bus = Hazard(Lane("Bus"), "Bus", "Crash", 2f, 3.5f, 10f, 0f);
		bus.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		bus.AddComponent<BusBehaviour>();
		foreach (string car in new[] { "Car1", "Car2", "Car3" })
		{
			Car(Lane(car), false);
		}
		Coins(Car(Lane("CoinLaneCar1"), true), 1, 2f, 1.2f);
		Hazard(Lane("Barrier"), "Barrier", "Crash", 2f, 0.9f, 2.5f, 0f);
		Hazard(Lane("StopBoard"), "StopBoard", "CrashToScreen", 2f, 1.8f, 2.5f, 0.6f);
		Hazard(Lane("RetractableBarrier"), "RetractableBarrier", "Crash", 7f, 0.9f, 2.5f, 0f);
		Hazard(Lane("BeamBarrier"), "BeamBarrier", "CrashToScreen", 7f, 1.8f, 2.5f, 0.6f);
		Hazard(Lane("Bulldozer"), "Bulldozer", "Crash", 3.6f, 3f, 5f, 0f);
		Coins(Lane("CoinLane"), 5, 0.7f, 1.2f);
		Coins(Lane("WaterCoinLane"), 5, -1f, 5f);
		Hazard(Lane("Beacon"), "Beacon", "Crash", 2f, 5f, 2.5f, -3.5f);
		Hazard(Lane("LeftGate_1", -1.1f), "Gate", "Crash", 3.6f, 5f, 2.5f, -3.5f);
		Hazard(Lane("RightGate_1", 1.1f), "Gate", "Crash", 3.6f, 5f, 2.5f, -3.5f);
		Hazard(Lane("LeftGate_2", -2.2f), "Gate", "Crash", 2f, 5f, 2.5f, -3.5f);

		GameObject zone = Lane("PoliceZone");
		zone.AddComponent<PoliceGeneration>();
		Trigger(zone, 8f, 6f, 4f, -1f);
		foreach (string powerUp in new[] { "Magnet", "Nitro", "Shocker", "WaterMagnet", "WaterShocker" })
		{
			GameObject p = Lane(powerUp);
			p.AddComponent<Renderer>();
			p.AddComponent<PowerUpCollider>();
			bool water = powerUp.StartsWith("Water");
			Trigger(p, 1.5f, water ? 5f : 1.5f, 2.5f, water ? -1f : 0.75f);
		}
	}

	static void BuildLevel()
	{
		Sounds(Obj("Music"), "Theme:60:loop").AddComponent<GamePlayMusic>();
		Sounds(Obj("Sounds"), "Death:1.5", "Police:3", "PoliceBike:2", "Water:2", "Coins:0.3", "PowerUps:1", "playerselect:0.5").AddComponent<GamePlaySounds>();

		GameObject menu = Obj("MenuItems");
		MainMenu mainMenu = menu.AddComponent<MainMenu>();
		menu.AddComponent<ScoreCalculator>();
		mainMenu.customSkin = Skin("MenuSkin", Styles);
		mainMenu.buttonsTextures = new Texture[] { Tex("LeaderBoardPressed"), Tex("LeaderBoard"), Tex("MePressed"), Tex("Me"), Tex("ShopPressed"), Tex("Shop") };
		// One font per DisplayMetricsUtil.ResolutionType, smallest first.
		mainMenu.smallFonts = new Font[] { new Font("SmallFontSmall"), new Font("SmallFontMedium"), new Font("SmallFontLarge") };
		mainMenu.largeFonts = new Font[] { new Font("LargeFontSmall"), new Font("LargeFontMedium"), new Font("LargeFontLarge") };
		mainMenu.mainScreenTex = Tex("MainScreen");
		mainMenu.loader = Tex("Loader");
		mainMenu.loadingFill = Tex("LoadingFill");
		mainMenu.companyLogo = Tex("CompanyLogo");

		// The rider stands at MainMenu.setPlayersPosition's spot; after the tap MenuTrafficMovement drives it on
		// along +z into the traffic officer.
		GameObject rider = Obj("PaajiWithScooter", null, -0.3604716f, 0f, -10f);
		GameObject road = Rider(Obj("Chopper", rider), false);
		GameObject water = Rider(Obj("ChopperJetSki", rider), true);
		GameObject focus = Obj("CameraFocus", rider, 0f, 1f, 2.5f);
		GameObject changing = Obj("ChangingEffect", rider);
		changing.AddComponent<ParticleSystem>();
		GameObject surface = Obj("WaterSurface", rider, 0f, -2.93f, 0f);
		surface.AddComponent<Renderer>();
		GameObject splash = Obj("Splash", surface, 0f, 0f, -0.5f);
		splash.tag = "Splash";
		splash.AddComponent<ParticleSystem>();
		splash.AddComponent<Renderer>();
		surface.AddComponent<WaterEffectActivation>();
		// CharacterChanger starts first: its PowerUp.ResetPowerUps finds the water rider's effects before
		// Character.Start switches that rider off.
		rider.AddComponent<CharacterChanger>();
		Character character = rider.AddComponent<Character>();
		character.anim = road.GetComponent<Animation>();
		character.character = character.roadCharacter = road;
		character.collider = character.roadCollider = road.transform.Find("Collider").gameObject;
		character.rigid = character.roadRigid = road.GetComponent<Rigidbody>();
		character.roadRotatingEffect = road.transform.Find("RotateEffects").gameObject;
		character.waterCharacter = water;
		character.waterCollider = water.transform.Find("Collider").gameObject;
		character.waterRigid = water.GetComponent<Rigidbody>();
		character.waterRotatingEffect = water.transform.Find("RotateEffects").gameObject;
		character.waterWave = water.transform.Find("waterWaveParent").gameObject;
		character.cameraFocus = focus;
		character.changingEffect = changing;
		rider.AddComponent<Inputprocessor>();
		MenuTrafficMovement traffic = rider.AddComponent<MenuTrafficMovement>();

		GameObject camera = Obj("Main Camera", null, 0f, 1.6f, -16f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Obj("Puff", camera).AddComponent<ParticleSystem>();
		GameObject menuTarget = Obj("CamTargetMenu", null, 0f, 1.6f, -16f);
		CameraControling cameraControl = camera.AddComponent<CameraControling>();
		cameraControl.targetedGameObjInNormal = focus;
		cameraControl.targetedGameObjInMenu = menuTarget;
		cameraControl.distance = 14.5f;
		cameraControl.height = 2.7f;
		cameraControl.fieldOfView = 30f;

		// The officer stands in the rider's way at the crossing; the menu cars cross in front of him.
		GameObject officer = Obj("TrafficPolice", null, 0f, 0f, 3f);
		officer.AddComponent<Renderer>();
		traffic.trafficPoliceAnimation = Clips(officer, "idle:2:loop", "switching:1", "idleSwap:2:loop", "switchingSwap:1", "stoping:1:loop", "falling:1");
		Trigger(officer, 3f, 3f, 1f, 1.5f);
		officer.AddComponent<TrafficPoliceTrigger>();
		traffic.cars = new GameObject[] { Obj("MenuCar1", null, 5f, 0f, 0f), Obj("MenuCar2", null, -5f, 0f, 0f) };
		traffic.cars[0].transform.eulerAngles = new Vector3(0f, 270f, 0f);
		traffic.cars[1].transform.eulerAngles = new Vector3(0f, 90f, 0f);
		traffic.cars[0].AddComponent<Renderer>();
		traffic.cars[1].AddComponent<Renderer>();
		traffic.CarOneTextures = new Texture[] { Tex("CarOneRed"), Tex("CarOneBlue") };
		traffic.CarTwoTextures = new Texture[] { Tex("CarTwoYellow"), Tex("CarTwoGreen") };

		GameObject game = Obj("game");
		RoadPanning panning = game.AddComponent<RoadPanning>();
		for (int i = 0; i < 5; i++)
		{
			panning.road.Add(Piece(Obj("FinalRoad", game, 0f, 0f, -40f + PieceLength * i)));
		}
		panning.camera = camera;
		panning.tutTex = Tex("Tutorial");
		panning.tiltMob = Tex("TiltMobile");
		panning.policeTex = Tex("PoliceTutorial");
		game.AddComponent<RoadPooling>().parentObject = game;
		game.AddComponent<ObstacleManager>();
		game.AddComponent<ObstaclePooling>().parentObject = game;

		// Bikes face the rider (yaw 180) and come down the side lanes.
		GameObject police = Obj("Police");
		PoliceManager policeManager = police.AddComponent<PoliceManager>();
		string[] bike = { "idleLeft:1:loop", "idleRight:1:loop", "attackLeft:0.6", "attackRight:0.6" };
		policeManager.leftPoliceScript = Chaser(Obj("LeftBike", police, -2.2f, 0f, -20f), bike).AddComponent<PolicePunchingBehaviour>();
		policeManager.rightPoliceScript = Chaser(Obj("RightBike", police, 2.2f, 0f, -20f), bike).AddComponent<PolicePunchingBehaviour>();

		GUISkin warning = Skin("CopVanSkin", new[] { "WarningLightOne", "WarningLightTwo" });
		GameObject vans = Obj("Van");
		CopVanManager vanManager = vans.AddComponent<CopVanManager>();
		vanManager.loop = 1;
		vanManager.leftVanScript = CopVan(vans, "LeftVan", Area.Left, warning);
		vanManager.centerVanScript = CopVan(vans, "CenterVan", Area.Mid, warning);
		vanManager.rightVanScript = CopVan(vans, "RightVan", Area.Right, warning);

		GameObject boats = Obj("WaterBoat");
		PoliceBoatManager boatManager = boats.AddComponent<PoliceBoatManager>();
		boatManager.loop = 1;
		boatManager.leftVanScript = Boat(boats, "LeftBoat", Area.Left, warning);
		boatManager.centerVanScript = Boat(boats, "CenterBoat", Area.Mid, warning);
		boatManager.rightVanScript = Boat(boats, "RightBoat", Area.Right, warning);

		GameObject divers = Obj("Divers");
		DiverManager diverManager = divers.AddComponent<DiverManager>();
		diverManager.leftPoliceScript = Diver(Obj("LeftDiver", divers, -2.2f, -3f, -100f));
		diverManager.rightPoliceScript = Diver(Obj("RightDiver", divers, 2.2f, -3f, -100f));

		Obj("Trucks").AddComponent<TruckPooling>();

		// The rider tray of the rider screen: one child per id, 45 degrees apart, as MainMenu turns it.
		GameObject tray = Obj("RotationTray", null, 0f, 0f, -6f);
		for (int i = 0; i < Riders.Length; i++)
		{
			float angle = i * Mathf.PI / 4f;
			GameObject seat = Obj((i + 1) + "_" + Riders[i], tray, 1.5f * Mathf.Sin(angle), 0f, 1.5f * Mathf.Cos(angle));
			seat.AddComponent<Renderer>();
			Obj("SparklingEffect", seat).AddComponent<ParticleEmitter>().emit = false;
		}

		Obj("HighScore", null, 0f, 3.5f, 5f).AddComponent<TextMesh>();

		// The menu overlay, where MainMenu puts it, with the logo halves and bottom buttons that
		// hideLogo/showLogo move (their resting world y is 0.6344778).
		GameObject menuAlpha = Obj("MenuAlpha", null, 0f, 2.766534f, 5.085142f);
		menuAlpha.AddComponent<Renderer>();
		Obj("SignalLogo", Obj("SignalLogoPivot", menuAlpha, -0.8f, 1f, 0f)).AddComponent<Renderer>();
		Obj("BreakerLogo", Obj("BreakerLogoPivot", menuAlpha, 0.8f, 1f, 0f)).AddComponent<Renderer>();
		GameObject bottom = Obj("MenuBottomButtons", menuAlpha, 0f, 0.6344778f - 2.766534f, 0f);
		Obj("LeaderBoardButton", bottom, -1.5f, 0f, 0f).AddComponent<Renderer>();
		Obj("MeButton", bottom, 0f, 0f, 0f).AddComponent<Renderer>();
		Obj("ShopButton", bottom, 1.5f, 0f, 0f).AddComponent<Renderer>();

		Obj("SpotlightRays", null, 0f, 3f, -6f).AddComponent<Renderer>();
		Obj("Spotlight", null, 0f, 4f, -6f).AddComponent<Light>();
	}

	// A road piece (scene or prefab), named as its Resources path: EndRoad at its far end and the triggers
	// that the rider's Collider rides through (wide and tall enough for either rider, thicker than a frame's
	// travel at nitro speed).
	static GameObject Piece(GameObject piece)
	{
		piece.AddComponent<Renderer>();
		Obj("EndRoad", piece, 0f, 0f, PieceLength);
		switch (piece.name)
		{
			case "HammerJackRoad":
				Across(piece, "DamagedRoadCamera", 2f).AddComponent<CameraDamagedRoadTrigger>();
				Across(piece, "NormalCamera", PieceLength - 2f).AddComponent<CameraNormalTrigger>();
				break;
			case "WaterRoad":
				Across(piece, "SettingGroundPoint", 2f).AddComponent<SettingGroundPoint>();
				break;
			case "RTWTransitionRoad":
				Across(piece, "CameraUnderTruck", 5f).AddComponent<TriggerCameraUnderTruck>();
				break;
			case "WTRTransitionRoad":
				Across(piece, "CameraUnderTruck", 5f).AddComponent<TriggerCameraUnderTruck>();
				Across(piece, "SettingGroundPoint", 40f).AddComponent<SettingGroundPoint>();
				break;
		}
		return piece;
	}

	static GameObject Across(GameObject piece, string name, float z)
	{
		GameObject across = Obj(name, piece, 0f, 0f, z);
		Trigger(across, 10f, 10f, 4f, 0f);
		return across;
	}

	// A rider model: Rigidbody and clips on the root, the trigger named "Collider" that every trigger tests
	// (Character's idle sizes), shadow, power-up effects, and the particles PowerUp and the water switch use.
	static GameObject Rider(GameObject model, bool water)
	{
		model.AddComponent<Rigidbody>();
		model.AddComponent<Renderer>();
		Clips(model, "idle:1:loop", "left:0.4", "right:0.4", "jump:0.8", "superJump:1.2", "slide:0.8", "wheelie:1", "leftTilt:0.5:loop", "rightTilt:0.5:loop", "fastModeIdle:1:loop", "crashCars:1.5", "crashToScreen:1.5", "crash:1.5");
		Trigger(Obj("Collider", model, 0f, 0.6f, 0f), water ? 0.93f : 0.26f, water ? 1.07f : 1.16f, water ? 1.32f : 1f, 0.11f);
		Obj("Shadow", model).AddComponent<Renderer>();
		GameObject effects = Obj("RotateEffects", model, 0f, 0.6f, 0f);
		foreach (string effect in new[] { "Magnet3DEffect", "Shockers3Deffect", "Shield3Deffect" })
		{
			Obj(effect, effects).AddComponent<Renderer>();
		}
		if (water)
		{
			Obj("waterWaveParent", model, 0f, 0f, -1f).AddComponent<WaterWaveRotation>();
		}
		else
		{
			GameObject breath = Obj("Breath", model, 0f, 0.4f, -0.8f);
			breath.tag = "Breath";
			breath.AddComponent<ParticleSystem>();
		}
		return model;
	}

	// Traffic: the moving child carries the script, the collider and the crash tag (the pooled root keeps
	// "Obstacles"). Cars and buses drive toward the rider (yaw 180), so they pass the camera and reset before
	// their row is pooled; CoinLaneCar1 keeps its lane.
	static GameObject Car(GameObject lane, bool keepsLane)
	{
		GameObject car = Hazard(lane, "Car", "Crash", 1.8f, 1.6f, 4.5f, 0f);
		car.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		car.AddComponent<CarBehaviour>().switchLane = keepsLane;
		return car;
	}

	// A police bike (on the road) or diver (at the water's level), facing the rider, with its clips and a
	// body to crash into.
	static GameObject Chaser(GameObject chaser, params string[] clips)
	{
		chaser.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		chaser.AddComponent<Renderer>();
		Clips(chaser, clips);
		bool diver = chaser.transform.position.y < 0f;
		Hazard(chaser, "Body", "Crash", 1f, diver ? 5f : 2f, 2.5f, diver ? -3.5f : 0f);
		return chaser;
	}

	static SwimmweJump Diver(GameObject diver)
	{
		SwimmweJump swimmer = Chaser(diver, "Attack:1", "swimming:1:loop").AddComponent<SwimmweJump>();
		swimmer.distance = 20f;
		swimmer.zSpeed = 45f;
		return swimmer;
	}

	static CopVanControl CopVan(GameObject vans, string name, Area destination, GUISkin skin)
	{
		CopVanControl van = Jet(vans, name, 0.0563f, "idle:1:loop", "doorsOpening:1", "doorsClosing:1", "waterAttack:1:loop", "waterAttackLeft:1:loop", "waterAttackRight:1:loop").AddComponent<CopVanControl>();
		van.copVan = van.transform.parent.gameObject;
		van.waterCannon = van.copVan.transform.Find("WaterCannon").gameObject;
		van.copVanSkin = skin;
		van.destinationArea = destination;
		return van;
	}

	static PoliceBoatControl Boat(GameObject boats, string name, Area destination, GUISkin skin)
	{
		PoliceBoatControl boat = Jet(boats, name, -3f, "idle:1:loop", "waterAttack:1:loop", "leftAttack:1:loop", "rightAttack:1:loop").AddComponent<PoliceBoatControl>();
		boat.copVan = boat.transform.parent.gameObject;
		boat.waterCannon = boat.copVan.transform.Find("WaterCannon").gameObject;
		boat.copVanSkin = skin;
		boat.destinationArea = destination;
		return boat;
	}

	// A police van or boat model, parked where IDLE parks it, with its clips and water cannon, and the jet
	// that carries the control script: a trigger that the script sizes from zero while it sprays. The jet's
	// scale stretches those sizes into a spray 1 wide and up to 14 long reaching back from the model (over
	// either rider's height); at size zero it is a point above the rider's head.
	static GameObject Jet(GameObject manager, string name, float y, params string[] clips)
	{
		GameObject model = Obj(name, manager, 0f, y, -14f);
		model.AddComponent<Renderer>();
		Clips(model, clips);
		Obj("WaterCannon", model, 0f, 2f, 0f).AddComponent<ParticleSystem>();
		GameObject jet = Obj("Jet", model);
		jet.transform.localScale = new Vector3(40f, y < 0f ? 100f : 60f, 16f);
		Trigger(jet, 0f, 0f, 0f, y < 0f ? 0.02f : 0.025f, -0.375f);
		jet.AddComponent<CollisionProcessor>();
		return jet;
	}

	// A lane object prefab: the root that the pools file under "Obstacles"; x only counts for the gates,
	// whose x ObstacleManager keeps.
	static GameObject Lane(string name, float x = 0f)
	{
		GameObject lane = Prefab(name);
		lane.tag = "Obstacles";
		lane.transform.position = new Vector3(x, 0f, 0f);
		return lane;
	}

	// Something the rider crashes into: a child with a trigger from bottom to bottom + height and a
	// CollisionProcessor; its tag picks the crash clip.
	static GameObject Hazard(GameObject parent, string name, string tag, float width, float height, float length, float bottom)
	{
		GameObject body = Obj(name, parent);
		body.tag = tag;
		body.AddComponent<Renderer>();
		Trigger(body, width, height, length, bottom - body.transform.position.y + height / 2f);
		body.AddComponent<CollisionProcessor>();
		return body;
	}

	// A row of coins 4 units apart along z, their triggers height tall around y.
	static GameObject Coins(GameObject parent, int count, float y, float height)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject coin = Obj("Coin", parent, 0f, y, 4f * i);
			coin.AddComponent<Renderer>();
			coin.AddComponent<CoinCollection>();
			Trigger(coin, 1f, height, 2.5f, 0f);
		}
		return parent;
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A prefab registered under its Resources path and named as the last part of it.
	static GameObject Prefab(string path)
	{
		GameObject prefab = EngineHost.NewPrefab(path.Substring(path.LastIndexOf('/') + 1));
		EngineHost.RegisterResource(path, prefab);
		return prefab;
	}

	static void Trigger(GameObject go, float x, float y, float z, float centerY, float centerZ = 0f)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(x, y, z);
		box.center = new Vector3(0f, centerY, centerZ);
	}

	// Clips given as "name:length" or "name:length:loop".
	static Animation Clips(GameObject go, params string[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string spec in clips)
		{
			string[] part = spec.Split(':');
			AnimationClip clip = new AnimationClip();
			clip.name = part[0];
			clip.length = Number(part[1]);
			clip.wrapMode = part.Length > 2 ? WrapMode.Loop : WrapMode.Once;
			animation.AddClip(clip, clip.name);
		}
		return animation;
	}

	// Sound sources given as "name:length" or "name:length:loop".
	static GameObject Sounds(GameObject go, params string[] clips)
	{
		foreach (string spec in clips)
		{
			string[] part = spec.Split(':');
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = new AudioClip(part[0], Number(part[1]));
			source.loop = part.Length > 2;
		}
		return go;
	}

	static float Number(string text)
	{
		return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
	}

	static GUISkin Skin(string name, string[] styles)
	{
		GUISkin skin = new GUISkin();
		skin.name = name;
		skin.customStyles = new GUIStyle[styles.Length];
		for (int i = 0; i < styles.Length; i++)
		{
			skin.customStyles[i] = new GUIStyle { name = styles[i] };
		}
		return skin;
	}

	static Texture2D Tex(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}
}
