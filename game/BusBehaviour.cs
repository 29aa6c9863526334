/*
 * Drives a vehicle forward along its local z each frame, but only while it is less than 160 units
 * ahead of the rider object and not 15 units or more behind the camera. Its x is pulled back
 * inside the outer lanes. Once the camera passes it by 15 units, it and its parent snap back to
 * their start positions.
 */
using UnityEngine;
using Enumerations;

public class BusBehaviour : MonoBehaviour {
	GameObject camera;
	public float speed;
	GameObject character;
	Vector3 initPosition;
	Vector3 localPosition;

	void Start () {
		// The parent's reset point keeps its start x and y but moves to z -100. The bus's own
		// start x and y are reused as a local position with local z 20.
		initPosition = new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, -100);
		localPosition = new Vector3(transform.position.x, transform.position.y, 20f);
		camera = Camera.main.gameObject;
		character = GameObject.Find("PaajiWithScooter");
	}
	
	void Update () {
		if(transform.position.z - camera.transform.position.z <= -15){
			Reset();
		}
		// An x of 2.35 snaps to 2.2, not 2.3, which leaves a small margin inside the limit.
		if(transform.position.x > 2.3f){
			transform.position = new Vector3(2.2f, transform.position.y, transform.position.z);
		}
		if(transform.position.x < -2.3f){
			transform.position = new Vector3(-2.2f, transform.position.y, transform.position.z);
		}
		if(transform.position.z - character.transform.position.z < 160){
			if(transform.position.z - camera.transform.position.z > -15f){
				transform.Translate(0,0,speed*Time.deltaTime);
			}
		}
	}
	void Reset(){
		transform.parent.transform.position = initPosition;
		transform.localPosition = localPosition;
	}
}
