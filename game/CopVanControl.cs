/*
 * Drives one police van through a per-frame state machine. StartVan sends it from IDLE to
 * COMING_FROM_SIDE, and it drives up behind the player. It steers toward destinationArea while
 * OVERTAKING, holds a fixed lead while ATTACKING with its water cannon, then speeds off in GOING
 * and is parked again in IDLE. ChangeState does each state's one-time setup and Update does its
 * per-frame work, so setting state directly skips that setup. barTime, set from outside, is the
 * countdown that ends an attack; the two turning flags decide whether the cannon may swing toward
 * the player's lane, and OnGUI draws a blinking warning only while the van approaches.
 */
using UnityEngine;

public class CopVanControl : MonoBehaviour {
	
	public enum CopVanState {IDLE, COMING_FROM_SIDE, OVERTAKING, OVERTAKING_INFRONT, ATTACKING, GOING};
	public static float VAN_COMING_SPEED = 5.0f;
	public static float VAN_TURNING_SPEED = 20.0f;
	public static float VAN_TURNING_SPEED_INFRONT = 80.0f;
	public static float VAN_TRANSLATION_SPEED_INFRONT = 2.5f;
	public static float VAN_GOING_SPEED = 60.0f;
	/// <summary>
	/// While attacking, Update pins the van's z to the player's z plus this value, so it keeps a
	/// fixed lead; OVERTAKING also ends once the van passes this lead.
	/// </summary>
	public static float VAN_DISTANCE_FROM_PLAYER = 12.0f;
	
	
	public GameObject copVan;
	public GameObject waterCannon;
	public GameObject barPosition;
	public GUISkin copVanSkin;
	private GameObject currentPlayer;
	private Animation anim;
	private float waterAngle;
	
	private Character script;
	
	/// <summary>
	/// The lane the van starts in, picked by ChangeState when it starts coming; RotateLeft and
	/// RotateRight use it to choose how far to steer.
	/// </summary>
	private Enumerations.Area area;
	/// <summary>
	/// Direction of the warningBlink sweep: false counts down toward -0.2, true counts up toward
	/// 0.2.
	/// </summary>
	private bool moveRight;
	
	/// <summary>
	/// The player's lane when the van starts coming, refreshed by RotateCannon; OnGUI uses it to
	/// place the warning for a van coming up the middle lane.
	/// </summary>
	private Enumerations.Area targetArea;
	/// <summary>
	/// The barTime value at which the cannon next pauses to re-aim; it starts 3 below barTime and
	/// drops by 3 after each pause.
	/// </summary>
	private float vanSwitchingFactor;
	/// <summary>
	/// Swings between about -0.2 and 0.2 while the van approaches; OnGUI shows one warning style
	/// while it is positive and the other otherwise.
	/// </summary>
	private float warningBlink;
	public Enumerations.Area destinationArea;
	
	private float waterCannonTurningTime;
	/// <summary>
	/// This object's box collider; it is sized to zero until ATTACKING, where its z length is grown
	/// while water plays.
	/// </summary>
	private BoxCollider collider;
	private bool isWaterPlaying;
	/// <summary>
	/// The player is looked up by object name, so without such an object currentPlayer is null and
	/// the GetComponent call throws. Zeroing the collider first keeps it from touching anything
	/// before an attack.
	/// </summary>
	void Start () {
		collider = gameObject.GetComponent<BoxCollider>();
		collider.size = new Vector3(0,0,0);
		
		currentPlayer = GameObject.Find("PaajiWithScooter");
		anim = copVan.gameObject.GetComponent<Animation>();
		
		script = currentPlayer.GetComponent<Character>();
		
		ChangeState(CopVanState.IDLE);
	}
	
	/// <summary>
	/// Current state; Update and OnGUI switch on it, and CopVanManager reads it to wait until every
	/// van is back in IDLE.
	/// </summary>
	public CopVanState state;
	
