/*
 * Runs waves of police vans over three CopVanControl instances. Initiate opens a launch phase in
 * which the flagged vans are started one after another over attackTime seconds, each with its
 * attack countdown. The manager then waits until all three vans are back in IDLE. At that point it
 * starts another wave on stages 8 and above while waves remain, or ends police mode. While a wave
 * runs, a timeline also switches the cannons for the two- and three-van cases, and StopPolice only
 * raises a flag that Update handles.
 */
using UnityEngine;

public class CopVanManager : MonoBehaviour {
	private bool vanControlling;
	private bool waterEffectControlling;
	
	/// <summary>
	/// Number of vans in the current wave, 1 to 3; it sets both the launch timing and the cannon
	/// timeline.
	/// </summary>
	public int noOfVan;
	public bool startVan;
	private float stateTime;
	/// <summary>
	/// Length of the launch phase, 1.2 s per van, so three vans give 3.6 s.
	/// </summary>
	private float attackTime;
	/// <summary>
	/// Seconds into the cannon timeline; it advances only while every van of that timeline is
	/// ATTACKING.
	/// </summary>
	private float waterEffectTiming;
	public bool leftVan;
	public bool rightVan;
	public bool centerVan;
	
	public CopVanControl leftVanScript;
	public CopVanControl rightVanScript;
	public CopVanControl centerVanScript;
	
	/// <summary>
	/// Static so the static StopPolice can set it; the first Update that sees it handles it and
	/// clears it.
	/// </summary>
	private static bool stopPoliceByForce;
	
	void Start() {
		stopPoliceByForce = false;
	}
	
