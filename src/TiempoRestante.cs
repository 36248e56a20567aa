/*
 * Start shows twice the persistent remaining time, the same time bonus that TotalPuntos adds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiempoRestante : MonoBehaviour {

	Text text;

	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;

    int tiempoR;

	// Use this for initialization
	void Start () {

		persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
		persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();
		// The cast happens before the doubling, so a time of 12.7 becomes 12 and is shown as 24.
		tiempoR = (int)persistenteSCRIPT.tiempoRestante * 2;
		text = GetComponent<Text>();
		text.text = tiempoR.ToString();
	}
	

}
