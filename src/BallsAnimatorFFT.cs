/*
 * Drives the playback speed of every Animator on objects tagged "Ball" from live audio. Each
 * frame, Update reads the source's spectrum into samples, groups it into 8 bands, smooths the
 * bands in bandBuffer, and then applies the speed. That order matters: each step reads what the
 * previous one wrote in the same frame.
 */
using UnityEngine;

public class BallsAnimatorFFT : MonoBehaviour {
	public AudioSource audioSource;
	public GameObject[] balls;
	public Animator[] ballAnimators;
	public float[] samples = new float[512];
	public float[] freqBand = new float[8];
	public float[] bandBuffer = new float[8];
	public float[] bufferDecrease = new float[8];
	public float animatorSpeed = 1f;
	public  float speedMod = 50f;

	// Use this for initialization
	void Start () 
	{
		InitializeBalls ();
	}
	
	// Update is called once per frame
	void Update () {
		GetSpectrumAudioSource ();
		MakeFrequencyBands ();
		BandBuffer ();
		TestAnimator ();

	}

	void TestAnimator()
	{
		if (Input.GetKeyDown (KeyCode.KeypadMinus))
		{
			// The keypad change lasts only until MakeFrequencyBands recomputes animatorSpeed next
			// frame.
			animatorSpeed--;
		}

		if (Input.GetKeyDown (KeyCode.KeypadPlus))
		{
			animatorSpeed++;
		}
		for (int j = 0; j < ballAnimators.Length; j++) {

			ballAnimators[j].speed = animatorSpeed;

		}

	}

	void GetSpectrumAudioSource()
	{
		if (audioSource == null) 
		{

			audioSource = GetComponent<AudioSource> ();

		}

		if (audioSource != null) 
		{


			// GetSpectrumData needs a power-of-two array length, which 512 satisfies. Channel 0
			// uses a rectangular window.
			audioSource.GetSpectrumData (samples, 0, FFTWindow.Rectangular);

		}

	}

	void BandBuffer()
	{
		for (int i = 0; i < 8; ++i) {




			if (freqBand [i] > bandBuffer [i]) {
					
				bandBuffer [i] = freqBand [i]; 
				// A rising band lifts the buffer at once and resets its fall step.
				bufferDecrease[i] = 0.005f;



			}

			if (freqBand [i] < bandBuffer [i]) {

				bandBuffer [i] -= bufferDecrease[i];
				// A falling buffer drops faster each frame, by steps of 0.005, then 0.006, then
				// 0.0072, and so on.
				bufferDecrease[i] *= 1.2f;			

			}

		}
	}


	void MakeFrequencyBands()
	{
		int count = 0;

		for (int i = 0; i < 8; i++) {

			float average = 0;

			// Band sizes double: 2, 4, 8, up to 256. The extra 2 on band 7 makes the total 510 + 2
			// = 512, so every sample is used exactly once.
			int sampleCount = (int)Mathf.Pow (2, i) * 2;

			if (i == 7) {
				sampleCount += 2;
			}

			for (int j = 0; j < sampleCount; j++) {
				// Weighting each bin by its 1-based index makes higher frequencies count more.
				average += samples [count] * (count + 1);
				count++;
			}


			// count is the running total of bins consumed, not the band size. Band 0 divides by 2,
			// band 1 by 6, band 2 by 14.
			average /= count;

			freqBand [i] = average * 10;

					
			// Each band overwrites animatorSpeed, so band 7's average decides the final value. For
			// example, an average of 0.02 gives 1 + 0.02 * 50 = 2.
			animatorSpeed = 1 + average * speedMod;	

			for (int j = 0; j < ballAnimators.Length; j++) {
				if (ballAnimators != null) {
					ballAnimators [j].speed = animatorSpeed;
				}
			}

		}

	}

	void InitializeBalls()
	{
		// Balls are gathered only once, so objects tagged later are not animated.
		balls = GameObject.FindGameObjectsWithTag ("Ball");
		ballAnimators = new Animator[balls.Length];

		for (int i = 0; i < balls.Length; i++) {
			ballAnimators[i] = balls [i].GetComponent <Animator> ();
		}
	}
}
