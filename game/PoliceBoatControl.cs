/*
 * Drives one police boat through a per-frame state machine. The boat waits parked, then comes up
 * from behind in a lane beside the player's while a blinking warning light is drawn. It steers
 * into a lane ahead, holds a fixed gap in front of the player and sprays a water cannon until
 * barTime runs out, then drives off and parks again. A manager starts it with StartVan and sets
 * barTime and the turning flags, and ObstacleManager statics are updated when the attack timer
 * ends. Every state change goes through ChangeState, which places the boat and resets timers for
 * the new state.
 */
using UnityEngine;

public class PoliceBoatControl : MonoBehaviour {
	/// <summary>
	/// Forward speed in units per second, used both while coming up from behind and while
	/// overtaking.
	/// </summary>
	public static float VAN_COMING_SPEED = 5f;
	public static float VAN_TURNING_SPEED = 20f;
	public static float VAN_TURNING_SPEED_INFRONT = 80f;
	public static float VAN_TRANSLATION_SPEED_INFRONT = 2.5f;
	/// <summary>
	/// Used in GOING after the one-second door delay; the boat is parked once it is 200 units ahead
	/// of the player.
	/// </summary>
	public static float VAN_GOING_SPEED = 60f;
	/// <summary>
	/// Gap along z ahead of the player: reaching it ends OVERTAKING, and ATTACKING pins the boat at
	/// this gap every frame.
	/// </summary>
	public static float VAN_DISTANCE_FROM_PLAYER = 12f;

	public GameObject copVan;
	public GameObject waterCannon;
	public GameObject barPosition;
	public GUISkin copVanSkin;
	
	private GameObject currentPlayer;
	private Animation anim;

	private float waterAngle;

	private Character script;

    /// <summary>
    /// Lane the boat starts in, chosen in ChangeState; RotateLeft and RotateRight take their x
    /// bounds from it, and OnGUI takes the light's side from it.
    /// </summary>
    private Enumerations.Area area;
	private bool moveRight;

    /// <summary>
    /// Player's lane captured at launch and refreshed by RotateCannon each time it aims.
    /// </summary>
    private Enumerations.Area targetArea;

	/// <summary>
	/// The barTime value at which the cannon next retargets; it starts at barTime minus 3 and drops
	/// by 3 on each retarget.
	/// </summary>
	private float vanSwitchingFactor;

	/// <summary>
	/// Swings between about -0.2 and 0.2, with moveRight giving the direction; its sign picks which
	/// of two warning light styles OnGUI draws.
	/// </summary>
	private float warningBlink;

	private float waterCannonTurningTime;

    /// <summary>
    /// Lane the boat steers into while overtaking; it also decides which attack animations
    /// RotateCannon may crossfade to.
    /// </summary>
    public Enumerations.Area destinationArea;

	public CopVanState state;

	/// <summary>
	/// Hit box of the water jet: zero size until attacking, then a thin box whose depth grows while
	/// the cannon is on.
	/// </summary>
	private BoxCollider collider;

	/// <summary>
	/// Delay in seconds before the first shot in ATTACKING and before driving off in GOING; both
	/// states count it down only while it is above zero.
	/// </summary>
	private float doorOpenTime = 1f;

	private bool isWaterPlaying;

	public enum CopVanState {
		IDLE, COMING_FROM_SIDE, OVERTAKING, OVERTAKING_INFRONT, ATTACKING, GOING
	}

	/// <summary>
	/// Set while the cannon pauses to retarget; waterCannonTurningTime times the pause.
	/// </summary>
	public bool isWaterCannonTurning;

	/// <summary>
	/// Allow the side-aimed animations in RotateCannon and the pause-and-retarget on each 3-second
	/// step of barTime.
	/// </summary>
	public bool isLeftTurning;
	public bool isRightTurning;

	/// <summary>
	/// Seconds of attack left, set by the manager at launch; once it runs out the boat switches to
	/// GOING.
	/// </summary>
	public float barTime;

	void Start () {
		collider = gameObject.GetComponent<BoxCollider>();
		// Zero size so the jet hits nothing before an attack starts.
		collider.size= new Vector3(0, 0, 0);
		// Player object is looked up by name; its Character component supplies the player's lane.
		currentPlayer = GameObject.Find("PaajiWithScooter");
		anim = copVan.gameObject.GetComponent<Animation>();
		script = currentPlayer.GetComponent<Character>();

		ChangeState(CopVanState.IDLE);
	}

