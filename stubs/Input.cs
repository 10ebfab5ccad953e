// Stand-in for the Unity engine: input that the host gives for one frame, and an orthographic
// camera over a fixed screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Escape, KeypadPlus, KeypadMinus
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool[] buttons = new bool[3];
		internal static float scroll;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// GetKey reports only keys given for this frame, the same as GetKeyDown. In Unity, GetKey
		/// stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetKey(string name) => GetKey(Key(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Key(name));

		static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

		public static bool GetMouseButtonDown(int button) => buttons[button];

		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0f;

		internal static void EndFrame()
		{
			keys.Clear();
			buttons = new bool[3];
			scroll = 0f;
		}
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main =>
			GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float halfW = orthographicSize * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (2f * p.x / Screen.width - 1f) * halfW, c.y + (2f * p.y / Screen.height - 1f) * orthographicSize, c.z + p.z);
		}
	}
}
