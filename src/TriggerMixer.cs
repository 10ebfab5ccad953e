using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

/// <summary>
/// On player exit, fades the desert mountains track to silence, switches to a random mixer, and
/// then restores the volume.
/// </summary>
public class TriggerMixer : MonoBehaviour {

	//==============================================
	// SOUND MANAGER - MUSIC TRIGGER
	//==============================================

	// Private
	private GameObject soundManager; // Instance of the SoundManager GameObject

	// Public
	public AudioSource endMusic; 	// The track of the current music that is playing
	public float musicVol = 1f;		// Volume initial de la musique
	public float fadeVal = 0.3f;	// Valeur de la diminution du volume dans le temps
	public bool fadeVol;			// Volume phase
	public bool switchMixer;
	public int randomMixer;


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

		if(Input.GetKeyDown(KeyCode.A) && this.switchMixer){
			// The integer range gives 1 to 11, so mixer index 0 is never chosen.
			this.randomMixer = Random.Range(1,12);
			this.soundManager.GetComponent<SoundManager>().loadMixer(this.randomMixer);
		}

		// We start the effect
		FadeVolume();
	}


	//==============================================
	// Collision detection - when the player enters the trigger
	//==============================================
	void OnTriggerEnter2D(Collider2D hit){
		if(hit.gameObject.tag == "Player"){

			// We get the current music that is playing
			this.endMusic = GameObject.Find("_Current_Music_musicDesertMountains").GetComponent<AudioSource>();



		}
	}


	//==============================================
	// Collision detection - while the player leave the trigger
	//==============================================
	void OnTriggerExit2D(Collider2D hit){
		if(hit.gameObject.tag == "Player"){
			StartCoroutine(SwitchMixer());
		}
	}


	//==============================================
	// FX that lower the volume in the time
	//==============================================
	void FadeVolume(){

		// We affect the new volume to the music
		if(this.endMusic != null){
			// The volume is written every frame while a track is held, overriding any other change
			// to it.
			this.endMusic.volume = this.musicVol;
		}

		// FadeVol
		if(this.fadeVol){
			// Volume may dip slightly below zero on the last step, which still ends the wait.
			if(this.musicVol > 0){
				// We change the volume decreasing it
				this.musicVol = this.musicVol - (this.fadeVal * Time.deltaTime);
			}
		}
	}


	//==============================================
	// IEnumerator that fades out the music and switches to a random mixer
	//==============================================
	IEnumerator SwitchMixer(){


		yield return null;
		this.fadeVol = true; // Starts to fade out
		// The trigger is off during the switch so a new exit cannot start a second coroutine.
		this.gameObject.GetComponent<Collider2D>().enabled = false; // We disable the trigger during the switch
		yield return new WaitUntil(()=>this.musicVol <= 0); // Waits until end of the fade out
		this.randomMixer = Random.Range(1,12);
		this.soundManager.GetComponent<SoundManager>().loadMixer(this.randomMixer); // Loads the random mixer
		this.endMusic.Stop(); // Stop the end of the music
		this.fadeVol = false; // Switch to musicPlaying phase

		// Waits until the AudioSource object is destroyed; stopping alone does not make the
		// reference null.
		yield return new WaitUntil(()=>this.endMusic == null); // Waits until the ended music is gone
		this.musicVol = 1;
		this.gameObject.GetComponent<Collider2D>().enabled = true; // We enable the trigger again
	}
}