	void Update () {
		
		switch(state) {
			case CopVanState.IDLE: {
				break;
			}	
			case CopVanState.COMING_FROM_SIDE: {
				// The switch is tested before the move, so the frame that enters OVERTAKING still
				// moves the van; it happens once the van is less than 2 units behind the player.
				if(copVan.transform.position.z > currentPlayer.transform.position.z - 2) {
					ChangeState(CopVanState.OVERTAKING);
				}
				copVan.transform.Translate(Vector3.forward * VAN_COMING_SPEED * Time.deltaTime);
				// The counter runs from 0.2 down past -0.2 and back up past 0.2 at one unit per
				// second, so a full blink takes about 0.8 s and each warning style shows for about
				// 0.4 s.
				if(!moveRight && warningBlink > -0.2f) {
					warningBlink -= Time.deltaTime;
					if(warningBlink < -0.2f) {
						moveRight = true;
					}
				}
				else if(moveRight && warningBlink < 0.2f) {
					warningBlink += Time.deltaTime;
					if(warningBlink > 0.2f) {
						moveRight = false;
					}
				}
				break;
			}
			case CopVanState.OVERTAKING: {
				if(copVan.transform.position.z > currentPlayer.transform.position.z + VAN_DISTANCE_FROM_PLAYER) {
					ChangeState(CopVanState.ATTACKING);
				}
				// Translate uses the van's own axes, so the yaw from RotateLeft or RotateRight
				// turns this forward move into a sideways drift toward the new lane.
				copVan.transform.Translate(Vector3.forward * VAN_COMING_SPEED * Time.deltaTime);
				// area is the lane the van came from and destinationArea is the lane it fires
				// from. crossesTwoLanes is true only for a Left-to-Right or Right-to-Left crossing,
				// which keeps the zero threshold and lets the van cross the middle.
				switch (area) {
					case Enumerations.Area.Mid: {
						switch (destinationArea) {
							case Enumerations.Area.Mid: {
								
								break;
							}
							case Enumerations.Area.Left: {
								RotateLeft(VAN_TURNING_SPEED,false);
								break;
							}
							case Enumerations.Area.Right: {
								RotateRight(VAN_TURNING_SPEED,false);
								break;
							}
						}
						break;
					}
					case Enumerations.Area.Left: {
						switch (destinationArea) {
							case Enumerations.Area.Mid: {
								RotateRight(VAN_TURNING_SPEED,false);
								break;
							}
							case Enumerations.Area.Left: {
								
								break;
							}
							case Enumerations.Area.Right: {
								RotateRight(VAN_TURNING_SPEED,true);
								break;
							}
						}
						break;
					}
					case Enumerations.Area.Right: {
						switch (destinationArea) {
							case Enumerations.Area.Mid: {
								RotateLeft(VAN_TURNING_SPEED,false);
								break;
							}
							case Enumerations.Area.Left: {
								RotateLeft(VAN_TURNING_SPEED,true);
								break;
							}
							case Enumerations.Area.Right: {
								
								break;
							}
						}
						break;
					}
				}
				break;
			}
			case CopVanState.ATTACKING: {
				// While water plays, the collider's z length grows by 0.02 per frame, not per
				// second, so its speed depends on frame rate; once it reaches 1.8, the next frame
				// sets it to 0 and growth starts over. Without water it sits at 0.1.
				if(isWaterPlaying) {
					float length =0;
					if (collider.size.z < 1.8f){
						length = collider.size.z + 0.02f;
					}
					collider.size = new Vector3(0.025f,0.05f,length);
				}
				else {
					collider.size = new Vector3(0.025f,0.05f,0.1f);
				}
				
				// True once barTime falls below vanSwitchingFactor. With barTime 15 at the
				// attack's start the factor is 12, so pauses fall at barTime 12, 9, 6 and 3; after
				// that the factor is 0 and the test stays false. Without a turning flag the factor
				// still steps down but no pause happens.
				if(vanSwitchingFactor > 2.0f && barTime - vanSwitchingFactor < 0){
					vanSwitchingFactor = vanSwitchingFactor - 3.0f;
					if(isLeftTurning || isRightTurning) {
						isWaterCannonTurning = true;
						// A 1 s pause: the water stops, the first half only waits, and the cannon
						// turns during the second half before firing again.
						waterCannonTurningTime = 1.0f;
						StopWaterCannon();
					}
				}
				else if(!anim.IsPlaying("doorsOpening") && !anim.IsPlaying("waterAttack") && !anim.IsPlaying("waterAttackLeft") && !anim.IsPlaying("waterAttackRight")) {
					isWaterCannonTurning = true;
					waterCannonTurningTime = 0.5f;
					
					anim.Play("waterAttack");
				}
				else if(anim.IsPlaying("waterAttack") || anim.IsPlaying("waterAttackLeft") || anim.IsPlaying("waterAttackRight")) {
					// The water is cut during the last half second of the countdown.
					if(barTime < 0.5f) {
						StopWaterCannon();
					}
					if(barTime > 0) {
						barTime -= Time.deltaTime;
						// When the countdown crosses zero, stages below 8 leave police mode and
						// stages 9 and 10 only stop pattern loading; other stages are not changed
						// here.
						if(barTime <= 0) {
							if(ObstacleManager.policeModeCount < 8) {
								ObstacleManager.policeMode = false;
								ObstacleManager.patternList.Clear();			
							}
							else if(ObstacleManager.policeModeCount == 9 || ObstacleManager.policeModeCount == 10) {
								ObstacleManager.policePatternLoading = false;
								ObstacleManager.patternList.Clear();		
							}
						}
					}
					else {
						
						// Reached on the frame after barTime has dropped to zero or below.
						ChangeState(CopVanState.GOING);
					}
					// RotateCannon runs every frame once less than 0.5 s of the turn remains, and
					// the water starts on the first frame the timer is below zero.
					if(isWaterCannonTurning) {
						if(waterCannonTurningTime < 0.5f) {
							RotateCannon();
						}
						if(waterCannonTurningTime > 0) {
							waterCannonTurningTime -= Time.deltaTime;
						} 
						else if(waterCannonTurningTime < 0) {
						 	PlayWaterCannon();
							isWaterCannonTurning = false;
						}
						
					}
					
					// Only z is rewritten, so the van keeps its lane while staying ahead of the
					// player.
					copVan.transform.position = new Vector3(copVan.transform.position.x, copVan.transform.position.y, currentPlayer.transform.position.z + VAN_DISTANCE_FROM_PLAYER);
				}
				break;
			}
			case CopVanState.GOING: {
				// The van drives off at VAN_GOING_SPEED only after doorsClosing finishes, and it
				// is parked back in IDLE once it is 200 units ahead of the player.
				if(copVan.transform.position.z > currentPlayer.transform.position.z + 200) {
					ChangeState(CopVanState.IDLE);
				}
				if(!anim.IsPlaying("doorsClosing")) {
					copVan.transform.Translate(Vector3.forward * VAN_GOING_SPEED * Time.deltaTime);
				}
				break;
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Stops the sound by its name "Water" along with this van's particles, and marks the water as
	/// off so that ATTACKING holds the collider at its short size.
	/// </summary>
	public void StopWaterCannon() {
		GamePlaySounds.stop("Water");
		isWaterPlaying = false;
		waterCannon.GetComponent<ParticleSystem>().Stop();
	}
	/// <summary>
	/// The sound starts only if it is not already playing, so repeated per-frame calls from the van
	/// and from CopVanManager do not restart it.
	/// </summary>
	public void PlayWaterCannon() {
		if(!GamePlaySounds.isPlaying("Water"))
			GamePlaySounds.play("Water");
		isWaterPlaying = true;
		waterCannon.GetComponent<ParticleSystem>().Play();
	}
	
	/// <summary>
	/// Picks the animation from the van's firing lane and the player's lane. The same lane uses
	/// waterAttack; a player to the van's right uses waterAttackRight only if isRightTurning is
	/// set, and a player to its left uses waterAttackLeft only if isLeftTurning is set. With the
	/// flag off, the current animation keeps playing. Example: a van firing from Left, a player in
	/// Mid and isRightTurning true give waterAttackRight.
	/// </summary>
	private void RotateCannon() {
		switch (destinationArea) {
			case Enumerations.Area.Left: {
				switch(script.characterArea) {
					case Enumerations.Area.Left: {
						anim.CrossFade("waterAttack");
						break;
					}
					case Enumerations.Area.Right: {
						if(isRightTurning) {
							anim.CrossFade("waterAttackRight");
						}
						break;
					}
					case Enumerations.Area.Mid: {
						if(isRightTurning) {
							anim.CrossFade("waterAttackRight");
						}
						break;
					}
				}
				break;
			}
			case Enumerations.Area.Mid: {
				switch(script.characterArea) {
					case Enumerations.Area.Left: {
						if(isLeftTurning) {
							anim.CrossFade("waterAttackLeft");
						}
						break;
					}
					case Enumerations.Area.Right: {
						if(isRightTurning) {
							anim.CrossFade("waterAttackRight");
						}
						break;
					}
					case Enumerations.Area.Mid: {
						anim.CrossFade("waterAttack");
						break;
					}
				}
				break;
			}
			case Enumerations.Area.Right: {
				switch(script.characterArea) {
					case Enumerations.Area.Left: {
						if(isLeftTurning) {
							anim.CrossFade("waterAttackLeft");
						}
						break;
					}
					case Enumerations.Area.Right: {
						anim.CrossFade("waterAttack");
						break;
					}
					case Enumerations.Area.Mid: {
						if(isLeftTurning) {
							anim.CrossFade("waterAttackLeft");
						}
						break;
					}
				}
				break;
			}
		}
		// Records the lane just aimed at.
		targetArea = script.characterArea;
	}
	
	/// <summary>
	/// True during a cannon turn and cleared when the water starts; the two flags below are set by
	/// CopVanManager for each wave.
	/// </summary>
	public bool isWaterCannonTurning;
	public bool isLeftTurning;
	public bool isRightTurning;
	
	/// <summary>
	/// The van yaws left until its x passes leftBounds, then yaws back toward straight. When
	/// it overshoots past zero, it snaps to 0. leftBounds is 0 for a full crossing, ±1.1 for
	/// one lane, and 0 when already in the target lane.
	/// </summary>
	private void RotateLeft(float speed,bool crossesTwoLanes) {
		// Lanes sit at x -2.2, 0 and 2.2, as ChangeState places them, so ±1.1 is the line halfway
		// between two lanes. Example: from Mid to Left the van yaws until x passes -1.1, then
		// straightens while still drifting toward -2.2.
		float leftBounds = 0;
		switch(area) {
			case Enumerations.Area.Left: {
				break;
			}
			case Enumerations.Area.Mid: {
				leftBounds = -1.1f;
				break;
			}
			case Enumerations.Area.Right: {
				if(!crossesTwoLanes) {
					leftBounds = 1.1f;
				}
				break;
			}
		}
		if(copVan.transform.position.x > leftBounds) {
			copVan.transform.Rotate(-Vector3.up * speed * Time.deltaTime);
		}
		else {
			// A y above 180 means the van still points left of straight, so it is turned back to
			// the right.
			if (360 - copVan.transform.eulerAngles.y < 180){
			copVan.transform.Rotate(Vector3.up * speed * Time.deltaTime);	
			}
			else {
				copVan.transform.eulerAngles = new Vector3(0,0,0);
			}
			
		}
	}
	private void RotateRight(float speed,bool crossesTwoLanes) {
		// Mirror of RotateLeft's bounds: Mid to Right steers until x passes 1.1, Left to Mid until
		// -1.1, and a Left-to-Right crossing until 0.
		float rightBounds = 0;
		switch(area) {
			
			case Enumerations.Area.Left: {
				if(!crossesTwoLanes) {
					rightBounds = -1.1f;
				}
				break;
			}
			case Enumerations.Area.Mid: {
				rightBounds = 1.1f;
				break;
			}
			case Enumerations.Area.Right: {
				break;
			}
		}
		if(copVan.transform.position.x < rightBounds) {
			copVan.transform.Rotate(Vector3.up * speed * Time.deltaTime);
		}
		else {
			// This mirrors RotateLeft: y above 0 and below 180 means the van points right and is
			// turned back left.
			if ((360 - copVan.transform.eulerAngles.y) % 360 > 180){
			copVan.transform.Rotate(-Vector3.up * speed * Time.deltaTime);
			}
			else {
				copVan.transform.eulerAngles = new Vector3(0,0,0);
			}
		}
	}
	
	
	/// <summary>
	/// The warning is a 160 by 128 box at x 0 or x 320 in the SetRect layout. A van from the Left
	/// lane uses x 0 and one from the Right lane uses x 320. A middle-lane van is placed by the
	/// player's lane: x 320 for Left and x 0 for Right. A middle-lane van with a middle target
	/// draws nothing, a case ChangeState never sets up.
	/// </summary>
	void OnGUI() {
		if(state == CopVanState.COMING_FROM_SIDE) {
			GUI.skin = copVanSkin;
			switch(area) {
				
				case Enumerations.Area.Left: {
					if(warningBlink > 0) {
						GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0,336,160,128),string.Empty,"WarningLightOne");
					}
					else {
						GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0,336,160,128),string.Empty,"WarningLightTwo");
					}
					break;
				}
				case Enumerations.Area.Mid: {
					switch(targetArea) {
						case Enumerations.Area.Left: {
							if(warningBlink > 0) {
								GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(320,336,160,128),string.Empty,"WarningLightOne");
							}
							else {
								GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(320,336,160,128),string.Empty,"WarningLightTwo");
							}
							break;
						}
						case Enumerations.Area.Right: {
							if(warningBlink > 0) {
								GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0,336,160,128),string.Empty,"WarningLightOne");
							}
							else {
								GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0,336,160,128),string.Empty,"WarningLightTwo");
							}
							break;
						}
					}
					break;
				}
				case Enumerations.Area.Right: {
					if(warningBlink > 0) {
						GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(320,336,160,128),string.Empty,"WarningLightOne");
					}
					else {
						GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(320,336,160,128),string.Empty,"WarningLightTwo");
					}
					break;
				}
			}
		}
	}
	
	public void StartVan() {
		ChangeState(CopVanState.COMING_FROM_SIDE);
	}
	
	/// <summary>
	/// Attack countdown in seconds, set by CopVanManager when it starts the van and forced to 0.01
	/// on a forced stop; it drops only while an attack animation plays.
	/// </summary>
	public float barTime;
	
	void OnTriggerEnter(Collider other){
		if(other.name == "Collider") {
			
		}
	}
	
	
	void ChangeState(CopVanState state) {
		this.state = state;
		switch(state) {
			case CopVanState.IDLE: {
				StopWaterCannon();
				// Parks the van at a fixed world position, z -14, facing straight.
				copVan.transform.position = new Vector3(0,0.0563f,-14);
				copVan.transform.eulerAngles = new Vector3(0,0,0);
				anim.Play("idle");
				break;
			}	
			case CopVanState.COMING_FROM_SIDE: {	
				StopWaterCannon();
				warningBlink = 0.2f;
				moveRight = false;
				// A player on a side lane gets the van in the middle lane; a player in the middle
				// gets it on the left or right lane at random, since Random.Range with int bounds
				// 0 and 2 returns 0 or 1. Either way it starts 10 units behind the player.
				if(script.characterArea == Enumerations.Area.Left || script.characterArea == Enumerations.Area.Right) {
					copVan.transform.position = new Vector3(0,copVan.transform.position.y,currentPlayer.transform.position.z - 10);
					area = Enumerations.Area.Mid;
				}
				else if(script.characterArea == Enumerations.Area.Mid) {
					if(Random.Range(0,2) == 0) {
						copVan.transform.position = new Vector3(-2.2f,copVan.transform.position.y,currentPlayer.transform.position.z - 10);
						area = Enumerations.Area.Left;
					}
					else {
						copVan.transform.position = new Vector3(2.2f,copVan.transform.position.y,currentPlayer.transform.position.z - 10);
						area = Enumerations.Area.Right;
					}
				}
				targetArea = script.characterArea;
				break;
			}
			case CopVanState.OVERTAKING_INFRONT: {
				StopWaterCannon();
				area = targetArea;
				targetArea = script.characterArea;
				break;
			}
			case CopVanState.ATTACKING: {
				// The guard keeps a van that is already opening its doors or attacking from
				// restarting the sequence.
				if(!anim.IsPlaying("doorsOpening") && !anim.IsPlaying("waterAttack")) {

					moveRight = false;
					// With barTime 15 this puts the first re-aim at barTime 12.
					vanSwitchingFactor = barTime - 3;
					waterAngle = 0;
					
					// Straightens the van so the attack faces ahead whatever yaw OVERTAKING left.
					copVan.transform.eulerAngles = new Vector3();
					anim.Play("doorsOpening");
					if(!waterCannon.active) {
						waterCannon.SetActiveRecursively(true);
					}
				}
				break;
			}
			case CopVanState.GOING: {
				StopWaterCannon();
				anim.Play("doorsClosing");
				// idle is queued behind doorsClosing, and GOING waits for doorsClosing before
				// driving away.
				anim.PlayQueued("idle");
				break;
			}
		}
	}
	
	public void OnDestroy(){
	}
}
