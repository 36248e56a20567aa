using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Options screen for the on-screen control layout. A position of (0,0,0) means "not set"
/// throughout.
/// </summary>
public class Opciones : MonoBehaviour
{
    //Components
    GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    //Images
    public Image joystickOptPosGO;
    public Image jumpOptPosGO;
    public Image attackOptPosGO;
    //Cams
    public Camera cam1;
    //Vector 3
    //OptPos
    public Vector3 joystickOptPos;
    public Vector3 jumpOptPos;
    public Vector3 attackOptPos;
    /// <summary>
    /// Left at its default (0,0,0) and used only as the "unset" value.
    /// </summary>
    Vector3 vacio;

    void Start()
    {
        persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
        persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();

        //Si la posición es (0,0,0) setear la original.
        if (persistenteSCRIPT.joystickPos == vacio)
        {
            // An unset position takes the button's place in the scene layout, which acts as the
            // default.
            persistenteSCRIPT.joystickPos = joystickOptPosGO.transform.position;
        }
        if (persistenteSCRIPT.jumpPos == vacio)
        {
            persistenteSCRIPT.jumpPos = jumpOptPosGO.transform.position;
        }
        if (persistenteSCRIPT.attackPos == vacio)
        {
            persistenteSCRIPT.attackPos = attackOptPosGO.transform.position;
        }

        //Una vez seteada la posición en cualquier caso (la original o una cargada), mover el botón a esa posición.
        joystickOptPos = persistenteSCRIPT.joystickPos;
        joystickOptPosGO.transform.position = joystickOptPos;
        jumpOptPos = persistenteSCRIPT.jumpPos;
        jumpOptPosGO.transform.position = jumpOptPos;
        attackOptPos = persistenteSCRIPT.attackPos;
        attackOptPosGO.transform.position = attackOptPos;

		// Writes back the value in memory, which OpcionesGenerales keeps in step with prefs, so the
		// key exists once this screen opens. Until setup is done it is still 0.
		PlayerPrefs.SetInt ("firstExecutionINT", persistenteSCRIPT.firstExecutionINT); //Esto es para que, si el juego se ejecuta por primera vez, se guarde en los Prefs.
    }

    /// <summary>
    /// Does nothing when bol is false. Reads positions from the buttons' current transforms, so the
    /// buttons must be moved before this call. Each axis is saved under its own float key.
    /// </summary>
    public void saveOptions(bool bol)
    {
        if (bol)
        {
            persistenteSCRIPT.joystickPos = joystickOptPosGO.transform.position;
            persistenteSCRIPT.jumpPos = jumpOptPosGO.transform.position;
            persistenteSCRIPT.attackPos = attackOptPosGO.transform.position;

			// Marks setup as done, so the next launch reads the saved volumes and mute instead of
			// resetting both volumes to 1.
			persistenteSCRIPT.firstExecutionINT = 1;
            PlayerPrefs.SetFloat("joystickPos.x", persistenteSCRIPT.joystickPos.x);
            PlayerPrefs.SetFloat("joystickPos.y", persistenteSCRIPT.joystickPos.y);
            PlayerPrefs.SetFloat("joystickPos.z", persistenteSCRIPT.joystickPos.z);

            PlayerPrefs.SetFloat("jumpPos.x", persistenteSCRIPT.jumpPos.x);
            PlayerPrefs.SetFloat("jumpPos.y", persistenteSCRIPT.jumpPos.y);
            PlayerPrefs.SetFloat("jumpPos.z", persistenteSCRIPT.jumpPos.z);

            PlayerPrefs.SetFloat("attackPos.x", persistenteSCRIPT.attackPos.x);
            PlayerPrefs.SetFloat("attackPos.y", persistenteSCRIPT.attackPos.y);
            PlayerPrefs.SetFloat("attackPos.z", persistenteSCRIPT.attackPos.z);

			PlayerPrefs.SetInt("firstExecutionINT", persistenteSCRIPT.firstExecutionINT); //Esto es para que, si el juego se ejecuta por primera vez, se guarde en los Prefs.
        }
    }

    /// <summary>
    /// Clears only the saved keys. Positions in memory and on screen stay until the next launch,
    /// when they read back as zero and take the scene layout again.
    /// </summary>
    public void resetOptions(bool bol)
    {
        if (bol)
        {
            PlayerPrefs.DeleteKey("joystickPos.x");
            PlayerPrefs.DeleteKey("joystickPos.y");
            PlayerPrefs.DeleteKey("joystickPos.z");

            PlayerPrefs.DeleteKey("jumpPos.x");
            PlayerPrefs.DeleteKey("jumpPos.y");
            PlayerPrefs.DeleteKey("jumpPos.z");

            PlayerPrefs.DeleteKey("attackPos.x");
            PlayerPrefs.DeleteKey("attackPos.y");
            PlayerPrefs.DeleteKey("attackPos.z");
        }
    }
}
