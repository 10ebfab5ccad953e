using UnityEngine;

/// <summary>
/// Finds the SoundManager, but player contact currently has no effect.
/// </summary>
public class TriggerSound : MonoBehaviour {

	//==============================================
	// SOUND MANAGER - MUSIC TRIGGER
	//==============================================

	// Private
	private GameObject soundManager; // Instance of the SoundManager GameObject


	//==============================================
	// Start is called when the script launch
	//==============================================
	void Start () {

		// We find the GameObject of the SoundManager
		this.soundManager = GameObject.Find("SoundManager");
	}


	//==============================================
	// Update is called once per frame
	//==============================================
	void Update () {
	}


	//==============================================
	// Collision detection
	//==============================================
	void OnTriggerEnter2D(Collider2D hit){
		if(hit.gameObject.tag == "Player"){
		}
	}
}
