using UnityEngine;

/// <summary>
/// Moves the player without entering the scene's solid colliders; trigger colliders (the
/// checkpoint, semi-transparent scenery) are passed through. collisions tells which sides the last
/// Move touched.
/// </summary>
[RequireComponent (typeof (BoxCollider2D))]
public class Controller2D : MonoBehaviour {

	const float skinWidth = .015f;
	BoxCollider2D boxCollider;
	// Last horizontal direction, so a wall is still felt while standing still against it.
	int faceDir = 1;
	public CollisionInfo collisions;

	void Awake () {
		boxCollider = GetComponent<BoxCollider2D> ();
	}

	// Along x first, then along y, each axis cut short by what stands in the way.
	public void Move (Vector3 moveAmount, Vector2 input, bool standingOnPlatform = false) {
		collisions.Reset ();
		if (moveAmount.x != 0) {
			faceDir = (int)Mathf.Sign (moveAmount.x);
		}
		transform.position += new Vector3 (Collisions (moveAmount.x, 0, faceDir), 0, 0);
		transform.position += new Vector3 (0, Collisions (moveAmount.y, 1, (int)Mathf.Sign (moveAmount.y)), 0);
	}

	// How far the player can go along the axis (0 = x, 1 = y) towards dir; a solid collider within
	// skinWidth of the step's end stops it there and marks that side.
	float Collisions (float step, int axis, int dir) {
		Bounds bounds = boxCollider.bounds;
		int other = 1 - axis;
		float edge = (dir > 0) ? bounds.max[axis] : bounds.min[axis];
		Vector2 from = bounds.min, to = bounds.max;
		from[other] += skinWidth;
		to[other] -= skinWidth;
		from[axis] = edge;
		to[axis] = edge + step + dir * skinWidth;

		foreach (Collider2D hit in Physics2D.OverlapAreaAll (from, to)) {
			if (hit == boxCollider || hit.isTrigger) {
				continue;
			}
			float distance = ((dir > 0) ? hit.bounds.min[axis] : hit.bounds.max[axis]) - edge;
			// Already inside it: it doesn't stop the move.
			if (distance * dir < -skinWidth) {
				continue;
			}
			step = (dir > 0) ? Mathf.Min (step, distance) : Mathf.Max (step, distance);
			if (axis == 0) {
				collisions.left |= dir < 0;
				collisions.right |= dir > 0;
			} else {
				collisions.below |= dir < 0;
				collisions.above |= dir > 0;
			}
		}
		return step;
	}

	public struct CollisionInfo {
		public bool above, below;
		public bool left, right;

		public void Reset () {
			above = below = false;
			left = right = false;
		}
	}
}
