/*
 * Animates menu-screen traffic. One of two cars drives across the view with a random texture and
 * is respawned on the side chosen by the traffic police animation. Game events set three flags:
 * the menu event puts a car in view, the tap event lets the current car finish its pass and then
 * moves this object forward, and the start event clears both modes. Update reads the flags each
 * frame and calls updateCar to recycle a car once it passes the offset.
 */
using UnityEngine;

public class MenuTrafficMovement : MonoBehaviour {
    public Texture[] CarOneTextures;
	public Texture[] CarTwoTextures;
	public Animation trafficPoliceAnimation;
	public GameObject[] cars;
	private float offset;
	private float steps;
	private Transform currentCar;
	/// <summary>
	/// Jagged array built in Start so that textures[i] holds the texture choices for cars[i].
	/// </summary>
	private Texture[][] textures;

	private float stateTime;
	private bool isGameTapped;
	private bool isGameMenu;
	private bool isCarInView;

    void Awake()
    {
		GameEvents.RegisterEvent(GameEvents.eGameEvents.GameTapped,new GameEvents.EventHandler(GameTappedActivated));
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameMenu, new GameEvents.EventHandler(GameMenuActivated));
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameStart, new GameEvents.EventHandler(GameStartActivated));
	}
	// Use this for initialization
	void Start () {
		// Half-width of the crossing in world x. Cars spawn at ±5 and are recycled once they pass
		// the opposite ±5.
		offset = 5.0f;
		// Car speed in units per second. A crossing from +5 to −5 takes 10 / 8 = 1.25 s.
		steps = 8.0f;
		// Seconds each idle pose holds before switchAnimations plays the switch.
		stateTime=10.0f;
		textures=new Texture[2][];
		textures[0]=CarOneTextures;
		textures[1]=CarTwoTextures;
		// Places the first car. The textures must be filled first because updateCar indexes them.
		updateCar();
	}
    void GameMenuActivated()
    {
		isCarInView=true;
		isGameMenu=true;
		isGameTapped=false;
    }
	void GameStartActivated()
	{
		isGameMenu=false;
		isGameTapped=false;
	}

    void GameTappedActivated()
    {
		isGameMenu=false;
		isGameTapped=true;
    }
    void OnDestroy()
    {
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameMenu, new GameEvents.EventHandler(GameMenuActivated));
		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameTapped,new GameEvents.EventHandler(GameTappedActivated));
		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameStart,new GameEvents.EventHandler(GameStartActivated));
    }
	// Update is called once per frame
	void Update () {
		// After a tap, this object moves forward at 10 units per second, but only once the last
		// car has left the view.
		if(isGameTapped && !isCarInView)
		{
			transform.Translate(0,0, 10 * Time.deltaTime);
		}

		if(isGameMenu || isCarInView)
		{
			currentCar.Translate(0,0, steps * Time.deltaTime);
			if((currentCar.localEulerAngles.y < 180f || currentCar.localEulerAngles.y > 0f) && currentCar.position.x > offset)
			{
				if(!isGameTapped)
				{
					updateCar();
				}
				else
				{
					// After a tap no new car spawns. Clearing isCarInView lets this object start
					// moving.
					isCarInView=false;
				}
				return;
			}
			if((currentCar.localEulerAngles.y > 180f || currentCar.localEulerAngles.y < 0f) && currentCar.position.x < -offset)
			{
				if(!isGameTapped)
				{
					updateCar();
				}
				else
				{
					isCarInView=false;
				}
				
			}
		}
	}


	private void updateCar()
	{

		// Random.Range with ints excludes the upper bound, so index is 0 or 1. Both cars and
		// textures therefore need at least two entries.
		int index=Random.Range(0,2);
		currentCar=cars[index].transform;
		cars[index].GetComponentInChildren<Renderer>().material.mainTexture=textures[index][Random.Range(0,textures[index].Length)];
		if(trafficPoliceAnimation.IsPlaying("idle") || trafficPoliceAnimation.IsPlaying("switching")){
			// During idle or switching, the car starts at x = +5 facing yaw 270, so it drives
			// toward −x. The swap clips start it at −5 facing yaw 90. If none of these clips is
			// playing, the car keeps its position and heading.
			currentCar.position=new Vector3(offset,currentCar.position.y,currentCar.position.z);
			currentCar.localEulerAngles=new Vector3(currentCar.localEulerAngles.x,270,currentCar.localEulerAngles.z);
			
		}else if(trafficPoliceAnimation.IsPlaying("idleSwap") || trafficPoliceAnimation.IsPlaying("switchingSwap")){
			currentCar.position=new Vector3(-offset,currentCar.position.y,currentCar.position.z);
			currentCar.localEulerAngles=new Vector3(currentCar.localEulerAngles.x,90,currentCar.localEulerAngles.z);
		}
	}

	/// <summary>
	/// Alternates the police between idle and idleSwap. The countdown runs only while an idle clip
	/// plays. At zero, the switching clip plays with the other idle queued behind it, and the timer
	/// resets to 10 s.
	/// </summary>
	private void switchAnimations()
	{
		if(trafficPoliceAnimation.IsPlaying("idle")){
			if(stateTime<=0){
				trafficPoliceAnimation.Play("switching");
				trafficPoliceAnimation.PlayQueued("idleSwap");
				stateTime=10f;
			}else{
				stateTime-=Time.deltaTime;
			}
		}else if(trafficPoliceAnimation.IsPlaying("idleSwap")){
			if(stateTime<=0){
				trafficPoliceAnimation.Play("switchingSwap");
				trafficPoliceAnimation.PlayQueued("idle");
				stateTime=10f;
			}else{
				stateTime-=Time.deltaTime;
			}
		}
	}
}
