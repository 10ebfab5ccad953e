/*
 * Loads sound clips for two kinds of sprite, ostrich and plant. Start caches the object's own
 * AudioSource and fills the sprite list and the two clip-id lists, replacing any values set in the
 * Inspector. LoadClipsOstrich and LoadClipsPlant each map one AudioClips value to a path under
 * Resources and store the loaded clip in currentClip for the caller to use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity adds an AudioSource when this component is attached, so the GetComponent call in Start
/// finds one.
/// </summary>
[RequireComponent (typeof(AudioSource))]
public class AnimatorSounds : MonoBehaviour {
	public typeOfSprite current;

	public List<typeOfSprite> spriteName;
	public GameObject currentSprite;
	public AudioSource spriteAudio;

	public AudioClip[] clips;
	public AudioClip currentClip;

	public List<AudioClips> ostrich;
	public AudioClips [] ostrichClips;

	public List<AudioClips> plant;
	public AudioClips [] plantClips;



	void Start()
	{
		currentSprite=this.gameObject;
		spriteAudio = currentSprite.GetComponent<AudioSource>();
		spriteName = new List<typeOfSprite>{typeOfSprite.ostrich,typeOfSprite.plant};
		ostrich = new List<AudioClips>{AudioClips.ostrich_01,AudioClips.ostrich_02,AudioClips.ostrich_03};
		plant = new List<AudioClips>{AudioClips.plant_01,AudioClips.plant_02,AudioClips.plant_03};
	}
	void Update()
	{
	}

	public void DetermineSprite(typeOfSprite i)
	{

		switch(i){
		case typeOfSprite.ostrich:
			var o = new AudioClip[ostrich.Count];
			for(int c=0; c<o.Length;c++)
			{
				

			}



			break;
		case typeOfSprite.plant:
			plant.ToArray();


			break;
		default:
			break;
		}
		//end of switch
		return;

	}

	/// <summary>
	/// Each ostrich id loads its own asset. The "as" cast leaves currentClip null if the asset is
	/// missing or is not an AudioClip. A non-ostrich value, such as plant_01, falls to default and
	/// leaves currentClip unchanged.
	/// </summary>
	public void LoadClipsOstrich(AudioClips j)
	{
		switch(j){
		case AudioClips.ostrich_01:
				//Load clip 01
			currentClip = Resources.Load("Sounds/2 - Village de pecheurs/Ch_OstruchChirp_1") as AudioClip;


			break;
		case AudioClips.ostrich_02:
				//Load clip 02
			currentClip = Resources.Load("Sounds/2 - Village de pecheurs/Ch_OstruchChirp_2") as AudioClip;

			break;
		case AudioClips.ostrich_03:
				//Load clip 03
			currentClip = Resources.Load("Sounds/2 - Village de pecheurs/Ch_OstruchDrink") as AudioClip;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Works like LoadClipsOstrich but for the plant ids. An ostrich id leaves currentClip as it
	/// was.
	/// </summary>
	public void LoadClipsPlant(AudioClips j)
	{
		switch(j){
		case AudioClips.plant_01:
			//Load clip 01
			currentClip = Resources.Load("Sounds/2 - Village de pecheurs/Env_Plant_Blossom_1") as AudioClip;

			break;
		case AudioClips.plant_02:
			//Load clip 02
			currentClip = Resources.Load("Sounds/2 - Village de pecheurs/Env_Plant_Blossom_2") as AudioClip;
			break;
		case AudioClips.plant_03:
			//Load clip 03
			currentClip = Resources.Load("Sounds/2 - Village de pecheurs/Env_Plant_Blossom_3") as AudioClip;
			break;
		default:
			break;
		}
	}




	}
