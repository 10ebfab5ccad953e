using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;

/// <summary>
/// Creates music objects named "_Current_Music_" plus the Music enum name; other scripts find the
/// playing track by that exact name.
/// </summary>
public class SoundManager : MonoBehaviour {

	//==============================================
	// SOUND MANAGER
	//==============================================

	// Public - Overall
	public int currTriggerId; 						// The trigger ID

	public List<Sound> currListSounds; 				// The list of the current sounds (Two at the same time)
	public List<List<Sound>> listSounds; 			// The general list of sounds that can be triggered


	// Public - In Music management
	public int currMusic; 							// The current main track ID
	public List<Music> musics; 						// The main tracks

	public AudioMixer mainMusicMixer; 				// The AudioMixer of the game for the music
	public List<MusicMixer> mixers; 				// The music's mixers
	public int currMixer = -1;						// The current mixer, -1 (Master) until one is loaded

	public AudioClip musicSource; 					// The music AudioClip
	public GameObject musicElement; 				// The GameObject of the music


	// Public - In Sound management
	public AudioClip soundSource; 					// The sound AudioClip
	public GameObject soundElement;					// The GameObject of the sound


	// Private - Sound mixers
	private string _OutputMixer = "Master"; 		// The output mixer


	//==============================================
	// Start is called when the script launch
	//==============================================
	void Start () {

		// We initialize the list of the musics
		this.musics = new List<Music>(){
			Music.musicIsland,
			Music.musicBoat,
			Music.musicVillage,
			Music.musicDesertMountains
		};

		// We initialize the list of the mixers
		this.mixers = new List<MusicMixer>(){
			MusicMixer.slave_01,
			MusicMixer.slave_01_01,
			MusicMixer.slave_01_02,
			MusicMixer.slave_01_03,
			MusicMixer.slave_02,
			MusicMixer.slave_02_01,
			MusicMixer.slave_02_02,
			MusicMixer.slave_02_03,
			MusicMixer.slave_03,
			MusicMixer.slave_03_01,
			MusicMixer.slave_03_02,
			MusicMixer.slave_03_03
		};

		// We load the first music
		loadFromRessources (Music.musicIsland);
	}


	//==============================================
	// Method that load a new music
	//==============================================
	public void load(int id) {

		// If the given ID is different from the current one, the currently playing music replace the old one
		if(this.currMusic != id){
			// A repeated id does not reload the track, so re-entering the same music trigger
			// leaves it playing.
			loadMusic(id);
		}

		// We remove the music that are not assigned to the current id
		unloadMusic(id);

		Debug.Log(id);
	}


	//==============================================
	// Method that loads a new music
	//==============================================
	void loadMusic(int i){
		loadFromRessources(this.musics[i]);
		this.currMusic = i;
	}


	//==============================================
	// Method that loads a new mixer
	//==============================================
	public void loadMixer(int j){

		// The mixer of the music depends on the mixer for this trigger
		this.currMixer = j;

		// We load the mixer of the music depending on the returned value
		MixerDefinition(this.mixers[j]);

	}


	//==============================================
	// Method that remove the non-bound music
	//==============================================
	void unloadMusic(int exceptId){

		GameObject temp = null; 					// The currently existing music
		List<GameObject> tempToRemove = new List<GameObject>();

		for(int i = 0; i < this.musics.Count; i++) {
			// Lookup is by name, so a track whose object was renamed or re-parented under another
			// name is never faded out.
			temp = GameObject.Find("_Current_Music_" + this.musics[i]);
			if((i != exceptId) && (temp != null) && (temp.GetComponent<SoundFadeOutFX>() == null)) {
				tempToRemove.Add(temp);
			}
		}

		foreach (GameObject tempN in tempToRemove){
			tempN.AddComponent<SoundFadeOutFX>();
		}
	}