	void Update () {
		switch (state) {
			case CopVanState.IDLE:
				break;
			case CopVanState.COMING_FROM_SIDE:
				// The check comes before the move, so the switch happens on the first frame the
				// boat is less than 2 units behind the player.
				if(copVan.transform.position.z > currentPlayer.transform.position.z - 2f) {
					ChangeState(CopVanState.OVERTAKING);
				}
				copVan.transform.Translate(Vector3.forward * VAN_COMING_SPEED * Time.deltaTime);
				// Triangle wave for the warning light: from 0.2 it falls to -0.2, flips moveRight
				// and rises back, so each light style shows for about 0.4 seconds of a 0.8 second
				// cycle.
				if(moveRight == false && warningBlink > -0.2f) {
					warningBlink -= Time.deltaTime;
					if(warningBlink < -0.2f) moveRight = true;
				}
				else if(moveRight == true && warningBlink < 0.2f) {
					warningBlink += Time.deltaTime;
					if(warningBlink > 0.2f) moveRight = false;
				}
				break;
			case CopVanState.OVERTAKING:
				if(copVan.transform.position.z > currentPlayer.transform.position.z + VAN_DISTANCE_FROM_PLAYER) {
					ChangeState (CopVanState.ATTACKING);
				}
				copVan.transform.Translate(Vector3.forward * VAN_COMING_SPEED * Time.deltaTime);

				// Steering depends on start lane and destination, and equal lanes do nothing. A
				// turn from one side lane to the other passes true so the boat keeps steering past
				// the middle bound.
				switch(area) {
					case Enumerations.Area.Mid:
						switch(destinationArea) {
							case Enumerations.Area.Left:
								RotateLeft(VAN_TURNING_SPEED, false);
								break;
							case Enumerations.Area.Right:
                                RotateRight(VAN_TURNING_SPEED, false);
								break;
						}
						break;
					case Enumerations.Area.Left:
						switch(destinationArea) {
							case Enumerations.Area.Mid:
                                RotateRight(VAN_TURNING_SPEED, false);
								break;
							case Enumerations.Area.Right:
                                RotateRight(VAN_TURNING_SPEED, true);
								break;
						}
						break;
					case Enumerations.Area.Right:
						switch(destinationArea) {
							case Enumerations.Area.Mid:
								RotateLeft(VAN_TURNING_SPEED, false);
								break;
							case Enumerations.Area.Left:
								RotateLeft(VAN_TURNING_SPEED, true);
								break;
						}
						break;
				}
				break;
			case CopVanState.ATTACKING:
				// Counts down to just below zero and then holds; the first shot waits until it is
				// negative.
				doorOpenTime = doorOpenTime > 0f ? doorOpenTime - Time.deltaTime : doorOpenTime;
				if(isWaterPlaying) {
					// While spraying, the jet box deepens by 0.02 per frame and falls back to 0
					// once it reaches 1.8, so the hit area sweeps out again and again; the growth
					// is per frame, not per second.
					float zBounds = 0f;
					if(collider.size.z < 1.8f) zBounds = collider.size.z + 0.02f;
					collider.size = new Vector3(0.025f, 0.05f, zBounds);
				}
				else {
					collider.size = new Vector3(0.025f, 0.05f, 0.1f);
				}

				// Retarget steps: with barTime 15 the factor starts at 12, so retargets fire as
				// barTime passes below 12, 9, 6 and 3, after which the factor is 0 and the test
				// stays false. Only a boat allowed to turn stops its cannon for the 1 second
				// pause.
				if(vanSwitchingFactor > 2f && barTime - vanSwitchingFactor < 0) {
					vanSwitchingFactor -= 3f;
					if(isLeftTurning || isRightTurning) {
						isWaterCannonTurning = true;
						waterCannonTurningTime = 1f;
						StopWaterCannon();
					}
				}
				else if(doorOpenTime < 0f && !anim.IsPlaying("waterAttack") && !anim.IsPlaying("leftAttack") && !anim.IsPlaying("rightAttack")) {
					isWaterCannonTurning = true;
					waterCannonTurningTime = 0.5f;
					anim.Play("waterAttack");
				}
				else if(anim.IsPlaying("waterAttack") || anim.IsPlaying("leftAttack") || anim.IsPlaying("rightAttack")) {
					// The cannon is shut off for the last half second of the attack.
					if(barTime < 0.5f) StopWaterCannon();
					if(barTime > 0f) {
						barTime -= Time.deltaTime;
						// On the frame the timer runs out, ObstacleManager leaves police mode for
						// counts below 8, or stops loading police patterns for counts 9 and 10;
						// count 8 changes nothing here.
						if(barTime <= 0f) {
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
						// barTime reached zero on an earlier frame, so the attack ends here.
						ChangeState (CopVanState.GOING);
					}
					// With a 1 second timer the cannon stays off for the first half second, the
					// animation is crossfaded toward the player's lane during the second half,
					// then spraying resumes.
					if(isWaterCannonTurning) {
						if(waterCannonTurningTime < 0.5f) {
							RotateCannon();
						}
						if(waterCannonTurningTime > 0f) waterCannonTurningTime -= Time.deltaTime;
						else if(waterCannonTurningTime < 0f) {
							PlayWaterCannon();
							isWaterCannonTurning = false;
						}
					}
					copVan.transform.position = new Vector3(copVan.transform.position.x, copVan.transform.position.y, currentPlayer.transform.position.z + VAN_DISTANCE_FROM_PLAYER);
				}
				break;
			case CopVanState.GOING:
				doorOpenTime = doorOpenTime > 0f ? doorOpenTime - Time.deltaTime : doorOpenTime;
				// Parks back in IDLE once 200 units ahead of the player.
				if(copVan.transform.position.z > currentPlayer.transform.position.z + 200f) {
					ChangeState (CopVanState.IDLE);
				}
				// Waits out the one-second delay set by ChangeState before driving off.
				if(doorOpenTime < 0f) {
					copVan.transform.Translate(Vector3.forward * VAN_GOING_SPEED * Time.deltaTime);
				}
				break;
		}
	}

	/// <summary>
	/// isWaterPlaying, the sound and the particles are changed together; ATTACKING reads
	/// isWaterPlaying to size the jet collider.
	/// </summary>
	public void StopWaterCannon() {
		GamePlaySounds.stop("Water");
		isWaterPlaying = false;
		waterCannon.GetComponent<ParticleSystem>().Stop();
	}
	
	public void PlayWaterCannon() {
		// The sound is only started when not already playing, as the manager's schedule may call
		// this every frame.
		if(!GamePlaySounds.isPlaying("Water")) GamePlaySounds.play("Water");
		isWaterPlaying = true;
		waterCannon.GetComponent<ParticleSystem>().Play();
	}

	/// <summary>
	/// Picks a crossfade from the boat's destination lane and the player's lane: waterAttack when
	/// the two match, a side animation only when the matching turning flag is set; other pairs keep
	/// the current animation.
	/// </summary>
	private void RotateCannon() {
		switch(destinationArea) {
			case Enumerations.Area.Left:
                if (script.characterArea == Enumerations.Area.Left)
					anim.CrossFade("waterAttack");
                else if (isRightTurning && script.characterArea == Enumerations.Area.Right)
					anim.CrossFade("rightAttack");
                else if (isRightTurning && script.characterArea == Enumerations.Area.Mid)
					anim.CrossFade("rightAttack");
				break;
			case Enumerations.Area.Mid:
                if (isLeftTurning && script.characterArea == Enumerations.Area.Left)
					anim.CrossFade("leftAttack");
                else if (isRightTurning && script.characterArea == Enumerations.Area.Right)
					anim.CrossFade("rightAttack");
                else if (script.characterArea == Enumerations.Area.Mid)
					anim.CrossFade("waterAttack");
				break;
			case Enumerations.Area.Right:
                if (isLeftTurning && script.characterArea == Enumerations.Area.Mid)
					anim.CrossFade("leftAttack");
                else if (isLeftTurning && script.characterArea == Enumerations.Area.Left)
					anim.CrossFade("leftAttack");
                else if (script.characterArea == Enumerations.Area.Right)
					anim.CrossFade("waterAttack");
				break;
		}
		targetArea = script.characterArea;
	}

	/// <summary>
	/// crossesTwoLanes true means the turn crosses two lanes, so the x bound stays 0 and the boat
	/// steers further over. Once past the bound, the yaw eases back toward zero and then snaps to it.
	/// </summary>
	private void RotateLeft(float speed, bool crossesTwoLanes) {
		// Bound is 0 from the left lane, -1.1 from the middle, and 1.1 from the right unless the
		// turn crosses two lanes.
		float leftBounds = 0;
		switch(area) {
			case Enumerations.Area.Left:
				break;
			case Enumerations.Area.Mid:
				leftBounds = -1.1f;
				break;
			case Enumerations.Area.Right:
                if (!crossesTwoLanes)
					leftBounds = 1.1f;
				break;
		}
		if(copVan.transform.position.x > leftBounds) {
			copVan.transform.Rotate(-Vector3.up * speed * Time.deltaTime);
		}
		else if(360f - copVan.transform.eulerAngles.y < 180f) {
			copVan.transform.Rotate(Vector3.up * speed * Time.deltaTime);
		}
		else {
			copVan.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Mirror of RotateLeft: crossesTwoLanes true lets a boat from the left lane steer past the middle
	/// bound of -1.1.
	/// </summary>
	private void RotateRight(float speed, bool crossesTwoLanes) {
		float rightBounds = 0;
		switch(area) {
			case Enumerations.Area.Left:
                if (!crossesTwoLanes)
					rightBounds = -1.1f;
				break;
			case Enumerations.Area.Mid:
				rightBounds = 1.1f;
				break;
			case Enumerations.Area.Right:
				break;
		}
		if(copVan.transform.position.x < rightBounds) {
			copVan.transform.Rotate(Vector3.up * speed * Time.deltaTime);
		}
		else if((360f - copVan.transform.eulerAngles.y) % 360f > 180f) {
			copVan.transform.Rotate(-Vector3.up * speed * Time.deltaTime);
		}
		else {
			copVan.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Drawn only while the boat comes up from behind: a left-lane start shows the light at the
	/// left, a right-lane start at the right, and from the middle it sits opposite the player's
	/// lane; nothing is drawn if targetArea is Mid.
	/// </summary>
	void OnGUI() {
		if(state == CopVanState.COMING_FROM_SIDE) {
			GUI.skin = copVanSkin;
			switch(area) {
				case Enumerations.Area.Left:
					if(warningBlink > 0f) {
						GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0, 336, 160, 128), string.Empty, "WarningLightOne");
					}
					else {
						GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0, 336, 160, 128), string.Empty, "WarningLightTwo");
					}
					break;
				case Enumerations.Area.Mid:
                    if (targetArea == Enumerations.Area.Left)
					{
						if(warningBlink > 0f) {
							GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(320, 336, 160, 128), string.Empty, "WarningLightOne");
						}
						else {
							GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(320, 336, 160, 128), string.Empty, "WarningLightTwo");
						}
					}
					else if(targetArea == Enumerations.Area.Right) {
						if(warningBlink > 0f) {
							GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0, 336, 160, 128), string.Empty, "WarningLightOne");
						}
						else {
							GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(0, 336, 160, 128), string.Empty, "WarningLightTwo");
						}
					}
					break;
				case Enumerations.Area.Right:
					if(warningBlink > 0f) {
						GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(320, 336, 160, 128), string.Empty, "WarningLightOne");
					}
					else {
						GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(320, 336, 160, 128), string.Empty, "WarningLightTwo");
					}
					break;
			}
		}
	}
	
	public void StartVan() {
		ChangeState(CopVanState.COMING_FROM_SIDE);
	}
	
	/// <summary>
	/// The field is set first, then the one-time setup for the new state runs; a state with no
	/// case, such as OVERTAKING, only changes the field.
	/// </summary>
	void ChangeState(CopVanState state) {
		this.state = state;
		switch(state) {
			case CopVanState.IDLE:
				StopWaterCannon();
				// Parks the boat at a fixed position with zero yaw.
				copVan.transform.position = new Vector3(0, -3, -14);
				copVan.transform.eulerAngles = new Vector3(0, 0, 0);
				anim.Play("idle");
				break;
			case CopVanState.COMING_FROM_SIDE:
				StopWaterCannon();
				warningBlink = 0.2f;
				moveRight = false;
                // The boat starts 10 units behind the player in a lane beside theirs: the middle
                // lane when the player is on a side, otherwise the left or right lane at random,
                // 2.2 units out.
                if (script.characterArea == Enumerations.Area.Left || script.characterArea == Enumerations.Area.Right)
				{
					copVan.transform.position = new Vector3(0, copVan.transform.position.y, currentPlayer.transform.position.z - 10f);
					area = Enumerations.Area.Mid;
				}
                else if (script.characterArea == Enumerations.Area.Mid)
				{
					if(Random.Range(0, 2) == 0) {
						copVan.transform.position = new Vector3(-2.2f, copVan.transform.position.y, currentPlayer.transform.position.z - 10f);
						area = Enumerations.Area.Left;
					}
					else {
						copVan.transform.position = new Vector3(2.2f, copVan.transform.position.y, currentPlayer.transform.position.z - 10f);
						area = Enumerations.Area.Right;
					}
				}
				targetArea = script.characterArea;
				break;
			case CopVanState.OVERTAKING_INFRONT:
				StopWaterCannon();
				area = targetArea;
				targetArea = script.characterArea;
				break;
			case CopVanState.ATTACKING:
				// Setup is skipped while waterAttack is still playing; e.g. barTime 15 sets the
				// first retarget point at 12.
				if(!anim.IsPlaying("waterAttack")) {
					doorOpenTime = 1f;
					moveRight = false;
					vanSwitchingFactor = barTime - 3f;
					waterAngle = 0f;
					copVan.transform.eulerAngles = new Vector3();
					if(!waterCannon.active) waterCannon.SetActiveRecursively(true);
				}
				break;
			case CopVanState.GOING:
				// Gives a one-second pause before the boat drives off.
				doorOpenTime = 1f;
				StopWaterCannon();
				anim.Play("idle");
				break;
		}
	}

	public void OnDestroy() {
	}
}
