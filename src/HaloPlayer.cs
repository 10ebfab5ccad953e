/*
 * Each frame copies the RGB of the sprite found as "halo" onto the "halo-player-interact" sprite,
 * with the inspector alpha and a uniform scale.
 */
using UnityEngine;

public class HaloPlayer : MonoBehaviour {

	public GameObject halo;
	public GameObject haloSoleil;

	public Color c;

	public float scale = 0.2f;
	public float alpha = 0.4f;
	
	// Use this for initialization
	void Start () {
		// Both objects are looked up by name once, replacing any inspector assignment; Update
		// assumes both exist and carry a SpriteRenderer.
		haloSoleil = GameObject.Find("halo");
		halo = GameObject.Find ("halo-player-interact");
		c = new Color (0f,0f,0f,1f);
	}
	
	// Update is called once per frame
	void Update () {
		c = new Color(haloSoleil.GetComponent<SpriteRenderer>().color.r,haloSoleil.GetComponent<SpriteRenderer>().color.g,haloSoleil.GetComponent<SpriteRenderer>().color.b,alpha);
		halo.transform.localScale = new Vector3 (scale,scale,1f);
		halo.GetComponent<SpriteRenderer> ().color = c;
	}
}
