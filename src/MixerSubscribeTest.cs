/*
 * Loads a mixer from Resources, collects the AudioSources of the first musicSize children, and
 * each frame pushes pitch and flanger values into the mixer's exposed parameters. Keypad plus and
 * minus step the pitch by 0.1, A picks all five values at random within their min/max pairs, and E
 * turns off effects on the first source.
 */
using UnityEngine;
using UnityEngine.Audio;

[RequireComponent (typeof(AudioSource))]

public class MixerSubscribeTest : MonoBehaviour {


	public AudioSource[] music;
	public AudioMixer musicMixer;

	/// <summary>
	/// The object needs at least this many children, each with an AudioSource, or GetChild throws
	/// in InitializeAudio.
	/// </summary>
	public int musicSize = 4;

	public float pitchLevel = 1f;
	public float pitchMin = 0.9f;
	public float pitchMax = 1.1f;

	public float dryMixFlange = 0.45f;
	/// <summary>
	/// Min fields without initialisers are 0, so random dry, depth and rate values are drawn from 0
	/// up to their max.
	/// </summary>
	float dryFlangeMin;
	float dryFlangeMax = 0.45f;
	public float wetMixFlange = 0.55f;
	float wetFlangeMin = 0.55f;
	float wetFlangeMax = 1f;
	public float depthFlange = 1f;
	float depthFlangeMin;
	float depthFlangeMax = 0.1f;
	public float rateFlange = 0.1f;
	float rateFlangeMin;
	float rateFlangeMax = 10f;



	void Start () {
		InitializeAudio ();
	}

	void Update () {
		ChangeEffects ();
	}

	void InitializeAudio() {
		music = new AudioSource[musicSize];

		musicMixer = Resources.Load ("Audio_Mixers/Music_Mixer_Test") as AudioMixer;
		
		for (int i = 0; i < music.Length; i++) {

			music [i] = transform.GetChild(i).GetComponent<AudioSource>();
		}
	}


	void ChangeEffects() {
		
		if (Input.GetKeyDown (KeyCode.KeypadPlus)) {
			pitchLevel += 0.1f;
		}

		if (Input.GetKeyDown (KeyCode.KeypadMinus)) {
			pitchLevel -= 0.1f;
		}

		if (Input.GetKeyDown ("a")) {
			pitchLevel = Random.Range(pitchMin,pitchMax);
			dryMixFlange = Random.Range(dryFlangeMin,dryFlangeMax);
			wetMixFlange = Random.Range(wetFlangeMin,wetFlangeMax);
			depthFlange = Random.Range(depthFlangeMin,depthFlangeMax);
			rateFlange = Random.Range(rateFlangeMin,rateFlangeMax);
		}

		// Values are written every frame, so inspector edits to the public fields apply at once;
		// each name must match a parameter exposed on the loaded mixer.
		musicMixer.SetFloat ("fxPitch", pitchLevel);

		musicMixer.SetFloat ("fxDrymixFlange", dryMixFlange);
		musicMixer.SetFloat ("fxWetmixFlange", wetMixFlange);
		musicMixer.SetFloat ("fxDepthFlange",depthFlange);
		musicMixer.SetFloat ("fxRateFlange",rateFlange);

		if (Input.GetKeyDown ("e")) {
			music [0].bypassEffects = true;
		}
	}
}
