using UnityEngine;

/// <summary>
/// Keyboard test mover: E moves right and A left at 5 units per second.
/// </summary>
public class MoveTest : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {
		player = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		MovePlayer ();
	}

	void MovePlayer(){
		float plSpeed = 5;

		if (Input.GetKey (KeyCode.E)) {
			player.transform.position += new Vector3 (plSpeed * Time.deltaTime, 0, 0);
		}
		if (Input.GetKey (KeyCode.A)) {
			player.transform.position -= new Vector3 (plSpeed * Time.deltaTime, 0, 0);
		}
	}
}
