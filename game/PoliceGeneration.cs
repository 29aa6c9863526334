/*
 * When an object named Collider enters this trigger, starts a road or water police chase unless
 * PowerUp.progressBars[0] is active, and records the result in ObstacleManager's static flags.
 */
using UnityEngine;

public class PoliceGeneration : MonoBehaviour {
	PoliceManager police;
	CopVanManager copManager;
	PoliceBoatManager boatManager;
	DiverManager diverManager;

	// Use this for initialization
	void Start () {
		police = GameObject.Find ("Police").GetComponent <PoliceManager> ();
		copManager = GameObject.Find ("Van").GetComponent<CopVanManager> ();
		boatManager = GameObject.Find ("WaterBoat").GetComponent<PoliceBoatManager> ();
		diverManager = GameObject.Find ("Divers").GetComponent<DiverManager> ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider other){
		if(other.name == "Collider"){
			if(!PowerUp.progressBars[0].IsActive){
				if(RoadPanning.policeMode==0){
					// TriggerEvent runs the registered handlers and then stores the game state, so
					// with no handler on FirstPoliceMode nothing happens.
					GameEvents.TriggerEvent(GameEvents.eGameEvents.FirstPoliceMode);
				}
				if(!ObstacleManager.waterRoadMode){
					copManager.Initiate(ObstacleManager.policeNum);

					//To add police bike on road
					if(ObstacleManager.policeBike){
						// The policeBike flag is cleared after use, so the bike starts once each
						// time the flag is raised; the divers below follow the same rule.
						police.StartPolice();
						ObstacleManager.policeBike=false;
					}
				}
				else if(ObstacleManager.waterRoadMode){
					boatManager.Initiate(ObstacleManager.policeNum);

					//To add divers to follow character in water.
					if(ObstacleManager.diver){
						diverManager.StartPolice();
						ObstacleManager.diver = false;
					}
				}
				ObstacleManager.policeModeActivated = true;
			}
			else{
				ObstacleManager.policeMode = false;
			}
		}
	}
}
