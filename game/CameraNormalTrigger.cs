using UnityEngine;

public class CameraNormalTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter()
	{
		// Brings back the standard framing and target offset.
		CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Normal);
	}
}
