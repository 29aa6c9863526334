using UnityEngine;

public class PlayAnimation : MonoBehaviour {
	public float distance;
	GameObject character;
	bool animationCompleted;
	public string animationName;


	// Use this for initialization
	void Start () {
		character = GameObject.Find ("PaajiWithScooter");
		animationCompleted = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Plays once when this object comes within distance ahead of the rider along z, and not
		// again once the rider is more than 10 past it.
		if(transform.position.z - character.transform.position.z < distance && character.transform.position.z - transform.position.z <= 10 && !animationCompleted){
			animation.Play(animationName);
		animationCompleted = true;
		}

		//To reset the animation who has been compeleted once.
		if(character.transform.position.z - transform.position.z > 10 && animationCompleted){
			animation[animationName].time=0;
			animation.Sample();
			animation.Stop(animationName);
			animationCompleted=false;
		}
	}
}
