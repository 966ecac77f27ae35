/*
 * Moves a 2D rigidbody with iTween value tweens: first by deltaA from its start, then back and
 * forth in a ping-pong loop toward the start plus deltaB, passing each tweened position to
 * OnUpdate.
 */
using UnityEngine;

public class MoveOnLine3 : MonoBehaviour {

	public Vector3 deltaA;
	public Vector3 deltaB;

	private Rigidbody2D rb;
	public float speed = 0.7f;
	public iTween.EaseType easetype = iTween.EaseType.linear;

	// Use this for initialization
	protected virtual void Start () {

		rb = this.GetComponent<Rigidbody2D>();

		if (deltaA != Vector3.zero) {
			//A到B
			iTween.ValueTo(gameObject, iTween.Hash ("from", transform.position, 
				"to", transform.position + deltaA, 
				"speed", speed,
				"easeType", easetype, 
				"onupdate", "OnUpdate",
				"oncomplete", "OnMoveToPointComplete"));
		} else {
			// A zero deltaA skips the first leg and starts the loop at once.
			OnMoveToPointComplete ();
		}
	}

	private void OnMoveToPointComplete() {
		// From the current position, an offset of deltaB - deltaA gives start + deltaB; for
		// example, deltaA (1,0,0) and deltaB (3,0,0) loop between x+1 and x+3.
		iTween.ValueTo (gameObject, iTween.Hash ("from", transform.position,
			"to", transform.position + (deltaB - deltaA),
			"looptype", "pingpong",
			"speed", speed,
			"easeType", easetype,
			"onupdate", "OnUpdate"
			));
		
	}

	private void OnUpdate(Vector3 value) {
		// Moves through the physics body rather than setting the transform directly.
		rb.MovePosition (value);
	}
}
