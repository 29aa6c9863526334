using UnityEngine;

/// <summary>
/// On any trigger entry, raises the GameFreeZone event unless the game is already in that state, so
/// repeat entries do not raise it again.
/// </summary>
public class TriggerTiltingControl : MonoBehaviour {
	void Start () {
		
	}

	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
    	if(GameEvents.GetGameState() != GameEvents.eGameEvents.GameFreeZone)
			GameEvents.TriggerEvent(GameEvents.eGameEvents.GameFreeZone);
	}
}
