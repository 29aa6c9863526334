using UnityEngine;
using Enumerations;

/// <summary>
/// Runs one police bike pass. StartFollow puts the bike 170 units ahead of the rider in z, with
/// speed RoadPanning.speedFactor + 12, and plays the bike sound. Update moves it along its local z
/// until it is more than 20 units behind the rider. That clears startFollowing, which PoliceManager
/// watches to launch the next run. The idle clip picks the facing side.
/// </summary>
public class PolicePunchingBehaviour : MonoBehaviour {
	
	GameObject target;
	Character script;
	GameObject barrier;
	Enumerations.Area area;
	float speed;
	Animation anim;
	float stateTime;
	float attackTime;
	bool switchAnimation;

	public bool startFollowing;

	void Start () {
		anim = this.GetComponent<Animation>();
		startFollowing = false;
		target = GameObject.Find ("PaajiWithScooter");
		script = target.GetComponent<Character>();
		speed = 9;
		// Parks the bike 10 units behind the rider. A bike with x between -1.1 and 1.1 gets no
		// idle clip here.
		transform.position = new Vector3(transform.position.x, transform.position.y, target.transform.position.z -10);
		if(transform.position.x <= -1.1f){
			anim.CrossFade("idleRight");
		}
		if(transform.position.x >= 1.1f){
			anim.CrossFade("idleLeft");
		}
	}
	
	void Update () {
		if(!script)
			return;
		if(startFollowing){
			if(transform.position.z < target.transform.position.z - 20){
				startFollowing = false;
			}
			
			// The attack clip starts only once per run, the first frame the bike is within 30 units
			// ahead of the rider, and plays out before the bike turns to face the rider again.
			if(!switchAnimation){
				if(transform.position.z < target.transform.position.z+30){
					SetMyArea(script.characterArea);
					if(anim.IsPlaying("idleLeft")){
						anim.CrossFade("attackLeft");
						anim.CrossFadeQueued("idleLeft");
					}
					if(anim.IsPlaying("idleRight")){
						anim.CrossFade("attackRight");
						anim.CrossFadeQueued("idleRight");
					}
					switchAnimation = true;
				}
			}
			else if(transform.position.z < target.transform.position.z + 30 && !anim.IsPlaying("attackLeft") && !anim.IsPlaying("attackRight")){
				SetMyArea(script.characterArea);
			}
			transform.Translate(0, 0, speed*(Time.deltaTime));
		}
	}
	
	/// <summary>
	/// With the rider in Left the bike always faces right, and in Right it always faces left. Only
	/// Mid depends on the bike's side: x ≤ 0 gives idleLeft.
	/// </summary>
	void SetMyArea(Enumerations.Area chArea){
		switch(chArea){
		case Area.Left:
			if(this.transform.position.x <= 0){
				anim.CrossFade("idleRight");
			}else{
				anim.CrossFade("idleRight");
			}
			break;
		case Area.Mid:
			if(this.transform.position.x <= 0){
				anim.CrossFade("idleLeft");
			}else{
				anim.CrossFade("idleRight");
			}
			break;
		case Area.Right:
			if(this.transform.position.x <= 0){
				anim.CrossFade("idleLeft");
			}else{
				anim.CrossFade("idleLeft");
			}
			break;
		}
	}
	
	public void StartFollow(){
		stateTime = 0;
		attackTime = 0;
		switchAnimation = false;
		// Speed is captured at launch, so later speedFactor changes do not affect a run in
		// progress.
		speed = RoadPanning.speedFactor + 12;
		startFollowing = true;
		transform.position = new Vector3(transform.position.x, transform.position.y, target.transform.position.z + 170);
		GamePlaySounds.play("PoliceBike");
    }
}
