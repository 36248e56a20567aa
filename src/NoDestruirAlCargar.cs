using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds lives, points, names, volumes and control positions across scene loads. Other scripts find
/// it by the "Persistente" tag and read or write its fields directly.
/// </summary>
public class NoDestruirAlCargar : MonoBehaviour
{
    //int
    public int vidasRestantes = 3; //Da comienzo con 3 vidas.
	public int hambRestantes;
    public int enemigosDestruidos;
    public int totalPuntos;
    public int subtotalPuntos;
	public int firstExecutionINT;
	private int muteAllINT;
	private int useJoystickINT;
    //Vector3
    public Vector3 joystickPos;
    public Vector3 jumpPos;
    public Vector3 attackPos;
    private Vector3 vacio;     //Vector3 (0,0,0)
    //Strings
    public string puntosSTR;
    public string playerNameSTR;
    public string levelName = "1-1"; //Level por defecto.
    public string privCode = "PRIVATE_CODE_PLACEHOLDER";
    public string pubCode ="PUBLIC_CODE_PLACEHOLDER";
    //Floats
    public float tiempoRestante;
    public float volMus = 1;
    public float volFX=1;
    //Bools
    public bool muteAll;
    public bool useJoystick;
    public bool jumpOnEnemy;

    //Text
	private Text puntos;
	private Text playerName;

    //Singleton Pattern
    static NoDestruirAlCargar instance = null;

    void Awake()
    {
        // Only the first instance is kept and marked to survive loads. A later copy is hidden at
        // once, so no script finds it by tag, destroyed at the end of this frame and reads nothing.
        if (instance != null)
        { //Si la instancia no es nula, destruyen el objeto que no es el que guarda la info. Independientemente de que estemos usando Singleton Pattern o no.
            gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;//Esto se ejecuta para la primera instancia solo
        }

        DontDestroyOnLoad(gameObject); //Es el primer objeto que se crea y nunca se destruye.

        // A missing key reads as 0, so a fresh install takes the first-run branch.
        firstExecutionINT = PlayerPrefs.GetInt("firstExecutionINT");
        if (firstExecutionINT == 0)
        {
			// On a first run muteAll is not read from prefs and keeps its field value.
			PlayerPrefs.SetFloat("volMus", 1); //Si es la primera vez que se ejecuta en este comp/intalando la app, setear los volumenes a 1.
			PlayerPrefs.SetFloat("volFX", 1);
            volMus = PlayerPrefs.GetFloat("volMus");
            volFX = PlayerPrefs.GetFloat("volFX");
        }
        else
        {
            volMus = PlayerPrefs.GetFloat("volMus"); //Los pref. se guardan al salir del juego y deben usarse si no es la primera vez que se ejecuta el juego.
            volFX = PlayerPrefs.GetFloat("volFX");
            muteAllINT = PlayerPrefs.GetInt("muteAll");
            if(muteAllINT == 1)
                muteAll = true;
            else
                muteAll = false;
        }

        // Booleans are stored as ints. 1 means true and any other value means false.
        useJoystickINT = PlayerPrefs.GetInt("useJoystick");
        if(useJoystickINT == 1)
            useJoystick = true;
        else
            useJoystick = false;

        playerNameSTR = PlayerPrefs.GetString("nombreJugador");

        // A non-zero position already set on the component wins. Only an all-zero one is loaded
        // from prefs, where missing keys give 0, so it stays zero for Opciones to fill in.
        if(joystickPos == vacio)
        {
            joystickPos.x = PlayerPrefs.GetFloat("joystickPos.x");
            joystickPos.y = PlayerPrefs.GetFloat("joystickPos.y");
            joystickPos.z = PlayerPrefs.GetFloat("joystickPos.z");
        }

        if(jumpPos == vacio)
        {
            jumpPos.x = PlayerPrefs.GetFloat("jumpPos.x");
            jumpPos.y = PlayerPrefs.GetFloat("jumpPos.y");
            jumpPos.z = PlayerPrefs.GetFloat("jumpPos.z");
        }

        if(attackPos == vacio)
        {
            attackPos.x = PlayerPrefs.GetFloat("attackPos.x");
            attackPos.y = PlayerPrefs.GetFloat("attackPos.y");
            attackPos.z = PlayerPrefs.GetFloat("attackPos.z");
        }
    }

	void Start()
	{
        // The points text exists only in some scenes. Without it, puntos stays null.
        if (GameObject.Find("NumPuntos"))
        { //Si se ha encontrado el texto en el Inventory se guarda.
            puntos = GameObject.Find("NumPuntos").GetComponent<Text>();
        }

    }

    /// <summary>
    /// Returns 0 when muted or at zero volume, and volFX otherwise. Muting leaves volFX itself as
    /// it is, so the setting comes back when mute is cleared.
    /// </summary>
    public float VolumenFXActual()
    {
        if (volFX == 0 || muteAll)
        {
            return 0;
        }
        else
        {
            return volFX;
        }
    }
}
