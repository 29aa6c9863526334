using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps up to five pooled truck objects in a list. AddTruck disables a truck's TruckRunning, parks
/// it at the origin and ignores it when five are already held. RemoveTruck hands back the oldest
/// truck with TruckRunning re-enabled, or null when the list is empty.
/// </summary>
public class CarPooling : MonoBehaviour {
	public List<GameObject> carsList;
	// Use this for initialization
	void Start () {
		carsList = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public GameObject RemoveTruck(){
		if(carsList.Count > 0){
			// Taking index 0 makes the pool first-in, first-out.
			GameObject obj = carsList[0];
			carsList.Remove(carsList[0]);
			obj.GetComponent<TruckRunning>().enabled = true;
			Debug.Log("Truck List is Empty : " + carsList.Count);
			return obj;
		}else{
			Debug.Log("Truck List is Empty : " + carsList.Count);
			return null;
		}
	}
	public void AddTruck(GameObject obj){
		if(carsList.Count < 5){
			obj.GetComponent<TruckRunning>().enabled = false;
			obj.transform.position = Vector3.zero;
			carsList.Add(obj);
		}
	}
}
