using UnityEngine;

/// <summary>
/// Moves the object along z at speed, in the space given by withRespectTo. It starts once the
/// object is within `distance` ahead of and 20 units behind the rider, or when start is set from
/// outside.
/// </summary>
public class ObjectTranslating : MonoBehaviour {
	GameObject camera;
	public float speed;
	public bool start;
	GameObject character;
	public float distance;
	Vector3 initPosition;
	public Space withRespectTo;
	void Start () {
		initPosition = new Vector3(transform.position.x, transform.position.y, -100);
		camera = Camera.main.gameObject;
		character = GameObject.Find ("PaajiWithScooter");
		start = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.z - character.transform.position.z < distance){
			if(transform.position.z - character.transform.position.z > -20){
				start = true;
			}
		}
		// Reset puts the object at z -100 and clears start. It only restarts if the rider is again
		// within the window.
		if(transform.position.z - camera.transform.position.z <= -20){
			Reset();
		}
		if(start){
			transform.Translate(0, 0, speed*Time.deltaTime,withRespectTo);
		}
	}
	void Reset(){
		transform.position = initPosition;
		start = false;
	}
}
