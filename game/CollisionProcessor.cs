using UnityEngine;
using Enumerations;

/// <summary>
/// Handles the rider's "Collider" entering an obstacle trigger. With neither bar 0 nor bar 3
/// active, it picks a death animation, sets the rider Dead and plays the death sound. With bar 3
/// active and bar 0 not, it uses up bar 3, plays the camera Puff particles, stops the police sound
/// and destroys the current road pattern. With bar 0 active, nothing happens.
/// </summary>
public class CollisionProcessor : MonoBehaviour {

	GameObject character;
	RoadPanning pan;
	
	void Start () {
		character = GameObject.Find("PaajiWithScooter");
		pan = GameObject.Find("game").GetComponent<RoadPanning>();
    }
	
	void Update () {
		 
	}

	void OnTriggerEnter(Collider other){
		if(other.name == "Collider" && !PowerUp.progressBars[0].IsActive && !PowerUp.progressBars[3].IsActive){
			// In roadChMode only the "CrashToScreen" tag gets a different clip; every other tag
			// falls back to "crashCars".
			if(Character.roadChMode){
				if(this.gameObject.tag == "Crash")
					Character.deathAnimation = "crashCars";
				else if (this.gameObject.tag == "CrashToScreen")
					Character.deathAnimation = "crashToScreen";
				else
					Character.deathAnimation = "crashCars";
			}
			else{
				Character.deathAnimation = "crash";
			}
			character.GetComponent<Character>().state = CharacterState.Dead;
			// Play Death Sound.
			GamePlaySounds.play("Death");
		}else if(other.name == "Collider" && PowerUp.progressBars[3].IsActive && !PowerUp.progressBars[0].IsActive){
			PowerUp.SetPowerUp(PowerUp.progressBars[3].Id, false);
			GameObject.Find ("Main Camera/Puff").GetComponent<ParticleSystem>().Play();
			GamePlaySounds.play("Death");
			GamePlaySounds.stop("Police");
			pan.DestroyPattern();
		}
	}
}
