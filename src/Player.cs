/*
 * Drives the player character of a 2D platformer. Start finds the object tagged "Persistente", the
 * Controller2D and the checkpoint, and derives gravity and jump speeds; after that, Update runs
 * every frame. Each frame, Update checks for death through VidasActuales, handles firing, reads
 * horizontal input, smooths the horizontal speed, and handles wall sliding, jumps and enemy
 * bounces. It then applies gravity and hands the frame's displacement to Controller2D.Move. The
 * lives and burger counts live in UI Text fields, and each change is copied to the persistent
 * NoDestruirAlCargar object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent (typeof (Controller2D))]
public class Player : MonoBehaviour {

	/// <summary>
	/// Counts jumps since the last landing or wall slide. A jump is accepted while it is 0 or 1, so
	/// two jumps fit between landings.
	/// </summary>
	int jumpQty;
	
	public bool quedanBurgers;

	/// <summary>
	/// Gravity and both jump speeds are derived from these three values once, in Start, so changing
	/// them later has no effect.
	/// </summary>
	public float maxJumpHeight = 4;
	public float minJumpHeight = 1;
	public float timeToJumpApex = .4f;
	float accelerationTimeAirborne = .2f;
	float accelerationTimeGrounded = .1f;
	public float moveSpeed = 6;
	
	/// <summary>
	/// For each wall jump vector, x is multiplied by -wallDirX so it always pushes away from the
	/// wall, and y is the upward speed.
	/// </summary>
	public Vector2 wallJumpClimb;
	public Vector2 wallJumpOff;
	public Vector2 wallLeap;
	
	public float wallSlideSpeedMax = 3;
	public float wallStickTime = .25f;
	/// <summary>
	/// Counts down while the player pushes away from a wall, and holds velocity.x at 0 until it
	/// runs out.
	/// </summary>
	float timeToWallUnstick;
	
	float gravity;
	float maxJumpVelocity;
	float minJumpVelocity;
	Vector3 velocity;
	float velocityXSmoothing;

	public Text hamburgesasActuales;
	public Items item;
	private Controller2D controller;
	public AudioClip sinMunicion;
	private AudioClip jump;
	internal int hambTotal;
	public Animator animatorPlayer;
	private Vector2 position;
	private float posX;
	private float posY;
	/// <summary>
	/// Only used to choose the shot direction when velocity.x is exactly 0.
	/// </summary>
	public bool facingRight = false;
	public AudioClip jumpSound;   
	AudioSource source;   
	public AudioClip playerDeath;
	public AudioClip attackSound;
	public AudioClip lanzaHamb;
	public int vidasActuales = 3;
	public Text vidas_texto;
	private int totalVidas;


	public Transform gunTip;
	public GameObject bullet;
	/// <summary>
	/// Minimum number of seconds between presses of fire, including presses with no burgers left.
	/// </summary>
	float fireRate = 0.5F;
	private float nextFire = 0;

	GameObject piruloGO;
	PiruloCheckpoint piruloCheckPoint;
    
    GameObject persistenteGO;
    NoDestruirAlCargar persistenteSCRIPT;

	void Awake(){
		source = GetComponent<AudioSource>();
	}

	void Start() {

		persistenteGO = GameObject.FindGameObjectWithTag("Persistente");
		persistenteSCRIPT = persistenteGO.GetComponent<NoDestruirAlCargar>();
		persistenteSCRIPT.enemigosDestruidos = 0;

		facingRight = true;
		position = transform.position;
		controller = GetComponent<Controller2D> ();
		
		piruloGO = GameObject.Find("pirulo-guardado-alto");
		piruloCheckPoint = piruloGO.GetComponent<PiruloCheckpoint>();
		
		VidasActuales(false);

		// With the defaults (height 4, apex time 0.4), gravity = -8 / 0.16 = -50 and
		// maxJumpVelocity = 50 * 0.4 = 20.
		gravity = -(2 * maxJumpHeight) / Mathf.Pow (timeToJumpApex, 2);
		maxJumpVelocity = Mathf.Abs (gravity) * timeToJumpApex;
		// With the defaults this gives sqrt(2 * 50 * 1) = 10.
		minJumpVelocity = Mathf.Sqrt (2 * Mathf.Abs (gravity) * minJumpHeight);
		animatorPlayer.SetBool("isWaiting", false);
		animatorPlayer.SetBool("isWalking", false);
	}

	/// <summary>
	/// Lives are parsed from vidas_texto on every call, so that text must hold an integer or
	/// int.Parse throws. Passing muerte = true forces a death, and so does being at or below y =
	/// -30.
	/// </summary>
	public void VidasActuales(bool muerte)
	{

		vidasActuales = int.Parse(vidas_texto.text);
		totalVidas = vidasActuales;


			// && binds tighter than ||, so this reads (fallen and lives left) or (forced death and
			// lives left).
			if (transform.position.y <= -30 && totalVidas > 0 || muerte && totalVidas > 0 ){
				source.PlayOneShot(playerDeath, persistenteSCRIPT.VolumenFXActual()); //un sonido chido de muerte
				vidasActuales--;
				vidas_texto.text = vidasActuales.ToString();
				persistenteSCRIPT.vidasRestantes = persistenteSCRIPT.vidasRestantes - 1;
				// Moving to respawnPos stops the fall check from firing again next frame, as long
				// as that point lies above y = -30.
				transform.position = piruloCheckPoint.respawnPos;
			}
			else if (transform.position.y <= -30 && totalVidas <= 0 || muerte && totalVidas <= 0 ){
				Application.LoadLevel ("Game_Over");

			}
		}

	void Update(){
		VidasActuales(false);
		if (Input.GetButtonDown("Attack") || Input.GetKeyDown(KeyCode.LeftControl) || Input.GetButtonDown("Fire1"))
        {
        FireRocket();//le da comportamiento al boton lanzar
        }

		Vector2 input = new Vector2 (Input.GetAxis ("Horizontal"), Input.GetAxis ("Vertical"));
		Vector2 inputCross = new Vector2 (CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"));
		// Is 1 whenever no left wall is touched, so it is only meaningful while wallSliding is
		// true.
		int wallDirX = (controller.collisions.left) ? -1 : 1;
		float targetVelocityX;
		// A value of 1 uses the standard axes at 1.2 times the speed; any other value uses the
		// on-screen cross-platform axes. The wall logic below always reads the standard axes,
		// whichever value is set.
		int useJoystick = PlayerPrefs.GetInt("useJoystick");

		if(useJoystick == 1){
			targetVelocityX = input.x * moveSpeed * 1.2f;	
		}else{
			targetVelocityX = inputCross.x * moveSpeed;
		}

		velocity.x = Mathf.SmoothDamp (velocity.x, targetVelocityX, ref velocityXSmoothing, (controller.collisions.below)?accelerationTimeGrounded:accelerationTimeAirborne);
		
		// Animation follows the target speed rather than the smoothed speed, so it switches to
		// waiting at once when input stops.
		if(targetVelocityX == 0){
			animatorPlayer.SetBool("isWaiting", true);
			animatorPlayer.SetBool("isWalking", false);
		} else {
			animatorPlayer.SetBool("isWalking", true);
			animatorPlayer.SetBool("isWaiting", false);
		}


		bool wallSliding = false;
		// Sliding needs a side wall, no ground below and downward motion. It resets jumpQty, so a
		// wall jump is always available.
		if ((controller.collisions.left || controller.collisions.right) && !controller.collisions.below && velocity.y < 0) {
			wallSliding = true;
			jumpQty = 0;
			// With wallSlideSpeedMax = 3, the fall speed is clamped to -3.
			if (velocity.y < -wallSlideSpeedMax) {
				velocity.y = -wallSlideSpeedMax;
			}
			if (timeToWallUnstick > 0) {
				velocityXSmoothing = 0;
				velocity.x = 0;
				
				// input.x is compared exactly, so a partial push such as 0.5 against a wall on the
				// right (wallDirX 1) still counts as pushing away and drains the timer.
				if (input.x != wallDirX && input.x != 0){
					timeToWallUnstick -= Time.deltaTime;
				}
				else {
					timeToWallUnstick = wallStickTime;
				}
			}
			else {
				// Once the timer has run out, this frame lets velocity.x through and refills the
				// timer, so the stick applies again on the next sliding frame.
				timeToWallUnstick = wallStickTime;
			}
		}

		if (jumpQty >= 1 && controller.collisions.below) {
			jumpQty = 0;
		}

		if ((CrossPlatformInputManager.GetButtonDown("Jump") && jumpQty <= 1 ) || (Input.GetButtonDown ("Jump") && jumpQty <= 1)) {
			source.PlayOneShot(jumpSound, persistenteSCRIPT.VolumenFXActual()/3); //Sonido del salto del mario chido
			if (wallSliding) {
				// Pushing toward the wall gives a climb, no input drops off, and pushing away
				// gives a leap. Each case sets jumpQty to 0, so after the increment below it is 1
				// and one more air jump remains.
				if (wallDirX == input.x) {
					velocity.x = -wallDirX * wallJumpClimb.x;
					velocity.y = wallJumpClimb.y;
					jumpQty = 0;
				}
				else if (input.x == 0) {
					velocity.x = -wallDirX * wallJumpOff.x;
					velocity.y = wallJumpOff.y;
					jumpQty = 0;
				}
				else {
					velocity.x = -wallDirX * wallLeap.x;
					velocity.y = wallLeap.y;
					jumpQty = 0;
				}
			}
			else {
		    	velocity.y = maxJumpVelocity;
			}
		    jumpQty += 1;

		}
		// The bounce flag is set on the persistent object and consumed here once. It gives half
		// the full jump speed, 10 with the defaults.
		if(persistenteSCRIPT.jumpOnEnemy){ //si es enemigo con botoncito pa brincarle
			velocity.y = maxJumpVelocity/2;
			persistenteSCRIPT.jumpOnEnemy = false;
		}
		// Gravity is added after any jump, so even the jump frame loses gravity * deltaTime.
		velocity.y += gravity * Time.deltaTime;
		controller.Move (velocity * Time.deltaTime, input, false);

		// Clearing the vertical speed on floor or ceiling contact stops gravity from piling up
		// while standing.
		if (controller.collisions.above || controller.collisions.below) {
			velocity.y = 0;
		}
	}


		/// <summary>
		/// The burger count is read from the hamburgesasActuales text. At "0", pressing fire only
		/// plays the empty sound. Otherwise it decrements the count, copies it to hambRestantes and
		/// spawns a burger at gunTip. The spawn is tilted -5 degrees about z to go right or +5
		/// degrees to go left, and projectileController reads that sign. Both branches are limited
		/// by nextFire.
		/// </summary>
		public void FireRocket(){
         	if (hamburgesasActuales.text == "0")
         	   {
         	       if (Time.time > nextFire) {
		        	nextFire = Time.time + fireRate;
					source.PlayOneShot(sinMunicion, persistenteSCRIPT.VolumenFXActual());
		        
		        }

         	   }else{
        		 if (Time.time > nextFire)
		        {
		        
		        
		        nextFire = Time.time + fireRate;
		        // This local hides the hambTotal field, so the field is not changed here.
		        int hambTotal = int.Parse(hamburgesasActuales.text);
				hambTotal--;
				hamburgesasActuales.text = hambTotal.ToString();
				    
				persistenteSCRIPT.hambRestantes = hambTotal;
		        
		        // Direction comes from the sign of velocity.x, falling back to facingRight when it
		        // is exactly 0.
		        if (velocity.x > 0f)
		        {
		            Instantiate(bullet, gunTip.position, Quaternion.Euler(new Vector3(0,0,-5)));
					source.PlayOneShot(lanzaHamb, persistenteSCRIPT.VolumenFXActual()); //sonido de hamburguesa lanzada
		        }
		        else if(velocity.x < 0f)
		        {
		        	
		            Instantiate(bullet, gunTip.position, Quaternion.Euler(new Vector3(0,0,5)));
					source.PlayOneShot(lanzaHamb, persistenteSCRIPT.VolumenFXActual()); //sonido de hamburguesa lanzada
		        }
		        else if(facingRight){

		        	    Instantiate(bullet, gunTip.position, Quaternion.Euler(new Vector3(0,0,-5)));
						source.PlayOneShot(lanzaHamb, persistenteSCRIPT.VolumenFXActual());//sonido de hamburguesa lanzada
		        	}
		        else if(!facingRight){
		        
		        	    Instantiate(bullet, gunTip.position, Quaternion.Euler(new Vector3(0,0,5)));
						source.PlayOneShot(lanzaHamb, persistenteSCRIPT.VolumenFXActual());//sonido de hamburguesa lanzada
		        }
		    }
         	}
		    
    	}



    /// <summary>
    /// Sets the idle animation only on frames with no key pressed.
    /// </summary>
    void Idle(){
    	if(!Input.anyKeyDown){
    		animatorPlayer.SetBool("isWalking", false);
			animatorPlayer.SetBool("isWaiting", true);
    	}
    }
}
