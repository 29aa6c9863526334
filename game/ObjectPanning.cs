using UnityEngine;
using Enumerations;

/// <summary>
/// While panning runs and the rider is Moving, slides the object along its local z at speed,
/// backward when approaching is set.
/// </summary>
public class ObjectPanning : MonoBehaviour {
	GameObject camera;
	public bool approaching; 
	public float speed;
	Character character;
	
	void Start () {
		camera = Camera.main.gameObject;
		character = GameObject.Find("PaajiWithScooter").GetComponent<Character>();
	}
	
	void Update () {
		if(!RoadPanning.stopPanning && character.state == CharacterState.Moving){
			if(transform.position.z - camera.transform.position.z < -10){
				// Destroys only this component, not the GameObject, so the object stays where it
				// is. The translate below still runs this frame.
				Destroy(this);
			}
			if(approaching){
				transform.Translate(0,0,-speed*Time.deltaTime);
            }else{
				transform.Translate(0,0,speed*Time.deltaTime);
			}
		} 
	}
}
