/*
 * Times police divers for two SwimmweJump scripts during police mode. StartPolice arms a one-off
 * delay, 2 s on stage 3 and 7 s otherwise, after which each flagged diver is sent in the lane
 * GetArea picks. While police mode lasts, each diver is sent again whenever it has stopped
 * following, up to 3 runs each, with a 5 s gap on a timer both share. On stage 3 police mode ends
 * after the left diver's third run, and leaving police mode stops the repeats.
 */
using UnityEngine;

public class DiverManager : MonoBehaviour {
	public SwimmweJump leftPoliceScript;
	public SwimmweJump rightPoliceScript;
	private bool startPolice;
	/// <summary>
	/// Shared by the first delay and the repeats; any launch resets it, so a diver just sent also
	/// holds back the other one.
	/// </summary>
	private float stateTime;
	private float waitTime;
	private float waitTimeLeft;
	private float waitTimeRight;
	
	public bool leftPolice;
	public bool rightPolice;
	public bool leftPoliceRemain;
	public bool rightPoliceRemain;
	
	private int rightPoliceCount;
	private int leftPoliceCount;
	
	private Character characterScript;
	private Enumerations.Area area;
	private bool isLeftDiverStarting;
	
	void Start () {
		characterScript = GameObject.Find("PaajiWithScooter").GetComponent<Character>();
		waitTimeLeft = waitTimeRight = 5;
	}
	
	void Update () {
		if(startPolice) {
			if(stateTime > waitTime) {
				if(leftPolice) {
					// isLeftDiverStarting and leftPoliceRemain are set before GetArea is called,
					// because GetArea reads them to pick the left diver's lane.
					isLeftDiverStarting = true;
					leftPoliceRemain = true;
					leftPoliceScript.StartFollow(GetArea());
					leftPoliceCount++;
					leftPolice = false;
				}
				if(rightPolice) {
					isLeftDiverStarting = false;
					rightPoliceScript.StartFollow(GetArea());
					rightPoliceCount++;
					rightPoliceRemain = true;
					rightPolice = false;
				}
				startPolice = false;
				stateTime = 0;
				waitTime = 0;
			}
			else {
				stateTime += Time.deltaTime;
			}
		}
		if(ObstacleManager.policeMode) {
			if(leftPoliceRemain || rightPoliceRemain) {
				// A diver is sent again only after its script reports it has stopped following,
				// and only while it has fewer than 3 runs.
				if(rightPoliceRemain && !rightPoliceScript.startFollowing && rightPoliceCount < 3 && stateTime > waitTimeRight) {
					isLeftDiverStarting = false;
					rightPoliceScript.StartFollow(GetArea());
					rightPoliceCount++;
					stateTime = 0;
				}
				if(leftPoliceRemain && !leftPoliceScript.startFollowing && leftPoliceCount < 3 && stateTime > waitTimeLeft) {
					isLeftDiverStarting = true;
					leftPoliceScript.StartFollow(GetArea());
					leftPoliceCount++;
					stateTime = 0;
				}
				stateTime += Time.deltaTime;
			}
		}
		if(ObstacleManager.policeMode) {
			// Stage 3 ends after the left diver's third run; OffPoliceMode then raises the road
			// multiplier only when it is 3, to 4.
			if(ObstacleManager.policeModeCount == 3 && leftPoliceCount == 3) {
				OffPoliceMode();
			}
		}
		if(!ObstacleManager.policeMode) {
			leftPoliceRemain = rightPoliceRemain = false;
		}
	}
	
	public void StartPolice() {
		leftPoliceCount = 0;
		rightPoliceCount = 0;
		startPolice = true;
		stateTime = 0;
		if(ObstacleManager.policeModeCount == 3) {
			waitTime = 2f;
		}
		else {
			waitTime = 7f;
		}
		leftPoliceRemain = rightPoliceRemain = false;
	}
	
	public void OffPoliceMode() {
		ObstacleManager.policeMode = false;
		if(RoadPanning.multiplier == 3 && leftPoliceCount == 3) {
			RoadPanning.multiplier++;
		}
		ObstacleManager.patternList.Clear();
		ObstacleManager.policePatternLoading = false;
		ObstacleManager.policeModeActivated = false;
	}
	
	/// <summary>
	/// Does the same clearing as OffPoliceMode but is static and leaves the multiplier unchanged.
	/// </summary>
	static public void StopPolice() {
		ObstacleManager.policeMode = false;
		ObstacleManager.patternList.Clear();
		ObstacleManager.policePatternLoading = false;
		ObstacleManager.policeModeActivated = false;
	}
	
	/// <summary>
	/// Chooses the lane a diver follows in. isLeftDiverStarting marks the left diver. Stages 3 and
	/// those not listed follow the player's current lane.
	/// </summary>
	private Enumerations.Area GetArea() {
		if(ObstacleManager.policeModeCount == 3) {
			return characterScript.characterArea;
		}
		else if(ObstacleManager.policeModeCount == 4) {
			return Enumerations.Area.Right;
		}
		else if(ObstacleManager.policeModeCount == 5) {
			if(leftPoliceRemain && isLeftDiverStarting) {
				return Enumerations.Area.Left;
			}
			else {
				return Enumerations.Area.Right;
			}
		}
		else if(ObstacleManager.policeModeCount == 6) {
			return Enumerations.Area.Mid;
		}
		else if(ObstacleManager.policeModeCount == 8) {
			if(leftPoliceRemain && isLeftDiverStarting) {
				return Enumerations.Area.Mid;
			}
			else {
				return Enumerations.Area.Right;
			}
		}
		else if(ObstacleManager.policeModeCount == 9) {
			if(leftPoliceRemain && isLeftDiverStarting) {
				return Enumerations.Area.Left;
			}
			else {
				return Enumerations.Area.Right;
			}
		}
		else if(ObstacleManager.policeModeCount == 10) {
			return Enumerations.Area.Mid;
		}
		else {
			return characterScript.characterArea;
		}
	}
}
