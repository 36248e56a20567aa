/*
 * Start moves this object to the attack position stored on the persistent object, unless that
 * position equals vacio, which is Vector3.zero by default.
 */
using UnityEngine;

public class PosAttack : MonoBehaviour {

	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    Vector3 vacio;

	void Start () {
		persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
		persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();
		if(persistenteSCRIPT.attackPos != vacio){
			transform.position = persistenteSCRIPT.attackPos;
		}
	}
}
