/*
 * Rocks the object 30 degrees either side of a yaw of 180: each public call waits 0.1 seconds,
 * then iTween.RotateFrom snaps the object to a yaw of 150 or 210 and eases it back to its current
 * rotation over 1 second, and after 1.2 seconds it settles on 180.
 */
using UnityEngine;
using System.Collections;

public class WaterWaveRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	public void rotateLeft(){

		StartCoroutine (RotateLeft ());
	}
	IEnumerator RotateLeft(){
		yield return new WaitForSeconds (0.1f);
		iTween.RotateFrom(gameObject,new Vector3(0,150,0),1f);
		yield return new WaitForSeconds (1.2f);
		iTween.RotateTo (gameObject, new Vector3 (0, 180,0), 0.1f);
		yield return new WaitForSeconds (0.1f);
	}
	
	public void rotateRight(){
		StartCoroutine (RotateRight ());
	}
	IEnumerator RotateRight(){
		yield return new WaitForSeconds (0.1f);
		iTween.RotateFrom(gameObject,new Vector3(0,210,0),1f);
		yield return new WaitForSeconds (1.2f);
		iTween.RotateTo (gameObject, new Vector3 (0, 180,0), 0.1f);
		yield return new WaitForSeconds (0.1f);

	}
}
