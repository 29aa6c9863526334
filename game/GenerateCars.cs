using UnityEngine;

/// <summary>
/// Both methods are empty, so this component does nothing yet.
/// </summary>
public class GenerateCars : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
