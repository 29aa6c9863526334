using UnityEngine;

/// <summary>
/// When the rider's "Collider" enters, plays the pick-up sound and sets powerUpMode. It turns on a
/// bar chosen by this object's name: Nitro for bar 0, either magnet for bar 1, either shocker for
/// bar 2 plus the camera Shocker event. It then destroys the pick-up.
/// </summary>
public class PowerUpCollider : MonoBehaviour {

	GameObject character;
	void Start () {
		character = GameObject.Find("PaajiWithScooter");
	}

	void OnTriggerEnter(Collider other){
		if(other.name == "Collider"){
			GamePlaySounds.play("PowerUps");

			ObstacleManager.powerUpMode = true;

			if(this.gameObject.name == "Nitro"){
            	// firstNitro is true only when RoadPanning.nitroMode is still 0.
            	if (RoadPanning.nitroMode == 0)
                	RoadPanning.firstNitro = true;
	            else
	                RoadPanning.firstNitro = false;
				PowerUp.SetPowerUp(PowerUp.progressBars[0].Id, true);
			}
			if(this.gameObject.name == "Magnet" || this.gameObject.name == "WaterMagnet"){
				PowerUp.SetPowerUp(PowerUp.progressBars[1].Id, true);
			}
			if(this.gameObject.name == "Shocker" || this.gameObject.name == "WaterShocker"){
				PowerUp.SetPowerUp(PowerUp.progressBars[2].Id, true);
				CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Shocker);
			}
			
			// Checked after the bars are set, so a Nitro picked up here or still running ends
			// police mode.
			if(ObstacleManager.policeMode && PowerUp.progressBars[0].IsActive){
				ObstacleManager.policeMode = false;
			}
			
			Destroy(this.gameObject);
		}
	}
}
