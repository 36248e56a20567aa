using UnityEngine;

public class TouchCtrlIsEnabled : MonoBehaviour {
	int useJoystickINT;
	
	// Use this for initialization
	void Start () {
		useJoystickINT = PlayerPrefs.GetInt("useJoystick");

		// 1 hides the touch controls; any other value, unset 0 included, shows them.
		if(useJoystickINT == 1){
			gameObject.GetComponent<Canvas>().enabled = false; // who is my Canvas
		}else{
			gameObject.GetComponent<Canvas>().enabled = true; // who is my Canvas
		}
	}
}