	//==============================================
	// Method that loads a music from the ressources
	//==============================================
	public void loadFromRessources(Music m){
		switch (m){

			//==============================================
			// MUSIC - ISLAND
			//==============================================
			case Music.musicIsland:

				// We load the AudioClip for the music
				this.musicSource = Resources.Load("Sounds/Reditumtab1") as AudioClip;

				// We create the GameObject that will contain the music
				this.musicElement = new GameObject("_Current_Music_" + Music.musicIsland);
				// The AudioSource is configured a frame later in InitializeCurrentMusic, so until
				// then it has no clip and is not playing.
				this.musicElement.AddComponent<AudioSource>();

				// We send the script to the AudioManager for completing the initialization
				StartCoroutine(InitializeCurrentMusic());
				break;


			//==============================================
			// MUSIC - BOAT
			//==============================================
			case Music.musicBoat:

				// We load the AudioClip for the music
				this.musicSource = Resources.Load("Sounds/Reditumboat") as AudioClip;

				// We create the GameObject that will contain the music
				this.musicElement = new GameObject("_Current_Music_" + Music.musicBoat);
				this.musicElement.AddComponent<AudioSource>();

				// We send the script to the AudioManager for completing the initialization
				StartCoroutine(InitializeCurrentMusic());

				// We add the FFT component for the waves
				this.musicElement.AddComponent<BallsAnimatorFFT>();
				break;


			//==============================================
			// MUSIC - VILLAGE
			//==============================================
			case Music.musicVillage:

				// We load the AudioClip for the music
				this.musicSource = Resources.Load("Sounds/Reditumtab2b") as AudioClip;

				// We create the GameObject that will contain the music
				this.musicElement = new GameObject("_Current_Music_" + Music.musicVillage);
				this.musicElement.AddComponent<AudioSource>();

				// We send the script to the AudioManager for completing the initialization
				StartCoroutine(InitializeCurrentMusic());
				break;


			//==============================================
			// MUSIC - DESERT MOUNTAINS
			//==============================================
			case Music.musicDesertMountains:

				// We load the AudioClip for the music
				this.musicSource = Resources.Load("Sounds/ReditumAutru1") as AudioClip;

				// We create the GameObject that will contain the music
				this.musicElement = new GameObject("_Current_Music_" + Music.musicDesertMountains);
				this.musicElement.AddComponent<AudioSource>();

				// We send the script to the AudioManager for completing the initialization
				StartCoroutine(InitializeCurrentMusic());
				break;


			//==============================================
			// ERROR MESSAGE
			//==============================================
			default:
				print("The music cannot be loaded !");

				// We affect null value for making sure the curret music won't be loaded
				this.musicSource = null;
				this.musicElement = null;
				break;
		}
	}


	//==============================================
	// IEnumerator that give more ressources to the GameObject that represent the music
	//==============================================
	IEnumerator InitializeCurrentMusic(){

		// We wait for the AudioSouce to be completely initialized
		yield return null;

		// The GameObject of the music is set to the SoundManager as child
		this.musicElement.transform.parent = GameObject.Find("SoundManager").transform;

		// The music's AudioMixer is set manually in order to be completely free of choice
		this.mainMusicMixer = Resources.Load("Audio_Mixers/Music_Mixer") as AudioMixer;

		// We set the components we juste initialized
		this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[this.currMixer + 1];
		this.musicElement.GetComponent<AudioSource>().clip = this.musicSource;
		this.musicElement.GetComponent<AudioSource>().loop = true;

		// We launch the music element
		this.musicElement.GetComponent<AudioSource>().Play();
	}


	//==============================================
	// Method that compare the given value and change the sounds of the music
	//==============================================
	public void MixerDefinition(MusicMixer mm){
		switch (mm){
			case MusicMixer.slave_01:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[1];
				break;

			case MusicMixer.slave_01_01:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[2];
				break;

			case MusicMixer.slave_01_02:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[3];
				break;

			case MusicMixer.slave_01_03:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[4];
				break;

			case MusicMixer.slave_02:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[5];
				break;

			case MusicMixer.slave_02_01:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[6];
				break;

			case MusicMixer.slave_02_02:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[7];
				break;

			case MusicMixer.slave_02_03:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[8];
				break;

			case MusicMixer.slave_03:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[9];
				break;

			case MusicMixer.slave_03_01:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[10];
				break;

			case MusicMixer.slave_03_02:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[11];
				break;

			case MusicMixer.slave_03_03:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[12];
				break;

			// Index 0 of the groups matching "Master" is used for any value outside the listed
			// cases.
			default:
				this.musicElement.GetComponent<AudioSource>().outputAudioMixerGroup = this.mainMusicMixer.FindMatchingGroups(this._OutputMixer)[0];
				break;
		}
	}


	//==============================================
	// Method that loads a sound from the ressources
	//==============================================
	void loadFromRessources(Sound sound){
		switch (sound){
			case Sound.step_grass_01:
				this.soundSource = Resources.Load("Sounds/0 - All/Ch_FootstepsGrass_1") as AudioClip;

				this.soundElement = new GameObject("son_"+Sound.step_grass_01);
				this.soundElement.transform.parent = GameObject.Find("SoundManager").transform;
				this.soundElement.AddComponent<AudioSource>();
				this.soundElement.GetComponent<AudioSource>().clip = this.soundSource;

				break;

			case Sound.step_grass_02:
				break;

			case Sound.step_grass_03:
				break;

			case Sound.step_wood_01:
				break;

			case Sound.step_wood_02:
				break;

			case Sound.step_wood_03:
				break;

			case Sound.stairs:
				break;

			case Sound.animal_01:
				break;

			case Sound.animal_02:
				break;

			case Sound.animal_03:
				break;

			case Sound.birds_01:
				break;

			case Sound.birds_02:
				break;

			case Sound.birds_03:
				break;

			case Sound.boat:
				break;

			case Sound.island_background:
				break;

			case Sound.water_shore:
				break;

			case Sound.ascetic_01:
				break;

			case Sound.ascetic_02:
				break;

			case Sound.ascetic_03:
				break;

			case Sound.sun:
				break;

			default:
				print("The sound cannot be loaded !");
				this.soundSource = null;
				this.soundElement = null;
				break;
		}
	}
}
