using UnityEngine;

/// <summary>
/// When the rider's "Collider" enters, sets start on every listed ObjectTranslating, so they move
/// without waiting for their own distance check.
/// </summary>
public class ObstacleStartMoving : MonoBehaviour {
	public ObjectTranslating[] movingObstacle;

	void Start () {
		
    }
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name == "Collider"){
			for(int i = 0; i < movingObstacle.GetLength(0); i++){
				movingObstacle[i].start = true;
            }
		}
	}
}
