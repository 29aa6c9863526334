using UnityEngine;

/// <summary>
/// Raises RoadPanning.multiplier by one, capped at 5, whenever the rider's "Collider" enters. The
/// ring is not destroyed, so a repeat entry counts again.
/// </summary>
public class MultiplierRing : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name == "Collider"){
			if(RoadPanning.multiplier < 5)
				RoadPanning.multiplier ++;
		}
	}
}
