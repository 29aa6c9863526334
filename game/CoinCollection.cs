using UnityEngine;
using System.Collections;

/// <summary>
/// Pulls a coin toward the rider's collider under power-ups and counts it when collected. Nothing
/// moves while bar 0 is active. With bar 1, coins within sqrMagnitude 100 (10 units) are captured.
/// With bar 2, only coins at exactly the rider's x and 0 to 3 units ahead are captured. Otherwise
/// only coins already captured keep flying. OnEnable restores the coin so a deactivated coin can be
/// reused.
/// </summary>
public class CoinCollection : MonoBehaviour {
	float radius;
	float speed;
	bool isTriggered;

	/// <summary>
	/// Shared by all coins so consecutive pickups rise in pitch. Every coin's Start resets it to 1.
	/// </summary>
	static float pitch;
	float angle;
	
	Vector3 initialPosition;

	Character script;
	// Use this for initialization
	void Awake(){
		angle = transform.eulerAngles.y;
		initialPosition = transform.localPosition;
		script = (GameObject.Find("PaajiWithScooter")).GetComponent<Character>();
	}
	void Start () {
		pitch = 1;
		radius = 100f;
		speed = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(!PowerUp.progressBars[0].IsActive){
			// A squared distance: radius 100 means 10 units, and the collection test below at 5
			// means about 2.24 units.
			float distance = (transform.position - script.collider.transform.position).sqrMagnitude;
			
			if(PowerUp.progressBars[1].IsActive){
				// Once isTriggered is set, the coin keeps homing even after leaving the radius.
				if(isTriggered || distance <= radius){
					isTriggered = true;
					// speed eases toward 50: 0, 5, 9.5, 13.55 and so on. Vector3.Lerp clamps its
					// factor at 1, so at speed 50 and deltaTime 0.02 the coin lands on the target.
					speed = Mathf.Lerp(speed, 50, 0.1f);
					transform.position = Vector3.Lerp(transform.position, new Vector3(script.collider.transform.position.x, script.collider.transform.position.y + 0.5f, script.collider.transform.position.z + 0.1f), speed * Time.deltaTime);
					if(distance < 5f){
						coinCollided();
					}
				}
            } else if (PowerUp.progressBars[2].IsActive) {
				// The x test is an exact float equality, so a coin must share the rider's x
				// precisely to be captured. No distance check follows, so collection here relies
				// on OnTriggerEnter.
				if(isTriggered || (transform.position.x == script.collider.transform.position.x && (transform.position.z-script.collider.transform.position.z) <= 3 && (transform.position.z-script.collider.transform.position.z) >= 0)){
					isTriggered = true;
					speed = Mathf.Lerp(speed, 50, 0.1f);
					transform.position = Vector3.Lerp(transform.position, new Vector3(script.collider.transform.position.x, script.collider.transform.position.y, script.collider.transform.position.z), speed * Time.deltaTime);
				}
            } else {
				if(isTriggered){
					speed = Mathf.Lerp(speed, 50, 0.1f);
					transform.position = Vector3.Lerp(transform.position, new Vector3(script.collider.transform.position.x, script.collider.transform.position.y + 0.5f, script.collider.transform.position.z + 0.1f), speed * Time.deltaTime);
					if(distance < 5f){
						coinCollided();
					}
				}
            }
        }
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name == "Collider"){
			coinCollided();
		}
	}

	/// <summary>
	/// Pitch plays at 1, 1.5, 2, 2.5 and 3, then wraps back to 1, since only a value above 2.5
	/// resets.
	/// </summary>
	void coinCollided(){
		PlayerSessionData.SESSION_COINS ++;
		this.gameObject.SetActiveRecursively(false);
		GamePlaySounds.playWithPitch("Coins", pitch);
		if (pitch > 2.5f)
			pitch = 1;
		else
			pitch += 0.5f;
	}

	/// <summary>
	/// Rotates 3 degrees roughly every 0.01 s by restarting itself. Deactivating the object stops
	/// the chain, and OnEnable starts a new one.
	/// </summary>
	IEnumerator CoinRotation(){
		yield return new WaitForSeconds(0.01f);
		transform.Rotate(Vector3.up, 3);
		StartCoroutine(CoinRotation());
    }
	void OnEnable(){
		StartCoroutine(CoinRotation());
		transform.eulerAngles = new Vector3(0, angle, 0); 
		isTriggered = false;
		transform.localPosition = initialPosition;
		radius = 100f;
		speed = 0f;
	}
}
