/*
 * In the GameFreeZone state, turns this object about the world z axis through a pivot object. It
 * turns by 5 times the static rotation, clamped to ±2 degrees per frame, so a rotation of 0.3
 * gives 1.5.
 */
using UnityEngine;

public class RoadRotation : MonoBehaviour {
	
	public GameObject axisPassThroughPoint;

	public static float rotation;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(GameEvents.GetGameState()==GameEvents.eGameEvents.GameFreeZone)
		{
		float r = 5*rotation;
			if(r>2)
			{
			r = 2;
			}
			if(r<-2)
			{
			r = -2;
			}

			// From 90 to 270 degrees the object only moves near the edges, toward 90 or 270: above
			// 250 with positive r, or below 110 with negative r. Elsewhere it turns by -r.
			if(transform.eulerAngles.z > 90 && transform.eulerAngles.z < 270)
			{
				if(transform.eulerAngles.z > 250 && r > 0)
				{
				transform.RotateAround(axisPassThroughPoint.transform.position, Vector3.forward,r);
				}
				else if(transform.eulerAngles.z < 110 && r < 0)
				{
				transform.RotateAround(axisPassThroughPoint.transform.position, Vector3.forward,r);
				}
			}
			else
			{
				transform.RotateAround(axisPassThroughPoint.transform.position, Vector3.forward,-r);
			}

		}
	}
	
	
	
}
