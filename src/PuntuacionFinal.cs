/*
 * Start writes the persistent totalPuntos into this object's Text. It is read once, so later
 * changes to the score are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuntuacionFinal : MonoBehaviour {

	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;

    Text puntuacion;

	// Use this for initialization
	void Start () {

		 persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
         persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();

		puntuacion = gameObject.GetComponent<Text>();
		puntuacion.text = persistenteSCRIPT.totalPuntos.ToString();
	}
}
