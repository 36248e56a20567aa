/*
 * Start copies the persistent puntosSTR string into this object's Text, once, so later changes to
 * it are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuntuacionSubtotal : MonoBehaviour {

	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;

    Text puntuacion;

	// Use this for initialization
	void Start () {

		 persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
         persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();

		puntuacion = gameObject.GetComponent<Text>();
		puntuacion.text = persistenteSCRIPT.puntosSTR;
	}
}
