/*
 * Runs a pair of cars in which one, the attacker, may swerve into the empty lane as it nears the
 * rider. Start lays out the lanes and the relative speeds. Update drives both cars along their own
 * z, turns the attacker toward the empty lane and snaps it in once it arrives. It destroys the
 * whole group when the attacker is 45 units behind the camera.
 */
using UnityEngine;

public class TwoCarBehaviour : MonoBehaviour {

public GameObject car1;
public GameObject car2;
	GameObject camera;
	float carSpeed1;
	float carSpeed2;


	Character characterScript;
	GameObject attackingCar;
	GameObject character;
	Enumerations.Area emptyArea;
	bool switchLane;
	bool takeAction;
	bool doNotSwitch;
	bool onlyOnce;
	static int CarNo;
	int carSpeedRel1;
	int carSpeedRel2;
	// Use this for initialization
	void Start () {
		CarNo = 0;
		doNotSwitch = false;
		camera = Camera.main.gameObject;
		carSpeed1 = 30;
		character = GameObject.Find ("PaajiWithScooter");
		characterScript = GameObject.Find ("PaajiWithScooter").GetComponent<Character>();
		int t=0;
		// For load numbers 4 and 5, t stays 0, so the layout follows only the rider's lane;
		// otherwise Random.Range(1,10) gives 1 to 9 and can also pick a layout.
		if(GenerateRoad.loadNo >3 && GenerateRoad.loadNo < 6)
		{t = 0;}
		else
		{
			t = Random.Range(1,10);
		}	

		//For scenario in which character is in left area
		if(characterScript.characterArea==Enumerations.Area.Left || (t>0 && t<=3) ){
			car1.transform.position = new Vector3(0,car1.transform.position.y,car1.transform.position.z);
			car2.transform.position = new Vector3(2.2f,car2.transform.position.y,car2.transform.position.z);
			attackingCar = car1;
			emptyArea = Enumerations.Area.Left;
		}
		//For scenario in which character is in mid area
		if(characterScript.characterArea==Enumerations.Area.Mid || (t>3 && t<=7)){
			car1.transform.position = new Vector3(-2.2f,car1.transform.position.y,car1.transform.position.z);
			car2.transform.position = new Vector3(2.2f,car2.transform.position.y,car2.transform.position.z);
			// Range(1,10) gives 1 to 9, so car1 attacks for 1 to 5, five chances in nine.
			int x = Random.Range(1,10);
			if(x<=5){
			attackingCar = car1;
			}
			else{
			attackingCar=car2;
			}
			emptyArea = Enumerations.Area.Mid;
		}
		//For scenario in which character is in right area
		if(characterScript.characterArea==Enumerations.Area.Right || (t>7)){
			car1.transform.position = new Vector3(-2.2f,car1.transform.position.y,car1.transform.position.z);
			car2.transform.position = new Vector3(0,car2.transform.position.y,car2.transform.position.z);
			attackingCar = car2;
			emptyArea = Enumerations.Area.Right;
		}

		// Only load numbers 4 and 5 leave switchLane false; for other loads the swerve block never
		// runs and both cars keep their lanes.
		if(GenerateRoad.loadNo >3 && GenerateRoad.loadNo < 6)
		{switchLane = false;}
		else
		{
			switchLane = true;
		}

		// Range(1,6) gives 1 to 5, so car1 gets the extra 20 for 1 or 2, and car2 gets it for 3 to
		// 5.
		t = Random.Range(1,6);
		if(t<3){
			carSpeedRel1 = 20;
			carSpeedRel2 = 10;
		}
		else{
			carSpeedRel1 = 10;
			carSpeedRel2 = 20;
		}

	}
	
