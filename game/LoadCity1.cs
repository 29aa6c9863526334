using UnityEngine;

/// <summary>
/// On any trigger entry, sets loadNo to 1 at multiplier 3 or -1 at multiplier 4. It then raises the
/// multiplier by one up to 5 and destroys itself, so it fires once.
/// </summary>
public class LoadCity1: MonoBehaviour {

	void Start () {
		
	}
	
	
	void Update () {
		
	}
	void OnTriggerEnter(){
		switch (RoadPanning.multiplier){
		case 3:
			GenerateRoad.loadNo = 1;
			break;
		case 4:
			GenerateRoad.loadNo = -1;
			break;
		}
		
		if(RoadPanning.multiplier < 5)
			RoadPanning.multiplier ++;
		Destroy(gameObject);
	}
}
