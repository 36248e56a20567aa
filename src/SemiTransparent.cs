/*
 * Turns this object into a pass-through zone that fades its sprite to alpha 0.3 while a
 * Player-tagged collider is inside it. When that collider leaves, the sprite returns to the alpha
 * it had at Start.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]

public class SemiTransparent : MonoBehaviour {

	SpriteRenderer spriteRenderer;
	Rigidbody2D rigidBody2D;
	BoxCollider2D boxCollider2D;
	float alphaInicial;
	void Start() {
		rigidBody2D = GetComponent<Rigidbody2D>();
	    boxCollider2D = GetComponent<BoxCollider2D>();

		// A kinematic body with a trigger collider blocks nothing, so only the trigger callbacks
		// below react to the player.
		rigidBody2D.isKinematic = true;
		boxCollider2D.isTrigger = true;
		// Alpha is captured once, before any fade to 0.3, and put back when the player leaves.
		alphaInicial = GetComponent<SpriteRenderer>().color.a;
	}

 	void OnTriggerEnter2D(Collider2D collider) {
	Color customColor = GetComponent<SpriteRenderer>().color;
		// Only colliders tagged "Player" change the alpha; any other collider entering leaves the
		// colour as it is.
		if (collider.tag == "Player")
		{
    	customColor.a = 0.3f;
		GetComponent<SpriteRenderer>().color = customColor; 	
		}
}
 void OnTriggerExit2D(Collider2D collider) {
	Color customColor = GetComponent<SpriteRenderer>().color;
    customColor.a = alphaInicial;
		// When two Player-tagged colliders overlap the zone, the first one to leave already
		// restores the full alpha.
		if (collider.tag == "Player")
		{
		GetComponent<SpriteRenderer>().color = customColor; 	
		}

}
}
