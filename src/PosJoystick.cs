/*
 * Start moves this object to the joystick position stored on the persistent object, unless that
 * position equals vacio, which is Vector3.zero by default.
 */
using UnityEngine;

public class PosJoystick : MonoBehaviour {

	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    Vector3 vacio;

	// Use this for initialization
	void Start () {
		persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
		persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();
		if(persistenteSCRIPT.joystickPos != vacio){
			transform.position = persistenteSCRIPT.joystickPos;
		}
	}
	
}
