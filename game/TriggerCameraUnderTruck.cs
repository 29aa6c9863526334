/*
 * On trigger entry under either transition road, disables jumping on the Character found at Start.
 * Only WTRTransitionRoad also switches the camera to the Shocker setting.
 */
using UnityEngine;

public class TriggerCameraUnderTruck : MonoBehaviour {
	Character characterScript;
	// Use this for initialization
	void Start () {
		characterScript=GameObject.Find("PaajiWithScooter").GetComponent<Character>();
	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter()
	{
		if(transform.parent.name=="WTRTransitionRoad" || transform.parent.name=="RTWTransitionRoad")
		{
			characterScript.deactivateJump=true;
		}
		if(transform.parent.name=="WTRTransitionRoad")
		{
			CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Shocker);
		}
	}
}
