/*
 * Spins the object about one world axis by rotatingSpeed per step, where each step waits 0.01
 * seconds and then starts the next coroutine, so there is at most one step a frame and the spin
 * speed follows the frame rate.
 */
using UnityEngine;
using System.Collections;

public class Rotation : MonoBehaviour {
	
	public float rotatingSpeed;
	public enum Axis{X,Y,Z}
	public Axis axis;

	// Use this for initialization
	void Start () {
		StartCoroutine (RotatingEffect ());
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator RotatingEffect() {
		yield return new WaitForSeconds (0.01f);
		if(axis==Axis.X){
			transform.RotateAround(Vector3.right,rotatingSpeed);
		}
		else if(axis==Axis.Y){
			transform.RotateAround(Vector3.up,rotatingSpeed);
		}
		else if(axis==Axis.Z){
			transform.RotateAround(Vector3.forward,rotatingSpeed);
		}
		else{
			transform.RotateAround(Vector3.up,rotatingSpeed);
		}
		StartCoroutine (RotatingEffect ());
	}
}