	void Update () {
		// Nothing runs outside the GameStart game state, so all timers here pause with it.
		if(GameEvents.GetGameState() == GameEvents.eGameEvents.GameStart) {
			
		
		if(stopPoliceByForce) {
			// A barTime of 0.01 ends each attacking van's countdown on its next attack frame, so
			// the vans leave by themselves.
			leftVanScript.barTime = centerVanScript.barTime = rightVanScript.barTime = 0.01f;
			vanControlling = false;
			waterEffectControlling = false;
			ObstacleManager.policePatternLoading = false;
			ObstacleManager.policeModeActivated = false;
			leftVan = centerVan = rightVan = startVan = false;
			stopPoliceByForce = false;
		}
		if(startVan) {
			switch(noOfVan) {
				// One van: the first flagged of left, center and right starts once 1.2 s have
				// passed, with a 15 s countdown.
				case 1: {
					if(leftVan && stateTime > attackTime) {
						leftVanScript.StartVan();
						leftVanScript.barTime = 15f;
						leftVan = false;
					}
					else if(centerVan && stateTime > attackTime) {
						centerVanScript.StartVan();
						centerVanScript.barTime = 15f;
						centerVan = false;
					}
					else if(rightVan && stateTime > attackTime) {
						rightVanScript.StartVan();
						rightVanScript.barTime = 15f;
						rightVan = false;
					}

					break;
					
				}
				// Two vans, attackTime 2.4 s: on stage 9 the left van starts after 1.2 s and the
				// right one after 2.4 s; otherwise one side van starts after 1.2 s and the center
				// van after 2.4 s.
				case 2: {
					if(ObstacleManager.policeModeCount == 9) {
						if(leftVan && stateTime > attackTime/2) {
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
							if(leftVan && stateTime > attackTime/2) {
								leftVanScript.StartVan();
								leftVanScript.barTime = 15f;
								leftVan = false;
							}
							else if(rightVan && stateTime > attackTime/2) {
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
				}
				// Three vans, attackTime 3.6 s, 20 s countdowns: left after 1.2 s, right after 2.4
				// s, center after 3.6 s.
				case 3: {
					if(leftVan && stateTime > attackTime/3) {
						leftVanScript.StartVan();
						leftVanScript.barTime = 20f;
						leftVan = false;
					}
					else if(rightVan && stateTime > 2 * attackTime/3) {
						rightVanScript.StartVan();
						rightVanScript.barTime = 20f;
						rightVan = false;
					}
					else if(centerVan && stateTime > attackTime) {
						centerVanScript.StartVan();
						centerVanScript.barTime = 20f;
						centerVan = false;
					}
					break;
				}
			}
			// This uses the same strict test as the last van and runs after the launch switch, so
			// the last van starts on the frame the phase ends. It then sets pattern loading,
			// clears the pattern list and hands over to the checks below.
			if(stateTime > attackTime) {
				ObstacleManager.policePatternLoading = true;
				ObstacleManager.patternList.Clear();
				startVan = false;
				vanControlling = true;
				waterEffectControlling = true;
				stateTime = 0;
				waterEffectTiming = 0;
			}
			else {
				stateTime += Time.deltaTime;
			}
		}
		if(vanControlling) {
			// Waits until all three vans are parked in IDLE; each pass through this block counts
			// one finished wave.
			if(leftVanScript.state == CopVanControl.CopVanState.IDLE && centerVanScript.state == CopVanControl.CopVanState.IDLE && rightVanScript.state == CopVanControl.CopVanState.IDLE) {
				// Waves repeat only on stages 8, 9 and 10 or above while currentLoop is below
				// loop. Example with loop 3: Initiate sets currentLoop to 1, further waves start
				// at 1 and 2, and after the third wave currentLoop is 3 and police mode ends.
				// Stage 8 repeats one right van free to turn both ways.
				if(currentLoop < loop && ObstacleManager.policeModeCount == 8) {
					leftVan = centerVan = rightVan = false;
					waterEffectTiming = 0;
					vanControlling = false;
					stateTime = 0;
					noOfVan = 1;
					if(noOfVan > 0) {
						startVan = true;
						GamePlaySounds.play("Police");
					}
					
					attackTime = noOfVan * 1.2f;
					rightVan = true;
					rightVanScript.isLeftTurning = true;
					rightVanScript.isRightTurning = true;
				}
				else if(currentLoop < loop && ObstacleManager.policeModeCount == 9) {
					leftVan = centerVan = rightVan = false;
					waterEffectTiming = 0;
					vanControlling = false;
					stateTime = 0;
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
					waterEffectTiming = 0;
					vanControlling = false;
					stateTime = 0;
					noOfVan = 1;
					if(noOfVan > 0) {
						startVan = true;
						GamePlaySounds.play("Police");
					}
					
					attackTime = noOfVan * 1.2f;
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
					// No more waves: stages 8 and above leave police mode, the road multiplier
					// rises by one up to 10, and all police flags are cleared.
					if(ObstacleManager.policeModeCount >= 8) {
						ObstacleManager.policeMode = false;
						ObstacleManager.patternList.Clear();
					}
					if(RoadPanning.multiplier < 10) {
						RoadPanning.multiplier++;
					}
					vanControlling = false;
					waterEffectControlling = false;
					ObstacleManager.policePatternLoading = false;
					ObstacleManager.policeModeActivated = false;
					leftVan = centerVan = rightVan = false;
				}
				currentLoop++;
			}
		}
		
		// These timelines write the same cannons that each van also starts and stops in its own
		// ATTACKING logic; the two-van timeline runs only on stage 9.
		if(waterEffectControlling) {
			switch(noOfVan) {
				case 2: {
					if(leftVanScript.state == CopVanControl.CopVanState.ATTACKING && rightVanScript.state == CopVanControl.CopVanState.ATTACKING && ObstacleManager.policeModeCount == 9) {
					// To 2 s left fires and right is stopped, to 3 s left stops, to 4 s right
					// fires, to 8 s left fires and right is stopped, to 12 s right fires and left
					// stops, from 12 to 13 s nothing changes, and after 13 s right keeps firing.
					if(waterEffectTiming <= 2) {
						leftVanScript.PlayWaterCannon();
						rightVanScript.StopWaterCannon();
					}
					else if(waterEffectTiming <= 3) {
						leftVanScript.StopWaterCannon();
					}
					else if(waterEffectTiming <= 4) {
						rightVanScript.PlayWaterCannon();
					}
					else if(waterEffectTiming <= 7) {
						rightVanScript.StopWaterCannon();
						leftVanScript.PlayWaterCannon();
					}
					else if(waterEffectTiming <= 8) {
						leftVanScript.PlayWaterCannon();
					}
					else if(waterEffectTiming <= 12) {
						leftVanScript.StopWaterCannon();
						rightVanScript.PlayWaterCannon();
					}
					else if(waterEffectTiming > 13) {
						rightVanScript.PlayWaterCannon();
					}
					waterEffectTiming += Time.deltaTime;
				}
					break;
				}
				case 3: {
					if(leftVanScript.state == CopVanControl.CopVanState.ATTACKING && centerVanScript.state == CopVanControl.CopVanState.ATTACKING && rightVanScript.state == CopVanControl.CopVanState.ATTACKING) {
					// To 2 s both side vans fire and center is stopped, to 3 s left stops, to 5 s
					// center fires, to 7 s center stops, to 9 s left fires and right stops, to 12
					// s center fires, to 15 s center stops, to 17 s right fires and left stops,
					// and after that center fires.
					if(waterEffectTiming <= 2) {
						centerVanScript.StopWaterCannon();
						leftVanScript.PlayWaterCannon();
						rightVanScript.PlayWaterCannon();
					}
					else if(waterEffectTiming <= 3) {
						leftVanScript.StopWaterCannon();
					}
					else if(waterEffectTiming <= 5) {
						centerVanScript.PlayWaterCannon();
					}
					else if(waterEffectTiming <= 7) {
						centerVanScript.StopWaterCannon();
					}
					else if(waterEffectTiming <= 9) {
						rightVanScript.StopWaterCannon();
						leftVanScript.PlayWaterCannon();
					}
					else if(waterEffectTiming <= 12) {
						centerVanScript.PlayWaterCannon();
					}
					else if(waterEffectTiming <= 15) {
						centerVanScript.StopWaterCannon();
					}
					else if(waterEffectTiming <= 17) {
						rightVanScript.PlayWaterCannon();
						leftVanScript.StopWaterCannon();
					}
					else if(waterEffectTiming > 17) {
						centerVanScript.PlayWaterCannon();
					}
					waterEffectTiming += Time.deltaTime;
				}
					break;
				}
			}
		}
		}
	}

	/// <summary>
	/// Starts a police run with n vans; which vans launch comes from the public leftVan, centerVan
	/// and rightVan flags, which are not set here. An n of 0 or less opens no launch phase, and
	/// currentLoop restarts at 1 for the wave count.
	/// </summary>
	public void Initiate(int n) {
		noOfVan = n;
		if(noOfVan > 0) {
			startVan = true;
			GamePlaySounds.play("Police");
		}
		
		attackTime = noOfVan * 1.2f;
		stopPoliceByForce = false;
		currentLoop = 1;
	}
	
	
	
	/// <summary>
	/// Number of waves a run may have on stages 8 and above.
	/// </summary>
	public int loop;
	private int currentLoop;
	
	/// <summary>
	/// Only raises the stop flag for the next GameStart Update and steps the police stage counter
	/// back by one, never below zero.
	/// </summary>
	public static void StopPolice() {
		stopPoliceByForce = true;
		if(ObstacleManager.policeModeCount > 0)
			ObstacleManager.policeModeCount--;
	}
}
