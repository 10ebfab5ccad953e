/*
 * Sets the Animator to a random speed in 0.5–1.5 at start, negated if reverse is set; an object
 * named Dragonfly always plays at 10.
 */
using UnityEngine;

public class AnimSpeedFX : MonoBehaviour {

	public float s;
	public bool reverse;

	// Use this for initialization
	void Start () {
		s = Random.Range (0.5f, 1.5f);

		if (reverse) {
			s = -1f * s;
			print (s);
		}

		if (gameObject.name != "Dragonfly") { 
			GetComponent<Animator> ().speed = s;
		} else {
			GetComponent<Animator> ().speed = 10f;
		}

		if (reverse) {
			print (GetComponent<Animator> ().speed);
		}
	}
}
