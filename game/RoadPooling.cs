/*
 * Keeps spare road pieces in a list. AddRoadComponent parks a piece at a fixed position with zero
 * rotation. RemoveRoadComponent returns the first pooled piece with a matching name, or
 * instantiates the Resources prefab of that name.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadPooling : MonoBehaviour {

	public GameObject parentObject;

	public List<GameObject> roadList=new List<GameObject>();

	void Start()
	{
		roadList.Clear();
	}

	public void AddRoadComponent(GameObject obj)
	{
		obj.transform.position= new Vector3(-200f,-60f,-126.6f);
		obj.transform.eulerAngles=new Vector3(0,0,0);
		roadList.Add(obj);
	}

	public GameObject RemoveRoadComponent(string name)
	{
		GameObject retObj=null;

		for(int i=0;i<roadList.Count;i++)
		{
			if(roadList[i].name==name)
			{
				retObj=roadList[i];

				roadList.Remove(roadList[i]);
				return retObj;
			}
		}
			retObj=Instantiate(Resources.Load(name)) as GameObject;
		// Instantiate appends "(Clone)" to the name, so the name is reset to let the pooled lookup
		// match this piece later.
		retObj.name=name;
		retObj.transform.parent=parentObject.transform;
		return retObj;
	}
}
