/*
 * Awake gives the projectile one impulse of burgerSpeed. It goes left when the rotation's z
 * component is positive, as with Player's +5 degree spawn, and right otherwise.
 */
using UnityEngine;

public class projectileController : MonoBehaviour {

	private Rigidbody2D myRB;
	public float burgerSpeed;

	void Awake () {
		myRB = GetComponent<Rigidbody2D>();

		if(transform.localRotation.z > 0){
			myRB.AddForce(new Vector2(-1, 0) * burgerSpeed, ForceMode2D.Impulse);
		}else{
			myRB.AddForce(new Vector2(1,0) * burgerSpeed, ForceMode2D.Impulse);
		}
	}
}
