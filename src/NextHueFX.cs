using UnityEngine;
using DigitalRuby.SimpleLUT;

public class NextHueFX : MonoBehaviour {
	private GameObject camParallax;

	public float nexthue;

	// Use this for initialization
	void Start ()
	{
		camParallax = GameObject.Find("CameraParallax");
	}
	
	// Update is called once per frame
	void Update () {

		// Eases the hue 0.1% of the remaining gap per frame, so it approaches nexthue but rarely
		// equals it exactly, and the set keeps running each frame.
		if(nexthue!=camParallax.GetComponent<SimpleLUT>().Hue)
		{
			camParallax.GetComponent<SimpleLUT>().Hue = Mathf.Lerp(camParallax.GetComponent<SimpleLUT>().Hue,nexthue,0.001f);
		}

	
	}
}
