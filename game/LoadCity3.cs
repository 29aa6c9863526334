using UnityEngine;

/// <summary>
/// On any trigger entry, sets loadNo to 1 when the multiplier is 2. It raises the multiplier by one
/// while below 5, then destroys itself so it acts once.
/// </summary>
public class LoadCity3 : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		
	}
	
	
	void Update () {
		
	}
	void OnTriggerEnter(){
		switch(RoadPanning.multiplier){
		case 2:
			GenerateRoad.loadNo = 1;
			break;
		}
		if(RoadPanning.multiplier < 5)
			RoadPanning.multiplier ++;
		Destroy (gameObject);
	}
}
