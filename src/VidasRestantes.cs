/*
 * Start shows the remaining lives times ten, the same lives bonus that TotalPuntos adds, so 3
 * lives show as 30.
 */
using UnityEngine;
using UnityEngine.UI;

public class VidasRestantes : MonoBehaviour {


	GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    Text text;
	void Start () {

		persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
        persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();
        
		text = gameObject.GetComponent<Text>();
        text.text = (persistenteSCRIPT.vidasRestantes * 10).ToString();
	}
}
