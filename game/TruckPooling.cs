/*
 * Holds up to five idle trucks at the origin with TruckRunning disabled, and hands back the oldest
 * with movement re-enabled, or null when the pool is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class TruckPooling : MonoBehaviour {

	public List<GameObject> trucksList;
	// Use this for initialization
	void Start () {
		trucksList = new List<GameObject>(); 
	}

	// Update is called once per frame
	void Update () {
	
	}

	public GameObject RemoveTruck(){
		if(trucksList.Count>0){
			GameObject truck=trucksList[0];
			trucksList.Remove(trucksList[0]);
			truck.GetComponent<TruckRunning>().enabled = true;
			Debug.Log ("Truck List is Empty : "+trucksList.Count);
			return truck;
		}
		else{
			Debug.Log ("Truck List is Empty : "+trucksList.Count);
			return null;
		
		}
	}
	
	public void AddTruck(GameObject obj){
		// A truck offered to a full pool is left untouched, still enabled and where it was.
		if(trucksList.Count<5){
			obj.GetComponent<TruckRunning>().enabled = false;
			obj.transform.position = Vector3.zero;
			trucksList.Add(obj);
		}
	}
}
