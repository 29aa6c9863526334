using UnityEngine;

public class CameraDamagedRoadTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter()
	{
		// Damaged stretches reuse the WaterRoad framing.
		CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.WaterRoad);
	}
}
