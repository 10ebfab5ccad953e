// Stand-in for the Unity engine: audio sources and mixers that hold their state; no sound is
// played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum FFTWindow { Rectangular }

	public class AudioClip : Object
	{
		public float[] samples = new float[0];
		public int frequency = 44100;
	}

	public class AudioSource : Behaviour
	{
		float playedAt;

		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public float volume = 1f;
		public bool bypassEffects;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public bool isPlaying { get; private set; }
		// The clips given to PlayOneShot, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play()
		{
			isPlaying = true;
			playedAt = Time.time;
		}

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip oneShot, float volumeScale) => oneShots.Add(oneShot);

		// Magnitudes of the spectrum of the clip's samples from the play position on; zeros when
		// nothing plays or the clip is blank.
		public void GetSpectrumData(float[] data, int channel, FFTWindow window)
		{
			Array.Clear(data, 0, data.Length);
			if (!isPlaying || clip == null || clip.samples.Length == 0) return;
			int n = data.Length, start = (int)((Time.time - playedAt) * clip.frequency * pitch);
			for (int k = 0; k < n; k++)
			{
				double re = 0, im = 0;
				for (int j = 0; j < 2 * n; j++)
				{
					int at = start + j;
					if (at >= clip.samples.Length && !loop) break;
					double angle = Math.PI * k * j / n, sample = clip.samples[at % clip.samples.Length];
					re += sample * Math.Cos(angle);
					im -= sample * Math.Sin(angle);
				}
				data[k] = (float)(Math.Sqrt(re * re + im * im) / n);
			}
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly AudioMixerGroup[] groups;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		// The snapshot last transitioned to.
		public AudioMixerSnapshot currentSnapshot;

		// One group path a line, from the master group down: "Master", "Master/slave_01", …
		public AudioMixer(string name, IEnumerable<string> groupPaths)
		{
			this.name = name;
			groups = groupPaths.Where(p => p.Length > 0).Select(p => new AudioMixerGroup(this, p)).ToArray();
		}

		// Groups whose path holds subPath, as Unity matches them.
		public AudioMixerGroup[] FindMatchingGroups(string subPath) => groups.Where(g => g.path.Contains(subPath)).ToArray();

		public bool SetFloat(string name, float value)
		{
			floats[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
	}

	public class AudioMixerGroup : Object
	{
		public readonly AudioMixer audioMixer;
		public readonly string path;

		internal AudioMixerGroup(AudioMixer mixer, string path)
		{
			audioMixer = mixer;
			this.path = path;
			name = path.Substring(path.LastIndexOf('/') + 1);
		}
	}

	public class AudioMixerSnapshot : Object
	{
		public readonly AudioMixer audioMixer;

		public AudioMixerSnapshot(AudioMixer mixer, string name)
		{
			audioMixer = mixer;
			this.name = name;
		}

		public void TransitionTo(float timeToReach) => audioMixer.currentSnapshot = this;
	}
}
