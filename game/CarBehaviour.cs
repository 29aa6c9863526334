using UnityEngine;
using Enumerations;

/// <summary>
/// Drives a traffic car that can steer into the rider's lane as it nears. While no steer is under
/// way, each frame picks a destination lane from the car's area and the rider's Area. While
/// switchLane is false and the car is 40 to 75 units ahead of the rider, it yaws 0.8 degrees per
/// frame, toward 195 or 165 degrees. When it crosses the target lane's x it snaps to that lane at
/// heading 180. Forward motion and recycling follow the same 160 and -15 distance rules as the bus.
/// </summary>
public class CarBehaviour : MonoBehaviour {
	
	GameObject camera;
	/// <summary>
	/// Overwritten from the public speed every frame, so the 40 set in Start never drives the car.
	/// </summary>
	float carSpeed;
	
	/// <summary>
	/// While false, the car may still steer; once true, steering stops until Reset clears it.
	/// </summary>
	public bool switchLane;
	public float speed;
	/// <summary>
	/// True while a steer is in progress. It freezes destinationArea so the rider's lane changes no
	/// longer retarget the car.
	/// </summary>
	bool takeAction;
	
	GameObject character;
	Character characterScript;
	public Enumerations.Area area;
    Enumerations.Area initialArea;
	Enumerations.Area destinationArea;
	Vector3 initPosition;
	Vector3 localPosition;
	/// <summary>
	/// Set only for cars that start with switchLane false. Reset re-enables steering only for
	/// these, so a car spawned with switchLane true never steers.
	/// </summary>
	bool switchingCar;

	// Use this for initialization
	void Start () {
		initPosition = new Vector3(0, 0, -100);
		localPosition = new Vector3(0, 0, -80f);
		carSpeed = 40f;
		camera = Camera.main.gameObject;
		character = GameObject.Find("PaajiWithScooter");
		characterScript = GameObject.Find("PaajiWithScooter").GetComponent<Character>();
		takeAction = false;
		destinationArea = area;
		initialArea = area;
		if(!switchLane)
			switchingCar = true;
	}
	
	// Update is called once per frame
	void Update () {
	    	// Read each frame so changes to the public speed take effect immediately.
	    	carSpeed = speed;
	
		if(transform.position.z - camera.transform.position.z <= -15){
			Reset();
		}
		// decide the destination lane for the traffic car.
		if(!takeAction){
			// A Left car can only target Left or Mid: with the rider on Right it stays Left. A
			// Right car mirrors this.
			if(this.area == Enumerations.Area.Left && (characterScript.characterArea == Enumerations.Area.Left || characterScript.characterArea == Enumerations.Area.Mid)){
				destinationArea = characterScript.characterArea;
			}else if(area == Enumerations.Area.Left){
				destinationArea = Enumerations.Area.Left;
            }
			if(area == Enumerations.Area.Right && (characterScript.characterArea == Enumerations.Area.Right || characterScript.characterArea == Enumerations.Area.Mid)){
				destinationArea = characterScript.characterArea;
			}else if(area == Enumerations.Area.Right){
				destinationArea = Enumerations.Area.Right;
            }
			// A Mid car takes whatever lane the rider is in. With the rider also in Mid, the area
			// equals the destination and steering is skipped below.
			if(area == Enumerations.Area.Mid && (characterScript.characterArea == Enumerations.Area.Left || characterScript.characterArea == Enumerations.Area.Mid || characterScript.characterArea == Enumerations.Area.Right)){
				destinationArea = characterScript.characterArea;
			}else if(area == Enumerations.Area.Mid){
				destinationArea = Enumerations.Area.Mid;
            }
		}
		if(!switchLane){	// Can the car switch lane
			// This runs before the steering block. At 10 to 40 units ahead, switchLane is set
			// first, so steering never starts that close; at exactly 40 the steer is also blocked.
			if(transform.position.z - character.transform.position.z <= 40){
				if(transform.position.z - character.transform.position.z >= 10){
					switchLane = true;
                }
            }
        }
		// Car starts switching lane.
		if(!switchLane){
			if(transform.position.z - character.transform.position.z <= 75f){
				if(transform.position.z - character.transform.position.z >= 40){
					takeAction = true;
					// The car is already in the target lane, so the whole steer is marked done
					// without any rotation.
					if(area == destinationArea){
						switchLane = true;
						takeAction = false;
					}
					else if(characterScript.characterArea == Enumerations.Area.Left){
						if(area == Enumerations.Area.Mid || area == Enumerations.Area.Right){
							if(transform.eulerAngles.y < 195){
								transform.Rotate(0, 0.8f, 0);
							}
						}
					}else if(characterScript.characterArea == Enumerations.Area.Mid){
						if(area == Enumerations.Area.Right){
							if(transform.eulerAngles.y < 195){
								transform.Rotate(0, 0.8f, 0);
							}
						}else if(area == Enumerations.Area.Left){
							if(transform.eulerAngles.y > 165){
								transform.Rotate(0, -0.8f, 0);
							}
						}
					}else if(characterScript.characterArea == Enumerations.Area.Right){
						if(area == Enumerations.Area.Mid || area == Enumerations.Area.Left){
							if(transform.eulerAngles.y > 165){
								transform.Rotate(0, -0.8f, 0);
							}
						}
                    }
                }
            }
        }
		// Car on right and gets destination left/mid
		// Car on left and gets destination right/mid
		// Car completes lane switching when gets to required lane.
		if(takeAction){
			// Completion is judged by x crossing the target lane's x: 2.2 for Right, 0 for Mid,
			// -2.2 for Left. For Mid, the side the car came from decides the direction of the
			// test.
			if(transform.position.x >= 2.2f && destinationArea == Enumerations.Area.Right){
				switchLane = true;
				transform.eulerAngles = new Vector3(0, 180, 0);
				transform.position = new Vector3(2.2f, transform.position.y, transform.position.z);
				area = Enumerations.Area.Right;
				takeAction = false;
			}
			else if(destinationArea == Enumerations.Area.Mid && ((area == Enumerations.Area.Left && transform.position.x >= 0) ||
				  (area == Enumerations.Area.Right && transform.position.x <= 0))){
				switchLane = true;
				transform.eulerAngles = new Vector3(0, 180, 0);
				transform.position = new Vector3(0, transform.position.y, transform.position.z);
				area = Enumerations.Area.Mid;
				takeAction = false;
			}
			else if(transform.position.x <= -2.2f && destinationArea == Enumerations.Area.Left){
				switchLane = true;
				transform.eulerAngles = new Vector3(0, 180, 0);
				transform.position = new Vector3(-2.2f, transform.position.y, transform.position.z);
				area = Enumerations.Area.Left;
				takeAction = false;
            }
		}
		// Keep the car within the outer lanes.
		if(transform.position.x > 2.3f){
			transform.position = new Vector3(2.2f, transform.position.y, transform.position.z);
		}
		if(transform.position.x < -2.3f){
			transform.position = new Vector3(-2.2f, transform.position.y, transform.position.z);
		}
		
		if(transform.position.z - character.transform.position.z < 160){
			if(transform.position.z - camera.transform.position.z > -15f){
				transform.Translate(0,0,carSpeed*Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// Resets always put the car back in Mid at heading 180. The parent goes to z -100 and the car
	/// to world z -80.
	/// </summary>
	void Reset(){
		transform.parent.transform.position = initPosition;
		transform.position = localPosition;
		transform.eulerAngles = new Vector3(0, 180, 0);
		takeAction = false;
		if(switchingCar) 
			switchLane = false;
		area = Enumerations.Area.Mid;
		destinationArea = area;
    }
}
