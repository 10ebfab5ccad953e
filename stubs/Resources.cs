// Stand-in for the Unity engine: assets read from Resources/ beside the running program, made by
// extension (.prefab: an empty object; .wav: a clip of 16-bit PCM samples; .mixer: a mixer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset)) return asset;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
			switch (file == null ? null : Path.GetExtension(file))
			{
				// A .prefab file is not read here: its asset is a GameObject built from the name
				// alone, while Unity's Resources.Load returns the saved prefab with its components
				// and children.
				case ".prefab": asset = new GameObject(name, false); break;
				case ".wav": asset = Clip(name, File.ReadAllBytes(file)); break;
				case ".mixer": asset = new AudioMixer(name, File.ReadAllLines(file)); break;
				default: return null;
			}
			return loaded[path] = asset;
		}

		static AudioClip Clip(string name, byte[] wav)
		{
			AudioClip clip = new AudioClip { name = name };
			if (wav.Length <= 44) return clip;
			int channels = Math.Max(1, (int)BitConverter.ToInt16(wav, 22));
			clip.frequency = BitConverter.ToInt32(wav, 24);
			clip.samples = new float[(wav.Length - 44) / (2 * channels)];
			for (int i = 0; i < clip.samples.Length; i++)
				clip.samples[i] = BitConverter.ToInt16(wav, 44 + 2 * channels * i) / 32768f;
			return clip;
		}

		internal static void Unload() => loaded.Clear();
	}
}
