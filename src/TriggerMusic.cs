using UnityEngine;

/// <summary>
/// When the player enters, asks the SoundManager to play track id, an index into its musics list.
/// </summary>
public class TriggerMusic : MonoBehaviour {

	//==============================================
	// SOUND MANAGER - MUSIC TRIGGER
	//==============================================

	// Private
	private GameObject soundManager; // Instance of the SoundManager GameObject

	// Public
	public int id; // The ID of the music that must be loaded
	public int transition; // ID of the transition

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
			// Sending the message & the ID to the SoundManager
			this.soundManager.GetComponent<SoundManager>().load(this.id);
		}
	}
}
