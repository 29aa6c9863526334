/*
 * Scrolls the road pieces toward the camera each frame while a run is active. Pieces that fall
 * behind are recycled through RoadPooling, new obstacle patterns are requested from
 * ObstacleManager, and distance is turned into score. GameEvents handlers toggle the static
 * stopPanning flag: GameStart clears it, and pause, game over, tutorial and first police mode set
 * it. Update also handles one-time tutorial screens stored in PlayerPrefs, achievement unlocks and
 * the play clock, while OnGUI draws the tutorial overlays. Update relies on the references that
 * Start finds by name and on this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadPanning : MonoBehaviour {

	public List<GameObject> road= new List<GameObject>();

	public GameObject camera;

	public static float speedFactor;

	public static bool stopPanning;

	public static bool cont;
	
	Character characterScript;

	int distance;
	int score = 0;
	int previousDis;

	public static int multiplier= 1;

	public static int dis;

	RoadPooling roadPoolingScript;
	
	ObstacleManager obsManagerscript;
	ObstaclePooling obstaclePoolingScript;

	public static float time;

	bool firstTime;

	
	void Start(){
		// Four events share the handler that stops panning. OnDestroy deregisters each of these
		// pairings.
		GameEvents.RegisterEvent(GameEvents.eGameEvents.GameStart,new GameEvents.EventHandler(GameStartEventActivated));
		GameEvents.RegisterEvent(GameEvents.eGameEvents.GamePause,new GameEvents.EventHandler(GameStartEventDeActivated));

		GameEvents.RegisterEvent(GameEvents.eGameEvents.GameOver,new GameEvents.EventHandler(GameStartEventDeActivated));

		GameEvents.RegisterEvent(GameEvents.eGameEvents.GameTutorialMode,new GameEvents.EventHandler(GameStartEventDeActivated));

		GameEvents.RegisterEvent(GameEvents.eGameEvents.FirstPoliceMode,new GameEvents.EventHandler(GameStartEventDeActivated));

		characterScript = GameObject.Find("PaajiWithScooter").GetComponent<Character>() ;
		cont = false;
		speedFactor = 40.0f;
		score = 0;
		multiplier = 1;
		dis = 0;
		time = 0f;

		roadPoolingScript = GetComponent<RoadPooling>();
		obsManagerscript= GetComponent<ObstacleManager>();

		obstaclePoolingScript = GetComponent<ObstaclePooling>();
// Panning begins stopped and waits for GameStart.
stopPanning=true;
		firstNitroTutTime=0;
		firstNitro=false;
		inc=true;
		dec=false;
		tiltAngle=0;
		// A value of 0 means that one-time screen has not been seen yet, and 0 is the default on
		// first run.
		tutorialMode=PlayerPrefs.GetInt("TutorialMode",0);
		nitroMode=PlayerPrefs.GetInt("NitroMode",0);
		policeMode=PlayerPrefs.GetInt("PoliceMode",0);

		PlayerPrefs.Save();
	}
	float firstNitroTutTime;

	void Update(){
		if(!PlayerSessionData.IsRaceTo10Unlocked)
		{
			if(multiplier>=10)
			{
				PlayerDataFile.IsRaceTo10XDUnlocked = true;
				AndroidInterface.UnlockAchievement(AndroidInterface.RaceTo10XID);
			}
		}
		if(!PlayerSessionData.IsSignalBreakerUnlocked)
		{
			if(multiplier==2)
			{
				PlayerDataFile.IsSignalBreakerUnlocked = true;
				AndroidInterface.UnlockAchievement(AndroidInterface.SignalBreakerID);
			}
		}

		if(tutorialMode==0)
		{
			if(GameEvents.GetGameState()==GameEvents.eGameEvents.GameTutorialMode)
			{
				if(Input.touchCount>0)
				{

					// The first touch during the tutorial state marks it as seen, saves that, and
					// starts the game.
					if(Input.GetTouch(0).phase==TouchPhase.Began)
					{
						tutorialMode=1;
						PlayerPrefs.SetInt("TutorialMode",1);
						PlayerPrefs.Save();
						GameEvents.TriggerEvent(GameEvents.eGameEvents.GameStart);
					}
				}
			}
		}
		if(policeMode==0 && GameEvents.GetGameState()==GameEvents.eGameEvents.FirstPoliceMode)
		{
				if(Input.touchCount>0)
				{
					
					if(Input.GetTouch(0).phase==TouchPhase.Began)
					{
						policeMode=1;
						PlayerPrefs.SetInt("PoliceMode",1);
						PlayerPrefs.Save();
						GameEvents.TriggerEvent(GameEvents.eGameEvents.GameStart);
					}
				}
		}
		else if(firstNitro && nitroMode==0)
		{
			if(firstNitroTutTime>5)
			{
				firstNitro=false;
				nitroMode=1;
				PlayerPrefs.SetInt("NitroMode",1);
				PlayerPrefs.Save();
			}
			firstNitroTutTime+=Time.deltaTime;
		}
		if(stopPanning==false){
			if(tutorialMode==0)
			{
				// While the tutorial is unseen, a running frame raises the tutorial event, and
				// this class's handler for it stops panning again.
				GameEvents.TriggerEvent(GameEvents.eGameEvents.GameTutorialMode);
			}
			if(cont)
				cont = false;


		// The clock does not count during police mode or while the first power-up bar is active.
		if(!ObstacleManager.policeMode && PowerUp.progressBars[0].IsActive == false)
		{
			// Adds each rendered frame's length, so the clock counts seconds of play.
			time += Time.deltaTime;
		}

		if(characterScript.state == Enumerations.CharacterState.Moving){
			
		for(var i = 0; i < road.Count;i++){
				
				Transform endRoad=null;
				
				Transform[] children = road[i].GetComponentsInChildren<Transform>();
				
				foreach(Transform s in children){
					if(s.name == "EndRoad"){
						endRoad=s;
						break;
					}
				}
				
				// A piece is recycled once its EndRoad lies more than 40 units behind the camera.
				// With EndRoad at z 10 and the camera at z 55, the difference is -45, so it goes.
				if(endRoad.position.z-camera.transform.position.z < -40)
				{
				GameObject obj=road[i];
				road.Remove(road [i]);
			
					// Obstacles under the piece's ObstaclePosition are returned to their pool
					// before the piece itself is pooled.
					FindAndOutObstacles(obj ,"ObstaclePosition");
						roadPoolingScript.AddRoadComponent(obj);
					// The replacement is chosen by the road type from ObstacleManager, so the
					// piece just pooled comes back only if its name matches.
					obj =roadPoolingScript.RemoveRoadComponent(ObstacleManager.GetRoadType());
				
						// The replacement is placed at the EndRoad of the current last piece and
						// appended to the list.
						road.Add(FindingAndAttachingRoadComponent(road[road.Count-1], obj));
					
				// The first recycle clears the static pattern list and generates 10 patterns from
				// this piece. Later recycles generate 3, starting distanceBetweenObstacles past
				// the last pattern's z.
				if(!firstTime)
					{
						ObstacleManager.patternList.Clear();
					firstTime=true;
					obsManagerscript.startPoint=obj.transform.position;
					obsManagerscript.GeneratePatternThroughTime(obj,10);

					}
				else
					{
					obsManagerscript.startPoint=new Vector3(0,0,obsManagerscript.distanceBetweenObstacles+obsManagerscript.lastPatternPosition.transform.position.z);
					obsManagerscript.GeneratePatternThroughTime(obj,3);
					}
				
					
					obsManagerscript.FindObstaclePatternPosition(obj,5);
				}
				// Pieces move toward -z at speedFactor units per second. That is 40 from Start, or
				// ObstacleManager.Speed after a continue.
				road[i].transform.Translate(0*Time.deltaTime, 0*Time.deltaTime, -speedFactor*Time.deltaTime);
				
				
			}
				scoring ();
		}

	}
	}

	void OnDestroy(){

		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameStart, new GameEvents.EventHandler(GameStartEventActivated));

		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GamePause, new GameEvents.EventHandler(GameStartEventDeActivated));
		
		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameOver, new GameEvents.EventHandler(GameStartEventDeActivated));

		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameTutorialMode, new GameEvents.EventHandler(GameStartEventDeActivated));

		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.FirstPoliceMode, new GameEvents.EventHandler(GameStartEventDeActivated));
	}

	void GameStartEventActivated()
	{

		// On a continue in police mode, the chasers are stopped for the road mode, the water mode,
		// or both when neither flag is set.
		if(cont && ObstacleManager.policeMode)
		{
			if(Character.roadChMode)
			{
				CopVanManager.StopPolice();
				PoliceManager.StopPolice();
			}
			else if(Character.waterChMode)
			{
				PoliceBoatManager.StopPolice();
				DiverManager.StopPolice();
			}
			else
			{
				CopVanManager.StopPolice();
				PoliceManager.StopPolice();
				PoliceBoatManager.StopPolice();
				DiverManager.StopPolice();
			}
		}
		// A continue clears obstacles from the first pieces and takes the speed from
		// ObstacleManager.
		if(cont == true)
		{
			DestroyPattern();
			speedFactor = ObstacleManager.Speed;
		}

		stopPanning=false;
	}

	void GameStartEventDeActivated()
	{
		stopPanning=true;
	}

	/// <summary>
	/// Returns null when obj has no EndRoad child. Unlike GenerateRoad's version, this one does not
	/// add the piece to the list.
	/// </summary>
	GameObject FindingAndAttachingRoadComponent(GameObject obj,GameObject AddingComponent){
		GameObject EndRoad=FindChildObj(obj,"EndRoad");
		if(EndRoad!=null)
		{
		AddingComponent.transform.position=EndRoad.transform.position;
		AddingComponent.transform.position=new Vector3(0,0,EndRoad.transform.position.z);

			return AddingComponent;
	}
		return null;
	}
	
	GameObject AttachResourceAsChild(GameObject obj,string component ,float z){
		GameObject ObstacleSide=Instantiate(Resources.Load(component))as GameObject;
		ObstacleSide.transform.position = new Vector3(obj.transform.position.x,obj.transform.position.y,z);
		ObstacleSide.transform.parent=obj.transform;
		
		return ObstacleSide;
	}
	
	GameObject FindChildObj(GameObject parentObj, string childObj){
		Transform[] children = parentObj.GetComponentsInChildren<Transform>();
		
		
		foreach(Transform s in children){
			if(s.name == childObj){
				return s.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Every descendant with the name is destroyed, not just the first one.
	/// </summary>
	void FindAndDestroy(GameObject parentObj, string childObj){
		Transform[] children = parentObj.GetComponentsInChildren<Transform>();
		
		
		foreach(Transform s in children){
			if(s.name == childObj){
				Destroy(s.gameObject);
			}
		}
	}

	void FindAndOutObstacles(GameObject parentObj, string childObj){
		Transform[] children = parentObj.GetComponentsInChildren<Transform>();

		foreach(Transform s in children)
		{
			if(s.name == childObj)
			{
				// For each ObstaclePosition, descendants tagged Obstacles go to the obstacle pool,
				// and then the holder itself does.
				Transform[] obstaclesin = s.GetComponentsInChildren<Transform>();
				foreach(Transform t in obstaclesin)
				{
										if(t.tag == "Obstacles")
										{
											obstaclePoolingScript.AddObstacles(t.gameObject);
										}
				}

				obstaclePoolingScript.AddObstacles(s.gameObject);
			}
		}

	}

	void scoring(){
		// Distance is the camera's z minus the first piece's z, truncated. Recycling changes
		// road[0], so the distance drops. previousDis then resets to 0, and the whole new distance
		// counts.
		distance = (int)(camera.transform.position.z - road[0].transform.position.z);
		if(distance <previousDis)
		{
			previousDis = 0;
		}
		// For example, previousDis 50, distance 52 and multiplier 3 add 6 to score and 2 to dis.
		score += Mathf.Abs(distance - previousDis)*multiplier;
		dis += Mathf.Abs(distance-previousDis);
		previousDis = distance;

		PlayerSessionData.SESSION_SCORE = score;

		// The thresholds are 1,000,000 for one achievement and 5,000,000 for the other.
		if(!PlayerSessionData.IsMillionareUnlocked)
		{
			if(score >=1000000)
			{
				PlayerDataFile.IsMillionareUnlocked = true;
				AndroidInterface.UnlockAchievement(AndroidInterface.MillionareID);
			}
		}
		if(!PlayerSessionData.IsAmOnFireUnlocked)
		{
			if(score >=5000000)
			{
				PlayerDataFile.IsIamOnFireUnlocked = true;
				AndroidInterface.UnlockAchievement(AndroidInterface.IamOnFireID);
			}
		}
	}

	public void DestroyPattern()
	{
		if(ObstacleManager.policeModeActivated && ObstacleManager.policeMode)
		{
			if(Character.roadChMode)
			{
				CopVanManager.StopPolice();
				PoliceManager.StopPolice();
			}
			else if(Character.waterChMode)
			{
				PoliceBoatManager.StopPolice();
				DiverManager.StopPolice();
			}
			else
			{
				CopVanManager.StopPolice();
				PoliceManager.StopPolice();
				PoliceBoatManager.StopPolice();
				DiverManager.StopPolice();
			}
		}
		// The road list needs at least three pieces here. Pieces that contain a PoliceZone keep
		// their obstacles.
		if(FindChildObj (road[0] ,"ObstaclePosition") != null && FindChildObj(road[0] ,"PoliceZone") == null)
			FindAndOutObstacles(road[0] ,"ObstaclePosition");
		if(FindChildObj (road[1] ,"ObstaclePosition") != null && FindChildObj(road[1] ,"PoliceZone") == null)
			FindAndOutObstacles(road[1] ,"ObstaclePosition");
		if(FindChildObj (road[2] ,"ObstaclePosition") != null && FindChildObj(road[2] ,"PoliceZone") == null)
			FindAndOutObstacles(road[2] ,"ObstaclePosition");
	}

	public Texture2D tutTex;

	public Texture2D tiltMob;

	public Texture2D policeTex;
	float tiltAngle;
	public static int tutorialMode;
	public static int nitroMode;
	public static int policeMode;
	public static bool firstNitro;
	public static bool firstPoliceMode;
	bool inc;
	bool dec;
	void OnGUI()
	{
		if(GameEvents.GetGameState()==GameEvents.eGameEvents.GameTutorialMode)
		{
// Draws a full-screen overlay on the 480 by 800 portrait layout.
GUI.DrawTexture(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0,0,480,800),tutTex);

		}
		if(firstNitro)
		{
			// The tilt swings between -30 and 30 degrees, 0.8 per OnGUI call, so a full sweep
			// takes 75 calls.
			if(tiltAngle<-30)
			{
				tiltAngle = -30;
				inc=true;
				dec=false;
			}
			if(tiltAngle>30)
			{
				tiltAngle= 30;
				inc=false;
				dec=true;
			}
			if(inc)
			{
				tiltAngle += 0.8f;
			}
			if(dec)
			{
				tiltAngle -= 0.8f;
			}
			// GUI.matrix is saved and restored so the rotation only affects the phone image.
			Matrix4x4 currentMatrix = GUI.matrix;
			GUIUtility.RotateAroundPivot(tiltAngle,SetGUIResolutionAutomatically.PseudoRect_Potrait.SetPoint(new Vector2(240,    300)));
		GUI.DrawTexture(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(165,180,150,240),tiltMob);
			
			GUI.matrix = currentMatrix;
		}
		if(GameEvents.GetGameState()==GameEvents.eGameEvents.FirstPoliceMode)
		{
			GUI.DrawTexture(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0,0,480,800),policeTex);
			
		}
	}
}
