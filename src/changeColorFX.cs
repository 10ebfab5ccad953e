/*
 * Sets the sprite to colour c at start and, while go is true, eases its RGB toward targetC each
 * frame while keeping its alpha.
 */
using UnityEngine;

public class changeColorFX : MonoBehaviour {

	public bool go;
	public Color c;
	public Color targetC;
	public float speed = 0.003f;
	public bool random = true;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer> ().color = c;

		if (random) {
			// With random on, the inspector speed is replaced by a value in 0.001–0.01.
			speed = Random.Range (0.001f, 0.01f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (go) {
			float tmpR = GetComponent<SpriteRenderer> ().color.r;
			float tmpG = GetComponent<SpriteRenderer> ().color.g;
			float tmpB = GetComponent<SpriteRenderer> ().color.b;

			// Lerping from the current colour closes a fixed fraction of the remaining gap each
			// frame, so the change slows near the target and depends on frame rate; for example,
			// red from 0 toward 1 at 0.01 gives 0.01, then 0.0199.
			float tR = Mathf.Lerp (tmpR, targetC.r, speed);
			float tG = Mathf.Lerp (tmpG, targetC.g, speed);
			float tB = Mathf.Lerp (tmpB, targetC.b, speed);

			GetComponent<SpriteRenderer> ().color = new Color (tR, tG, tB, GetComponent<SpriteRenderer> ().color.a);
		}
	}
}
