using UnityEngine;

/// <summary>
/// On any trigger entry, sets loadNo to 1 when the multiplier is 1. It raises the multiplier by one
/// while below 5, then destroys itself.
/// </summary>
public class LoadCity2 : MonoBehaviour {

	void Start () {
		
	}
	
	
	void Update () {
		
	}
	void OnTriggerEnter(){
		switch(RoadPanning.multiplier){
		case 1:
			GenerateRoad.loadNo = 1;
			break;
		}
		if(RoadPanning.multiplier < 5)
			RoadPanning.multiplier ++;
		Destroy (gameObject);
	}
}
