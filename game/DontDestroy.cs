using UnityEngine;

public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Keeps this object alive when a new scene loads.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
