using UnityEngine;

/// <summary>
/// Matches trigger entries by the collider name "Collider"; the matched branch has no body.
/// </summary>
public class CrackTrigger : MonoBehaviour {
	void Start () {
		
	}
	
	
	void Update () {
		
	}
	void OnTriggerEnter(Collider other){
		if(other.name == "Collider"){
		}
	}
}
