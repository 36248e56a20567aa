using UnityEngine;
using UnityEngine.UI;

public class NombreJugador : MonoBehaviour
{
    //Components
    private GameObject persistenteGO;
    private NoDestruirAlCargar persistenteSCRIPT;
    //Text
    public InputField playerName;

    /// <summary>
    /// Needs an object tagged "Persistente" in the scene. Shows the saved name, or the placeholder
    /// text when no name is saved (prefs give an empty string).
    /// </summary>
    void Start()
    {
        persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
        persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();
        if (string.IsNullOrEmpty(persistenteSCRIPT.playerNameSTR))
        {
            playerName.text = "Escribe aquí tu nombre";
        }
        else
        {
            playerName.text = persistenteSCRIPT.playerNameSTR;
        }
    }

    /// <summary>
    /// The placeholder text is never saved. In that case the name becomes "Jugador" in memory only,
    /// and prefs keep the previous name.
    /// </summary>
    public void GuardarNombreJugador()
    {
        if (playerName.text != "Escribe aquí tu nombre")
        {
            persistenteSCRIPT.playerNameSTR = playerName.text;
			PlayerPrefs.SetString ("nombreJugador", persistenteSCRIPT.playerNameSTR);
        }
        else
        {
            persistenteSCRIPT.playerNameSTR = "Jugador";
        }
    }
}
