using UnityEngine;
using Enumerations;

/// <summary>
/// StartFollow puts the swimmer in lane x -2.2, 0 or 2.2, 120 units ahead of the rider, and moves
/// it along its local z at zSpeed. While it is ahead and within `distance`, it plays "Attack" once
/// per run. Once more than 20 units behind, it switches back to "swimming", returns to its start
/// position and stops.
/// </summary>
public class SwimmweJump : MonoBehaviour {

	public float distance;
	GameObject character;
	Vector3 initialPos;
	public float zSpeed;
	public bool startFollowing;
	public Enumerations.Area area;
	bool animationCompleted;

	void Start () {
		character = GameObject.Find ("PaajiWithScooter");
		initialPos = transform.position;
		animationCompleted = false;
	}
	
	void Update () {
		if(startFollowing){
			float distanceFromCharacter = (transform.position.z - character.transform.position.z);
			if(distanceFromCharacter > 0){
				if(distanceFromCharacter < distance){
					if(!animationCompleted){
						// animationCompleted is set only on the frame the cross-fade starts; if
						// "Attack" is already playing, the check repeats next frame.
						if(!animation.IsPlaying("Attack")){
							animation.CrossFade("Attack");
							animationCompleted = true;
						}
					}
				}
			}else if(distanceFromCharacter < -20f){
				animation.CrossFade("swimming");
				transform.position = initialPos;
				startFollowing = false;
            }
			// Still runs on the reset frame, so the swimmer ends one step past initialPos.
			transform.Translate (0, 0, zSpeed*Time.deltaTime, Space.Self);
		}
	}
	/// <summary>
	/// The parameter hides the public area field, which stays unchanged. An area outside the three
	/// lanes keeps the current position but still starts the swim.
	/// </summary>
	public void StartFollow(Enumerations.Area area){
		if(area == Enumerations.Area.Left)
			transform.position = new Vector3(-2.2f, transform.position.y, character.transform.position.z + 120);
		if(area == Enumerations.Area.Mid)
			transform.position = new Vector3(0, transform.position.y, character.transform.position.z + 120);
		if(area == Enumerations.Area.Right)
			transform.position = new Vector3(2.2f, transform.position.y, character.transform.position.z + 120);
		startFollowing = true;
		animationCompleted = false;
	}
}
