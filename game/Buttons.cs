/*
 * On Android, pressing Escape (the device back button) quits the application.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {

        if ((Application.platform == RuntimePlatform.Android ) && Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }
	}
}
