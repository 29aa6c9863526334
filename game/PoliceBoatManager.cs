/*
 * Runs up to three police boats, one per lane, in waves of attacks. Initiate starts a wave: during
 * a launch phase lasting attackTime the boats are started one by one at fractions of it. Once
 * every boat is back in IDLE, another wave is set up or police mode ends, depending on loop and
 * ObstacleManager.policeModeCount. While boats attack, a timed schedule can turn their water
 * cannons on and off in turn. StopPolice sets a shared flag that the next Update applies.
 */
using UnityEngine;

public class PoliceBoatManager : MonoBehaviour {
	/// <summary>
	/// Boats in the current wave; picks the launch timing and the water schedule.
	/// </summary>
	public int noOfVan;

	public bool startVan;

	/// <summary>
	/// Lanes still waiting to launch in this wave; each flag is cleared once its boat starts.
	/// </summary>
	public bool leftVan;
	public bool rightVan;
	public bool centerVan;

	public PoliceBoatControl leftVanScript;
	public PoliceBoatControl rightVanScript;
	public PoliceBoatControl centerVanScript;

	/// <summary>
	/// Set when the launch phase ends; Update then waits for all three boats to be IDLE.
	/// </summary>
	private bool vanControlling;
	private bool waterEffectControlling;
	private float stateTime;
	/// <summary>
	/// Launch phase length: 1.2 seconds per boat.
	/// </summary>
	private float attackTime;
	/// <summary>
	/// Seconds the water schedule has run; it advances only while the needed boats all attack.
	/// </summary>
	private float waterEffectTiming;

	/// <summary>
	/// Static so StopPolice needs no instance; every manager reads and clears it.
	/// </summary>
	private static bool stopPoliceByForce;

	/// <summary>
	/// Total waves when policeModeCount is 8 or more: Initiate sets currentLoop to 1 and further
	/// waves start only while currentLoop is below loop, so loop 3 gives three waves.
	/// </summary>
	public int loop;
	private int currentLoop;

	void Start() {
		stopPoliceByForce = false;
	}

