/*
 * Start sets the persistent remaining lives back to 3 and the level name to "1-1", once, when this
 * object starts.
 */
using UnityEngine;

public class ResetVidas : MonoBehaviour {

	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;

	void Start () {
		persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
		persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();
		persistenteSCRIPT.vidasRestantes = 3;
		persistenteSCRIPT.levelName = "1-1";

	}
	

}
