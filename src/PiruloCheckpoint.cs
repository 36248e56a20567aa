using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Checkpoint that spins once, shows a message and moves respawnPos here the first time the player
/// touches it.
/// </summary>
public class PiruloCheckpoint : MonoBehaviour
{
    //Components
    GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;
    //Vector3
    public Vector3 respawnPos;
    Vector3 originalPos;
    //Float
    public float respawnPosY;
    float angle = 360.0f;
    float speed = 6.0f;
    //Text
    Text textoCheckPoint;
    //GO
    public GameObject piruloCheckpoint;
    public GameObject playerPos;
    //Booleans
    bool piruloIsActive;
    //SFX
    public AudioClip checkPointReached;
    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }


    void Start()
    {
        persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
        persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();

        textoCheckPoint = piruloCheckpoint.GetComponent<Text>();
        // Until a checkpoint is reached, respawn is the player's start position.
        originalPos = playerPos.transform.position;

        respawnPos = originalPos;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // piruloIsActive makes this fire only once. Later touches do nothing.
        if (collider.tag == "Player" && !piruloIsActive)
        {
            source.PlayOneShot(checkPointReached, persistenteSCRIPT.VolumenFXActual());
            textoCheckPointAlcanzado();
            StartCoroutine("Rotate");
            piruloIsActive = true;

            // The player comes back 2 units above the checkpoint.
            respawnPosY = transform.position.y + 2;

            respawnPos = new Vector3(transform.position.x, respawnPosY, transform.position.z);
        }
    }


    /// <summary>
    /// Each frame adds SmoothStep(0,1,speed*dt) of the turn. At 60 fps that is about 0.028, so
    /// around 36 frames. The last step can pass 1, so the end rotation is set to start + 360°, one
    /// whole turn.
    /// </summary>
    public IEnumerator Rotate()
    {
        Vector3 axis = new Vector3(0, 0, 1);
        float rotAngle = 0;
        float totalRot = 0;
        Quaternion startRot = transform.rotation;
        while (totalRot < 1)
        {
            rotAngle = Mathf.SmoothStep(0, 1, speed * Time.deltaTime);
            totalRot += rotAngle;
            transform.Rotate(axis, rotAngle * angle);
            yield return 0;
        }
        transform.rotation = Quaternion.Euler(new Vector3(startRot.eulerAngles.x, startRot.eulerAngles.y, startRot.eulerAngles.z + angle));
    }

    private void textoCheckPointAlcanzado()
    {
        textoCheckPoint.text = "¡Checkpoint alcanzado!";
        piruloCheckpoint.SetActive(true);
        // Removes only the Text component after 2 s. The object itself stays active.
        Destroy(textoCheckPoint, 2.0f);
    }

}
