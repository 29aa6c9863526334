/*
 * Shows this object and plays every Splash-tagged particle system while the water character is in
 * water mode and below y -2.8, and hides and stops them otherwise.
 */
using UnityEngine;

public class WaterEffectActivation : MonoBehaviour {
	Character characterScript;
	private GameObject[] splash;
	bool splashStarted;

	// Use this for initialization
	void Start () {
		characterScript = GameObject.Find ("PaajiWithScooter").GetComponent<Character>();
		// Only objects that carry the tag when Start runs are collected.
		splash = GameObject.FindGameObjectsWithTag ("Splash");
		foreach (GameObject go in splash) {
			go.GetComponent<ParticleSystem>().Stop ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Character.waterChMode && characterScript.waterCharacter.transform.position.y < -2.8f) {
			gameObject.renderer.enabled=true;
			// splashStarted makes Play and Stop run only when the state changes, not every frame.
			if(!splashStarted){
				foreach(GameObject go in splash){
					go.GetComponent<ParticleSystem>().renderer.enabled=true;
					go.GetComponent<ParticleSystem>().Play ();
				}
				splashStarted = true;
			}
		}
		else{
			gameObject.renderer.enabled=false;
			if(splashStarted){
				foreach(GameObject go in splash){
					go.GetComponent<ParticleSystem>().Stop ();
					go.GetComponent<ParticleSystem>().renderer.enabled=false;
				}
				splashStarted = false;
			}
		}
		
	}
}
