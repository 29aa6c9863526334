/*
 * Moves a truck along its own negative z at road speed less 5, yaws it a little once it is within
 * 45 units ahead of the rider, then snaps it into a lane, and returns it to the Trucks pool once
 * it is 20 units behind the camera.
 */
using UnityEngine;

public class TruckRunning : MonoBehaviour {

	float truckSpeed;
	GameObject camera;
	TruckPooling script;

	public bool switchLane;
	public bool takeAction;
	public Enumerations.Area area;
	public Enumerations.Area destinationArea;
	public Character characterScript;
	public GameObject character;

	// Use this for initialization
	void Start () {
		script = GameObject.Find ("Trucks").GetComponent<TruckPooling> ();
		truckSpeed = RoadPanning.speedFactor-5;
		camera = Camera.mainCamera.gameObject;
		character = GameObject.Find ("PaajiWithScooter");
		characterScript = GameObject.Find ("PaajiWithScooter").GetComponent<Character>();
		switchLane = false;
		takeAction = false;
		// The lane comes from the exact spawn x: -2.2 is Left, 0 is Mid and any other x counts as
		// Right.
		if(transform.position.x==-2.2f){
			area = Enumerations.Area.Left;
		}
		else if(transform.position.x==0){
			area = Enumerations.Area.Mid;
		}
		else{
			area = Enumerations.Area.Right;
		}
		destinationArea = characterScript.characterArea;


	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.z-camera.transform.position.z<-20){
			// AddTruck disables this script, which ends these updates; if the pool is full the
			// call does nothing and is repeated next frame.
			script.AddTruck(this.gameObject);
		}

		//Constant updation of the character's area
		if(!takeAction){
			// Once takeAction is set, the target lane stays frozen at the rider's lane from the
			// first frame within 45 units.
			destinationArea = characterScript.characterArea;
		}
		if(!switchLane)
		{
			if(transform.position.z - character.transform.position.z <=45){
				takeAction = true;
				if(area==destinationArea){
					switchLane=true;
					takeAction=false;
				}
				//For rotating the Truck so that it doesnot hit the character.
				if(characterScript.characterArea==Enumerations.Area.Left){
					if(area==Enumerations.Area.Mid || area == Enumerations.Area.Right){
						// Euler yaw reads from 0 to 360, so turning by -0.8 from 0 gives 359.2 and
						// continues down to 345, about 19 frames; the Right case turns up to 15.
						// Translating along local z at that yaw adds sideways motion.
						if( transform.eulerAngles.y>345 || transform.eulerAngles.y <=0){
							transform.Rotate(0,-0.8f,0);
						}
					}
				}
				else if(characterScript.characterArea==Enumerations.Area.Mid){

				}
				else if(characterScript.characterArea==Enumerations.Area.Right){
					if(area==Enumerations.Area.Mid || area == Enumerations.Area.Left){
						if(transform.eulerAngles.y<15){
							transform.Rotate(0,0.8f,0);
						}
					}
					
				}

			}
		}

		truckSpeed = RoadPanning.speedFactor-5;
		if(GameObject.Find ("PaajiWithScooter").GetComponent<Character>().state==Enumerations.CharacterState.Moving){
			transform.Translate (0, 0,  (-truckSpeed ) * Time.deltaTime);
		}
		else{
			//To move further when character gets hit by a vehicle.
			transform.Translate(0,0, (10)*Time.deltaTime); 
		}

		//For actually reaching to the left or right edge of the road.
		if(takeAction){
			if(transform.position.x >= 2.2f && destinationArea==Enumerations.Area.Right){
				switchLane = true;
				iTween.RotateTo(this.gameObject,new Vector3(0,0,0),0.2f);
				transform.position = new Vector3(2.2f,transform.position.y,transform.position.z);
				area = Enumerations.Area.Right;
				takeAction=false;
			}
			else if(destinationArea==Enumerations.Area.Mid){
				switchLane=true;
				iTween.RotateFrom(this.gameObject,new Vector3(0,350,0),3f);
				iTween.MoveTo(this.gameObject,new Vector3(0,transform.position.y,(transform.position.z - truckSpeed*1)),2f);
				area = Enumerations.Area.Mid;
				takeAction=false;
			}
			else if(transform.position.x <= -2.2f && destinationArea==Enumerations.Area.Left){
				switchLane = true;
				iTween.RotateTo(this.gameObject,new Vector3(0,0,0),0.2f);
				transform.position = new Vector3(-2.2f,transform.position.y,transform.position.z);
				area = Enumerations.Area.Left;
				takeAction=false;
			}
		}

		// Any overshoot past 2.3 on either side is pulled back to the 2.2 lane edge.
		if(transform.position.x>2.3f){
			transform.position = new Vector3(2.2f,transform.position.y,transform.position.z);
		}
		if(transform.position.x<-2.3f){
			transform.position = new Vector3(-2.2f,transform.position.y,transform.position.z);
		}



	}
}
