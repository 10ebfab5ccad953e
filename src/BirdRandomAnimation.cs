/*
 * One frame after Start, picks a random state once and passes it to the Animator as the integer
 * "animState". The animationStarted flag keeps the pick from repeating.
 */
using UnityEngine;
using System.Collections;

public class BirdRandomAnimation : MonoBehaviour {

	public int animState;
	public int minStates;
	public int maxStates = 5;
	public Animation anim;
	public bool animationStarted=false;
	public float animationLength;

	// Use this for initialization
	void Start () {

		StartCoroutine (AnimationJumps ());

	}

	void Update()
	{
	}

	void InitializeState()
	{
		
	}

	IEnumerator AnimationJumps(){

		yield return null;

		if (!animationStarted) {
			//load animation
			animationStarted = true;
			// The integer Range excludes its maximum, so the defaults give values 0 to 4.
			animState = Random.Range (minStates, maxStates);
			GetComponent<Animator> ().SetInteger ("animState", animState);

		}
	}
}
