using UnityEngine;
using Enumerations;

/// <summary>
/// Schedules two police bikes, one per side, through PolicePunchingBehaviour.StartFollow.
/// StartPolice arms a delayed first launch whose wait depends on policeModeCount. When the wait
/// expires, leftPolice and rightPolice choose which sides launch. While policeMode is on, each
/// launched side relaunches its bike after every finished run, up to three runs per side. The
/// counts then end police mode, restart both sides after 7 s, or restart the other side after 17 s.
/// </summary>
public class PoliceManager : MonoBehaviour {

	public PolicePunchingBehaviour leftPoliceScript;
	public PolicePunchingBehaviour rightPoliceScript;
	/// <summary>
	/// One-shot requests consumed when the pending wait expires.
	/// </summary>
	public bool leftPolice;
	public bool rightPolice;
	/// <summary>
	/// Marks a side whose bike should keep relaunching while policeMode is on.
	/// </summary>
	public bool leftPoliceRemain;
	public bool rightPoliceRemain;
	bool startPolice;
	/// <summary>
	/// Shared by the initial wait and the relaunch gap. StartPolice and every restart clear the
	/// remain flags, so the two blocks never add deltaTime in the same frame.
	/// </summary>
	float stateTime;
	float waitTime;
	/// <summary>
	/// Runs launched per side. The initial launch counts as the first of three.
	/// </summary>
	int rightPoliceCount;
	int leftPoliceCount;
	
	void Start () {
		
	}
	
	void Update () {
		// startPolice is true when normal police event is triggered.
		if(startPolice){
			// Wait for this time.
			if(stateTime > waitTime){
				if(leftPolice){
					leftPoliceScript.StartFollow();
					leftPoliceCount++;
					leftPoliceRemain = true;
					leftPolice = false;
	            }
	            if(rightPolice){
					rightPoliceScript.StartFollow();
					rightPoliceCount++;
					rightPoliceRemain = true;
					rightPolice = false;
	            }
				// Clearing waitTime makes later relaunches fire on the first frame after a bike
				// stops following.
				startPolice = false;
				stateTime = 0;
				waitTime = 0;
            }else{
				stateTime += Time.deltaTime;
            }
        }
	    
	    // Police event is triggerd in non normal mode.
	    // Multiple police coming from both directions.
	    if(ObstacleManager.policeMode){
            if(leftPoliceRemain || rightPoliceRemain){
                // A relaunch waits until the bike has cleared startFollowing by falling 20 units
                // behind the rider.
                if(rightPoliceRemain && !rightPoliceScript.startFollowing && rightPoliceCount < 3){
                    if(stateTime > waitTime){
                        rightPoliceScript.StartFollow();
                        rightPoliceCount++;
                        stateTime = 0;
                        waitTime = 0;
                    }
                }
                if(leftPoliceRemain && !leftPoliceScript.startFollowing && leftPoliceCount < 3){
                    if(stateTime > waitTime){
                        leftPoliceScript.StartFollow();
                        leftPoliceCount++;
                        stateTime = 0;
                        waitTime = 0;
                    }
                }
                stateTime += Time.deltaTime;
            }
        }
        
        // CASE 1 :
        // Only left side police then turn off police mode.
        if((ObstacleManager.policeMode && ObstacleManager.policeModeCount == 3 && leftPoliceCount == 3)){
            OffPoliceMode();
        }
        // CASE 2 :
        // Left and Right Police.
        else if(ObstacleManager.policeMode && ObstacleManager.policeModeCount == 8){
            // Three police came from each side.
            if(leftPoliceCount == 3 && rightPoliceCount == 3){
                // Reset all variables.
                leftPoliceRemain = false;
                rightPoliceRemain = false;
                waitTime = 7;   // Police on both side after 7 seconds.
                leftPolice = true;
                rightPolice = true;
                stateTime = 0;
                startPolice = true;
                leftPoliceCount = 0;
                rightPoliceCount = 0;
            }
        }
        // CASE 3 :
        // from left and right randomly.
        else if(ObstacleManager.policeMode && ObstacleManager.policeModeCount >= 10){
            // If both sides hit 3 on the same frame, both request flags end up set and both sides
            // launch after 17 s.
            if(leftPoliceCount == 3){
                // Reset all variables.
                leftPoliceRemain = false;
                rightPoliceRemain = false;
                waitTime = 17;
                rightPolice = true;
                stateTime = 0;
                startPolice = true;
                leftPoliceCount = 0;
                rightPoliceCount = 0;
            }
            
            if(rightPoliceCount == 3){
                // Reset all variables.
                leftPoliceRemain = false;
                rightPoliceRemain = false;
                waitTime = 17;
                leftPolice = true;
                stateTime = 0;
                startPolice = true;
                leftPoliceCount = 0;
                rightPoliceCount = 0;
            }
        }
	    // Only relaunches stop here; a launch already pending through startPolice still fires,
	    // since that block ignores policeMode.
	    if(!ObstacleManager.policeMode){
	        leftPoliceRemain = false;
	        rightPoliceRemain = false;
        }
	}
	
	public void StartPolice(){
		leftPoliceCount = 0;
		rightPoliceCount = 0;
		startPolice = true;
		stateTime = 0;
		// CASE 1.
		if(ObstacleManager.policeModeCount == 2){
			waitTime = 5;
		}
		// CASE 2.
		else if(ObstacleManager.policeModeCount == 3){
			waitTime = 1;
		}
		// CASE 3.
		else if(ObstacleManager.policeModeCount >= 8){
			waitTime = 8;
        }else{
			waitTime = 1;
        }
		
		leftPoliceRemain = false;
		rightPoliceRemain = false;
    }

	public void OffPoliceMode(){
		ObstacleManager.policeMode = false;
		// Capped at 10 here, higher than the cap of 5 used by the rings and loaders.
		if (RoadPanning.multiplier < 10)
			RoadPanning.multiplier ++;
		ObstacleManager.patternList.Clear ();
		ObstacleManager.policePatternLoading = false;
		ObstacleManager.policeModeActivated = false;
	}
	
	/// <summary>
	/// Same shutdown as OffPoliceMode but without the multiplier bonus, and callable without an
	/// instance.
	/// </summary>
	public static void StopPolice(){
		ObstacleManager.policeMode = false;
		ObstacleManager.patternList.Clear ();
		ObstacleManager.policePatternLoading = false;
		ObstacleManager.policeModeActivated = false;
	}
}
