/*
 * Drives the general options screen. Start copies music and effects volume, mute and joystick
 * choice from the object tagged "Persistente" into the sliders and toggles; those controls change
 * nothing until saveOptions(true) writes them to that object and to prefs. Update only greys out
 * and locks controls to match the toggles. resetOptions(true) deletes the keys and sets
 * firstExecutionINT to 0, so at the next launch the persistent object's Awake sets both volumes
 * back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpcionesGenerales : MonoBehaviour
{
    //Components
    GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    //Sliders
    public GameObject volMusGO;
    private Slider volMusSLIDER;
    public GameObject volFXGO;
    private Slider volFXSLIDER;
    //Toggles
    public GameObject useJoystickGO;
    private Toggle useJoystickTOGGLE;
    public GameObject muteAllGO;
    private Toggle muteAllTOGGLE;
    //Text
    public Text volMusTXT;
    public Text volFXTXT;
    public Text changeJoyPosTXT;
    //Imgs
    public Image volMusBG;
    public Image volMusFill;
    public Image volMusHandle;
    public Image volFXBG;
    public Image volFXFill;
    public Image volFXHandle;
    //Btns
    public Button changeJoyPosBTN;

    void Start()
    {
        persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
        persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();

		// Done at Start, before any save, so just opening this screen ends first-run handling and
		// later launches load volumes and mute from prefs.
		PlayerPrefs.SetInt("firstExecutionINT", 1);
		persistenteSCRIPT.firstExecutionINT = 1;

        volMusSLIDER = volMusGO.GetComponent<Slider>();
        // Slider.value is clamped to the slider's range, so a stored volume outside it shows
        // clamped and is saved clamped.
        volMusSLIDER.value = persistenteSCRIPT.volMus;

        volFXSLIDER = volFXGO.GetComponent<Slider>();
        volFXSLIDER.value = persistenteSCRIPT.volFX;

        muteAllTOGGLE = muteAllGO.GetComponent<Toggle>();
        muteAllTOGGLE.isOn = persistenteSCRIPT.muteAll;

        useJoystickTOGGLE = useJoystickGO.GetComponent<Toggle>();
        useJoystickTOGGLE.isOn = persistenteSCRIPT.useJoystick;
    }

    public void saveOptions(bool bol)
    {
        if (bol)
        {
            persistenteSCRIPT.volMus = volMusSLIDER.value;
            PlayerPrefs.SetFloat("volMus", persistenteSCRIPT.volMus);

            persistenteSCRIPT.volFX = volFXSLIDER.value;
            PlayerPrefs.SetFloat("volFX", persistenteSCRIPT.volFX);

			PlayerPrefs.SetInt("firstExecutionINT", 1);
			persistenteSCRIPT.firstExecutionINT = 1;

            // Prefs have no bool type, so mute and joystick are stored as 1 or 0; Awake reads 1 as
            // true and anything else as false.
            persistenteSCRIPT.muteAll = muteAllTOGGLE.isOn;
            if(muteAllTOGGLE.isOn)
                PlayerPrefs.SetInt("muteAll", 1);
            else
                PlayerPrefs.SetInt("muteAll", 0);

            persistenteSCRIPT.useJoystick = useJoystickTOGGLE.isOn;
            if(useJoystickTOGGLE.isOn)
				PlayerPrefs.SetInt("useJoystick", 1);
            else
				PlayerPrefs.SetInt("useJoystick", 0);
        }
    }

    public void resetOptions(bool bol)
    {
        if (bol)
        {
            // Only prefs and firstExecutionINT change here; sliders, toggles and the persistent
            // object's fields keep their values until the next launch reloads them.
            PlayerPrefs.DeleteKey("volMus");
            PlayerPrefs.DeleteKey("volFX");
            PlayerPrefs.DeleteKey("muteAll");
            PlayerPrefs.DeleteKey("useJoystick");

            PlayerPrefs.DeleteKey("firstExecutionINT");
			// Deleting and then setting 0 leaves the key present, with the same value GetInt
			// returns for a missing key.
			PlayerPrefs.SetInt("firstExecutionINT", 0);

            persistenteSCRIPT.firstExecutionINT = 0;
        }
    }


    /// <summary>
    /// Runs every frame, so the locked look follows the toggles at once, before anything is saved.
    /// </summary>
    public void Update()
    {
        if(!muteAllTOGGLE.isOn)
        {
            volMusSLIDER.interactable = true;
            volMusTXT.color = Color.black;
            volMusBG.color = Color.white;
            volMusFill.color = new Color(0.4f, 1f, 0.3f, 1f);
            volMusHandle.color = new Color(0.4f, 1f, 0.3f, 1f);
            volFXSLIDER.interactable = true;
            volFXTXT.color = Color.black;
            volFXHandle.color = new Color(0.4f, 1f, 0.3f, 1f);
            volFXBG.color = Color.white;
            volFXFill.color = new Color(0.4f, 1f, 0.3f, 1f);
        }
        else
        {
            // Locked sliders keep their values, and saveOptions still stores them.
            volMusSLIDER.interactable = false;
            volMusTXT.color = Color.gray;
            volMusBG.color = new Color(0.9f, 0.9f, 0.9f, 1f);
            volMusFill.color = Color.gray;
            volMusHandle.color = Color.gray;
            volFXSLIDER.interactable = false;
            volFXTXT.color = Color.gray;
            volFXHandle.color = Color.gray;
            volFXBG.color = new Color(0.9f, 0.9f, 0.9f, 1f);
            volFXFill.color = Color.gray;
        }

        if(!useJoystickTOGGLE.isOn)
        {
            changeJoyPosBTN.interactable = true;
            changeJoyPosTXT.color = Color.black;
        }
        else
        {
            changeJoyPosBTN.interactable = false;
            changeJoyPosTXT.color = Color.gray;
        }
    }


}
