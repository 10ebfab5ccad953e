using UnityEngine;

/// <summary>
/// Added at runtime to a music object to fade its AudioSource out and then destroy the object.
/// </summary>
public class SoundFadeOutFX : MonoBehaviour {

	//==============================================
	// SOUND MANAGER - CURRENT SONG FADE FX
	//==============================================

	// Public
	public float musicVolume;	// Volume initial de la musique
	public float fadeValue;		// Valeur de la diminution du volume dans le temps

	//==============================================
	// Start is called when the script launch
	//==============================================
	void Start(){
		
		// The volume of the current track
		this.musicVolume = 1f;

		// The fade value of the music every seconds
		this.fadeValue = 0.3f;
	}


	//==============================================
	// Update is called once per frame
	//==============================================
	void Update () {
		
		// We start the effect
		FadeOutVolume();
	}


	//==============================================
	// FX that lower the volume in the time
	//==============================================
	void FadeOutVolume(){
		
		// We change the volume d ecreasing it
		this.musicVolume = this.musicVolume - (this.fadeValue * Time.deltaTime);

		// We affect the new volume to the music
		gameObject.GetComponent<AudioSource>().volume = this.musicVolume;

		// If the music is silent, we remove it from the scenery
		if(this.musicVolume <= 0){
			// Destroying the object makes references to it compare equal to null, which
			// TriggerMixer waits on.
			Destroy(gameObject);
		}
	}
}
