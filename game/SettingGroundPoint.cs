/*
 * Tracks which surface the rider is on: any collider entering this trigger re-enables jumping,
 * sets the shared groundPoint height and police hints from whether the parent is named WaterRoad,
 * and swaps to the matching character model.
 */
using UnityEngine;

public class SettingGroundPoint : MonoBehaviour {
	public static Vector3 groundPoint;
	Character character;

	// Use this for initialization
	void Start () {
		character = GameObject.Find ("PaajiWithScooter").GetComponent<Character> ();
		groundPoint = new Vector3 (0, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){
		character.deactivateJump = false;
		if (transform.parent.name == "WaterRoad") {
			ObstacleManager.roadPoliceModeMightBeActivate = false;
			ObstacleManager.waterPoliceModeMightBeActivated = true;
			groundPoint = new Vector3 (0, -2.93f, 0);
			if(Character.roadChMode == true){
				character.SwitchCharacter();
				// The newly active model takes the old one's position, so the swap leaves the
				// rider in place.
				character.waterCharacter.transform.position = character.roadCharacter.transform.position ;
			}
		}
		else {
			ObstacleManager.roadPoliceModeMightBeActivate = true;
			ObstacleManager.waterPoliceModeMightBeActivated = false;
			groundPoint = new Vector3 (0, 0, 0);
			if(Character.waterChMode == true){
				character.SwitchCharacter();
				character.roadCharacter.transform.position = character.waterCharacter.transform.position ;
			}
		}
	}
}