	void Update () {
		// Nothing runs outside the GameStart game state, so all timers pause then.
		if(GameEvents.GetGameState() == GameEvents.eGameEvents.GameStart) {
			if(stopPoliceByForce) {
				// A barTime of 0.01 makes an attacking boat's countdown end almost at once and
				// send it to GOING; clearing the launch and control flags keeps a new wave from
				// starting.
				leftVanScript.barTime = centerVanScript.barTime = rightVanScript.barTime = 0.01f;
				vanControlling = false;
				waterEffectControlling = false;
				ObstacleManager.policePatternLoading = false;
				ObstacleManager.policeModeActivated = false;
				leftVan = centerVan = rightVan = startVan = false;
				stopPoliceByForce = false;
			}

			// State manager
            if (startVan)
			{
				// Two boats with count 9 launch left at half the phase and right at its end,
				// otherwise one side boat at half and the centre at the end. Three boats launch
				// left, right, centre at one, two and three thirds, e.g. 1.2, 2.4 and 3.6 seconds.
				switch(noOfVan) {
					case 1:
                        if (leftVan && stateTime > attackTime)
						{
							leftVanScript.StartVan();
							leftVanScript.barTime = 15f;
							leftVan = false;
						}
                        else if (centerVan && stateTime > attackTime)
						{
							centerVanScript.StartVan();
							centerVanScript.barTime = 15f;
							centerVan = false;
						}
                        else if (rightVan && stateTime > attackTime)
						{
							rightVanScript.StartVan();
							rightVanScript.barTime = 15f;
							rightVan = false;
						}
						break;
					case 2:
						if(ObstacleManager.policeModeCount == 9) {
							if(leftVan && stateTime > attackTime / 2f) {
								leftVanScript.StartVan();
								leftVanScript.barTime = 15f;
								leftVan = false;
							}
							if(rightVan && stateTime > attackTime) {
								rightVanScript.StartVan();
								rightVanScript.barTime = 15f;
								rightVan = false;
							}
						}
						else {
							if(leftVan || rightVan) {
								if(leftVan && stateTime > attackTime / 2f) {
									leftVanScript.StartVan();
									leftVanScript.barTime = 15f;
									leftVan = false;
								}
								else if(rightVan && stateTime > attackTime / 2f) {
									rightVanScript.StartVan();
									rightVanScript.barTime = 15f;
									rightVan = false;
								}
							}
							if(centerVan && stateTime > attackTime) {
								centerVanScript.StartVan();
								centerVanScript.barTime = 15f;
								centerVan = false;
							}
						}
						break;
					case 3:
                        if (leftVan && stateTime > attackTime / 3f)
						{
							leftVanScript.StartVan();
							leftVanScript.barTime = 20f;
							leftVan = false;
						}
                        else if (rightVan && stateTime > 2f * attackTime / 3f)
						{
							rightVanScript.StartVan();
							rightVanScript.barTime = 20f;
							rightVan = false;
						}
                        else if (centerVan && stateTime > attackTime)
						{
							centerVanScript.StartVan();
							centerVanScript.barTime = 20f;
							centerVan = false;
						}
						break;
				}

                // End of the launch phase: ObstacleManager starts loading police patterns, and
                // control passes to the idle check and the water schedule.
                if (stateTime > attackTime)
				{
					ObstacleManager.policePatternLoading = true;
					ObstacleManager.patternList.Clear();
					startVan = false;
					vanControlling = true;
					waterEffectControlling = true;
					stateTime = 0f;
					waterEffectTiming = 0f;
				}
				else {
					stateTime += Time.deltaTime;
				}
			}

			// All three must be IDLE, so the next step waits until every launched boat has driven
			// off and parked.
			if(vanControlling &&
                leftVanScript.state == PoliceBoatControl.CopVanState.IDLE &&
                centerVanScript.state == PoliceBoatControl.CopVanState.IDLE &&
                rightVanScript.state == PoliceBoatControl.CopVanState.IDLE)
			{
				// Count 8: a single right-lane boat that may aim at any lane.
				if(currentLoop < loop && ObstacleManager.policeModeCount == 8) {
					leftVan = centerVan = rightVan = false;
					waterEffectTiming = 0f;
					vanControlling = false;
					stateTime = 0f;

					noOfVan = 1;
					if(noOfVan > 0) {
						startVan = true;
						GamePlaySounds.play("Police");
					}
					// Same timing as Initiate, but currentLoop is not reset.
					attackTime = noOfVan * 1.2f;
					
					rightVan = true;
					rightVanScript.isLeftTurning = true;
					rightVanScript.isRightTurning = true;
				}
				else if(currentLoop < loop && ObstacleManager.policeModeCount == 9) {
					leftVan = centerVan = rightVan = false;
					waterEffectTiming = 0f;
					vanControlling = false;
					stateTime = 0f;
					
					noOfVan = 2;
					if(noOfVan > 0) {
						startVan = true;
						GamePlaySounds.play("Police");
					}
					attackTime = noOfVan * 1.2f;
					
					rightVan = true;
					leftVan = true;
					rightVanScript.isLeftTurning = false;
					rightVanScript.isRightTurning = false;
					leftVanScript.isLeftTurning = false;
					leftVanScript.isRightTurning = false;
				}
				else if(currentLoop < loop && ObstacleManager.policeModeCount >= 10) {
					leftVan = centerVan = rightVan = false;
					waterEffectTiming = 0f;
					vanControlling = false;
					stateTime = 0f;
					
					noOfVan = 1;
					if(noOfVan > 0) {
						startVan = true;
						GamePlaySounds.play("Police");
					}
					attackTime = noOfVan * 1.2f;
					
					// Alternates lanes: odd currentLoop uses the left boat, even uses the right.
					if(currentLoop % 2 == 1) {
						leftVan = true;
						leftVanScript.isLeftTurning = true;	
						leftVanScript.isRightTurning = true;
					}
					else {
						rightVan = true;
						rightVanScript.isLeftTurning = true;	
						rightVanScript.isRightTurning = true;
					}
				}
				else {
					// No waves left: police mode ends and RoadPanning.multiplier rises by one, up
					// to 10.
					if(ObstacleManager.policeModeCount >= 8) {
						ObstacleManager.policeMode = false;
						ObstacleManager.patternList.Clear();
					}
					if(RoadPanning.multiplier < 10) RoadPanning.multiplier ++;
					vanControlling = false;
					waterEffectControlling = false;
					ObstacleManager.policePatternLoading = false;
					ObstacleManager.policeModeActivated = false;
					leftVan = centerVan = rightVan = false;
				}
				// Counted on each idle check that runs, including the one that ends police mode.
				currentLoop ++;
			}

			if(waterEffectControlling) {
				// Schedules exist only for two and three boats.
				switch(noOfVan) {
					case 2:
						if(leftVanScript.state == PoliceBoatControl.CopVanState.ATTACKING &&
						   rightVanScript.state == PoliceBoatControl.CopVanState.ATTACKING &&
						   ObstacleManager.policeModeCount == 9) {
							// Two-boat timeline in seconds: left sprays to 2, both are off from 2
							// to 3, right sprays from 3 to 4, left from 4 to 8, then right from 8
							// on; nothing changes between 12 and 13.
							if(waterEffectTiming <= 2f) {
								leftVanScript.PlayWaterCannon();
								rightVanScript.StopWaterCannon();
							}
							else if(waterEffectTiming <= 3f) {
								leftVanScript.StopWaterCannon();
							}
							else if(waterEffectTiming <= 4f) {
								rightVanScript.PlayWaterCannon();
							}
							else if(waterEffectTiming <= 7f) {
								rightVanScript.StopWaterCannon();
								leftVanScript.PlayWaterCannon();
							}
							else if(waterEffectTiming <= 8f) {
								leftVanScript.PlayWaterCannon();
							}
							else if(waterEffectTiming <= 12f) {
								leftVanScript.StopWaterCannon();
								rightVanScript.PlayWaterCannon();
							}
							else if(waterEffectTiming > 13f) {
								rightVanScript.PlayWaterCannon();
							}
							waterEffectTiming += Time.deltaTime;
						}
						break;
					case 3:
						if(leftVanScript.state == PoliceBoatControl.CopVanState.ATTACKING &&
						   centerVanScript.state == PoliceBoatControl.CopVanState.ATTACKING &&
						   rightVanScript.state == PoliceBoatControl.CopVanState.ATTACKING) {
							// Each band switches some cannons and leaves the rest as they were;
							// e.g. the right cannon, started before 2 seconds, keeps spraying
							// until the band from 7 to 9 stops it.
							if(waterEffectTiming <= 2f) {
								centerVanScript.StopWaterCannon();
								leftVanScript.PlayWaterCannon();
								rightVanScript.PlayWaterCannon();
							}
							else if(waterEffectTiming <= 3f) {
								leftVanScript.StopWaterCannon();
							}
							else if(waterEffectTiming <= 5f) {
								centerVanScript.PlayWaterCannon();
							}
							else if(waterEffectTiming <= 7f) {
								centerVanScript.StopWaterCannon();
							}
							else if(waterEffectTiming <= 9f) {
								rightVanScript.StopWaterCannon();
								leftVanScript.PlayWaterCannon();
							}
							else if(waterEffectTiming <= 12f) {
								centerVanScript.PlayWaterCannon();
							}
							else if(waterEffectTiming <= 15f) {
								centerVanScript.StopWaterCannon();
							}
							else if(waterEffectTiming <= 17f) {
								rightVanScript.PlayWaterCannon();
								leftVanScript.StopWaterCannon();
							}
							else if(waterEffectTiming > 17f) {
								centerVanScript.PlayWaterCannon();
							}
							waterEffectTiming += Time.deltaTime;
						}
						break;
				}
			}
		}
	}

	/// <summary>
	/// Starts the first wave with n boats and clears any pending forced stop; n of 0 or less sets
	/// no launch.
	/// </summary>
	public void Initiate(int n) {
		noOfVan = n;
		if(n > 0) {
			startVan = true;
			GamePlaySounds.play("Police");
		}
		attackTime = n * 1.2f;
		stopPoliceByForce = false;
		currentLoop = 1;
	}

	/// <summary>
	/// Only sets the flag; the stop itself happens in the next Update during GameStart. The count
	/// is lowered by one but never below 0 from here.
	/// </summary>
	public static void StopPolice() {
		stopPoliceByForce = true;
		if(ObstacleManager.policeModeCount > 0) ObstacleManager.policeModeCount --;
	}
}
