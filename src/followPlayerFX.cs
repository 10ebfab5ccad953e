/*
 * Slides this object along x toward the Player while the player is strictly between marginMin and
 * marginMax, and back toward mediane when the player is outside that range.
 */
using UnityEngine;

public class followPlayerFX : MonoBehaviour {

	GameObject player;

	float targetX;

	public float marginMin;
	public float marginMax;
	public float mediane;



	void Start () {
		player = GameObject.Find ("Player");
	}


	void Update () {
		if (player.transform.position.x < marginMax) {

			if (player.transform.position.x > marginMin) {

				// Following also requires this object to be strictly inside the margins; if it
				// leaves them while the player is inside, it stops moving until the player leaves
				// too.
				if(transform.position.x < marginMax){
					
					if(transform.position.x > marginMin){
						// Lerping by Time.deltaTime covers that fraction of the remaining
						// distance, about 0.016 per frame at 60 fps, so the object eases in rather
						// than moving at a fixed speed.
						targetX = Mathf.Lerp (transform.position.x, player.transform.position.x, Time.deltaTime);
						transform.position = new Vector3 (targetX, transform.position.y, transform.position.z);
					}
				}
			} else {
				targetX = Mathf.Lerp (transform.position.x, mediane, Time.deltaTime);
				transform.position = new Vector3 (targetX, transform.position.y, transform.position.z);
			}
		} else {
			targetX = Mathf.Lerp (transform.position.x, mediane, Time.deltaTime);
			transform.position = new Vector3 (targetX, transform.position.y, transform.position.z);
		}
	}
}
