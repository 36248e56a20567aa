/*
 * Start computes the final score once from the persistent counters, shows it, and stores it back
 * as totalPuntos.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalPuntos : MonoBehaviour {

	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    Text text;
	// Use this for initialization
	void Start () {

		text = gameObject.GetComponent<Text>();

		persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
        persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();

        // For example, 100 points, 30 seconds, 2 burgers, 3 lives and 4 enemies give 100 + 60 + 20
        // + 30 + 40 = 250. puntosSTR must hold an integer or int.Parse throws.
        text.text = (int.Parse(persistenteSCRIPT.puntosSTR) + ((int)persistenteSCRIPT.tiempoRestante * 2) + (persistenteSCRIPT.hambRestantes * 10) + (persistenteSCRIPT.vidasRestantes * 10) + (persistenteSCRIPT.enemigosDestruidos * 10)).ToString();
        persistenteSCRIPT.totalPuntos = int.Parse(text.text);


	}


}
