/*
 * Keeps a pool of spare obstacles parked at z -126.6 under one parent, returns the first one whose
 * name matches, and loads a fresh copy from Resources when none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstaclePooling : MonoBehaviour {
	public GameObject parentObject;
	public List<GameObject> ObstaclesList = new List<GameObject> ();

	// Use this for initialization
	void Start () {
		ObstaclesList.Clear ();
	}

	public void AddObstacles(GameObject obj){
		obj.transform.position = new Vector3 (obj.transform.position.x,obj.transform.position.y,-126.6f);
		ObstaclesList.Add (obj);
		obj.transform.parent = parentObject.transform;
	}

	public GameObject RemoveObstacles(string name){
		GameObject temp=null;
		for (int i=0; i<ObstaclesList.Count; i++) {
			if(ObstaclesList[i].name==name){
				temp=ObstaclesList[i];
				ObstaclesList.Remove(ObstaclesList[i]);
				if(temp.name=="CoinLane" || temp.name=="WaterCoinLane"){

					temp.SetActiveRecursively(false);
					temp.SetActiveRecursively(true);
				}
				return temp;
			}
			else{
				continue;
			}
		}

		// Instantiate adds "(Clone)" to the name, so resetting the name lets this object be
		// matched by name once it is pooled.
		temp=Instantiate(Resources.Load(name)) as GameObject;
		temp.name=name;
		return temp;
	}

}
