using UnityEngine;
using Enumerations;

/// <summary>
/// Raises the object at 5 units per second while it sits below y -2.5 and the rider is between
/// `distance` behind it and 12 units past it. It returns to its start position after falling 15
/// units behind the camera.
/// </summary>
public class ComeUp : MonoBehaviour {
	
	GameObject character;
	GameObject camera;
	public float distance;
	public float height;
	bool start;
	Vector3 initPosition;
	
	void Start () {
		character = GameObject.Find("PaajiWithScooter");
		camera = Camera.main.gameObject;
		initPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		                                                                                
	}
	
	void Update () {
		if(transform.position.z - camera.transform.position.z <= -15){
			Reset();
		}
		
		if(transform.position.z - character.transform.position.z < distance){
			if(transform.position.z - character.transform.position.z > -12){
				// The rise stops only after crossing -2.5, so it can overshoot by one frame's
				// step.
				if(transform.position.y < -2.5f){
					transform.Translate(0,5*Time.deltaTime,0);
				}
			}
		}
	}
	void Reset(){
		transform.position = initPosition;	
	}
}
