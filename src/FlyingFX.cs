/*
 * Bobs the object up and down each frame between its starting height (min) and max, moving a fixed
 * SPEED per frame, so the motion depends on frame rate.
 */
using UnityEngine;

public class FlyingFX : MonoBehaviour {

	public float oPosY;
	public float posY;
	public float min;
	public float max;
	bool up;
	public float SPEED;
	public bool rand = true;

	// Use this for initialization
	void Start () {
		
		up = true;
		
		oPosY = transform.position.y;
		posY = transform.position.y;
		
		min = oPosY;

		// With rand on, an unset SPEED becomes 0.05–0.075 per frame and max is forced to one unit
		// above the start; with rand off, a max of 0 is treated as unset and any nonzero inspector
		// value is kept.
		if (rand) {
			if (SPEED == 0) {
				SPEED = Random.Range (1f, 1.5f) * 0.05f;
			} else {
				SPEED = Random.Range (1f, 1.5f) * SPEED;
			}
			max = oPosY + 1f;
		} else {
			if (SPEED == 0) {
				SPEED = 0.002f;
			}
			if (max == 0) {
				max = oPosY + 1f;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		posY = transform.position.y;
		
		// Direction flips only after passing a bound, so the object can go past max by up to one
		// SPEED step before turning down.
		if (posY > max) {
			up = false;
		}
		
		if (posY <= min) {
			up = true;
		}
		
		if (up) {
			posY += SPEED;
			Vector3 v1 = new Vector3 (transform.position.x, posY, transform.position.z);
			transform.position = v1;
			
		} else {
			posY -= SPEED;
			Vector3 v2 = new Vector3 (transform.position.x, posY, transform.position.z);
			transform.position = v2;
		}
	}
}
