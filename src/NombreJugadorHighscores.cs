/*
 * Copies the player name held by the object tagged "Persistente" into this object's Text once, at
 * Start, so later changes to the name are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class NombreJugadorHighscores : MonoBehaviour
{
    //Components
    private GameObject persistenteGO;
    private NoDestruirAlCargar persistenteSCRIPT;
    //Text
	private Text playerName;


    void Start()
    {
        persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
        persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();

        playerName = GetComponent<Text>();
        playerName.text = persistenteSCRIPT.playerNameSTR;
    }
}
