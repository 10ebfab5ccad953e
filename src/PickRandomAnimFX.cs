/*
 * Sets the Animator's integer "state" at start to a random value from 0 to maxState minus one,
 * since the integer Random.Range excludes its upper bound.
 */
using UnityEngine;

public class PickRandomAnimFX : MonoBehaviour {

	public int state;
	public int newState;
	public int maxState = 3;

	// Use this for initialization
	void Start () {
		state = Random.Range(0,maxState);	
		GetComponent<Animator> ().SetInteger ("state", state);
	}
}
