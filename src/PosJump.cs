/*
 * Start moves this object to the persistent jump position, unless that position equals vacio,
 * which is Vector3.zero by default.
 */
using UnityEngine;

public class PosJump : MonoBehaviour {
	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    Vector3 vacio;

	void Start () {

		persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
		persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();
		if(persistenteSCRIPT.jumpPos != vacio){
			transform.position = persistenteSCRIPT.jumpPos;
		}
	}
}
