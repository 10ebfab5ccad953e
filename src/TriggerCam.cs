using UnityEngine;

/// <summary>
/// On player entry, sets the camera's vertical lock and its cap; zoom is not applied here.
/// </summary>
public class TriggerCam : MonoBehaviour {

	public bool stopY;
	public float zoom;
	private GameObject cam;
	public float newCap = 0.1f;

	// Use this for initialization
	void Start () {
		cam = GameObject.Find ("Main Camera");
	}

	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter2D(Collider2D hit){
		
		if (hit.gameObject.tag == "Player"){
			cam.GetComponent<CameraFollow>().stopY = stopY;
			cam.GetComponent<CameraFollow>().cap = newCap;
		}
	}
}
