/*
 * Plays one clip once when the scene starts, at the effects volume of the object tagged
 * "Persistente", so mute or a zero setting makes it silent.
 */
using UnityEngine;

public class OnLoadPlaySound : MonoBehaviour
{
    //Components
    AudioSource source;
    GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    //SFX
    public AudioClip sound;

    void Start()
    {
        persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
        persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();

        source = GetComponent<AudioSource>();

        source.PlayOneShot(sound, persistenteSCRIPT.VolumenFXActual());
    }
}