	// Update is called once per frame
	void Update () {
		carSpeed1 = RoadPanning.speedFactor+carSpeedRel1;
		carSpeed2 = RoadPanning.speedFactor+carSpeedRel2;

		//Destroy car behind the camera.
		if(attackingCar.transform.position.z-camera.transform.position.z <=-45f){
			Destroy(this.gameObject);
		}

		//if the attacking car is close to the character, it will start a counter switch. 
		if(!switchLane)
		{
			// On the first frame within 50 units, the rider's lane is checked once; if it is not
			// the empty lane, doNotSwitch ends any swerve for this pair.
			if(attackingCar.transform.position.z - character.transform.position.z <=50 && !doNotSwitch){
				takeAction = true;
				if(characterScript.characterArea!=emptyArea && !onlyOnce){
					switchLane=true;
					takeAction=false;
					doNotSwitch = true;
				}
				onlyOnce = true;
				if(!doNotSwitch){
					// The attacker turns 0.6 degrees a frame from yaw 180 and reaches 195 after 25
					// frames; moving along its own z at 195 carries it toward negative x, and at
					// 165 toward positive x.
					if(emptyArea==Enumerations.Area.Left){
						if(attackingCar.transform.eulerAngles.y<195){

							if(switchLane){
								attackingCar.transform.eulerAngles = new Vector3(0,195,0);
							}
							else{
								attackingCar.transform.Rotate(0,0.6f,0);
							}
						}
						else{
							// Reaching the angle only stops the turning; takeAction stays set, so
							// the car keeps drifting until the lane check below snaps it in.
							switchLane=true;
						}
					}
					else if(emptyArea==Enumerations.Area.Mid){
						if(attackingCar.Equals(car2)){
							if(attackingCar.transform.eulerAngles.y<195){
								if(switchLane){
									attackingCar.transform.eulerAngles = new Vector3(0,195,0);
								}
								else{
									attackingCar.transform.Rotate(0,0.6f,0);
								}
							}
							else{
								switchLane=true;
							}
						}
						else if(attackingCar.Equals(car1)){
							if(attackingCar.transform.eulerAngles.y > 165){
								if(switchLane){
									attackingCar.transform.eulerAngles = new Vector3(0,165,0);
								}
								else{
									attackingCar.transform.Rotate(0,-0.6f,0);
								}
							}
							else{
								switchLane=true;
							}
						}

					}
					else if(emptyArea==Enumerations.Area.Right){
						if(attackingCar.transform.eulerAngles.y>165){
							if(switchLane){
								attackingCar.transform.eulerAngles = new Vector3(0,165,0);}
							else{
							attackingCar.transform.Rotate(0,-0.6f,0);
							}
						}
						else{
							switchLane=true;
						}
					}
				}
			}
		}

	//For actually reaching to the left or right edge of the road.
		if(takeAction){
			if(attackingCar.transform.position.x >= 2.2f && emptyArea==Enumerations.Area.Right){
				switchLane = true;
				attackingCar.transform.eulerAngles = new Vector3(0,180,0);
				attackingCar.transform.position = new Vector3(2.2f,attackingCar.transform.position.y,attackingCar.transform.position.z);
				takeAction=false;
			}
			else if(emptyArea==Enumerations.Area.Mid){
				// car1 starts at -2.2 and car2 at 2.2, so each counts as arrived once it crosses x
				// 0 from its own side.
				if((attackingCar.Equals(car1) && attackingCar.transform.position.x >= 0) || (attackingCar.Equals(car2) && attackingCar.transform.position.x <= 0) ){

				switchLane=true;
				attackingCar.transform.eulerAngles = new Vector3(0,180,0);
				attackingCar.transform.position = new Vector3(0,attackingCar.transform.position.y,attackingCar.transform.position.z);
				takeAction=false;
				}
			}
			else if(attackingCar.transform.position.x <= -2.2f && emptyArea==Enumerations.Area.Left){
				switchLane = true;
				attackingCar.transform.eulerAngles = new Vector3(0,180,0);
				attackingCar.transform.position = new Vector3(-2.2f,attackingCar.transform.position.y,attackingCar.transform.position.z);
				takeAction=false;
			}
		}

		if(attackingCar.transform.position.x>2.3f){
			attackingCar.transform.eulerAngles = new Vector3(0,180,0);
			attackingCar.transform.position = new Vector3(2.2f,attackingCar.transform.position.y,attackingCar.transform.position.z);
		}
		if(attackingCar.transform.position.x <-2.3f){
			attackingCar.transform.eulerAngles = new Vector3(0,180,0);
			attackingCar.transform.position = new Vector3(-2.2f,attackingCar.transform.position.y,attackingCar.transform.position.z);
		}

		// Both cars move only while this group is less than 120 units ahead of the rider, each at
		// road speed plus its 10 or 20.
		if(transform.position.z - character.transform.position.z < 120){
			car1.transform.Translate (0,0,carSpeed1*Time.deltaTime);
			car2.transform.Translate(0,0,carSpeed2*Time.deltaTime);
		}

	}
}
