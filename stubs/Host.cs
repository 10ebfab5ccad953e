// Stand-in for the Unity engine: the frame loop that Unity runs, and the few calls its host makes
// (step a frame, give input, touch and part two objects, load a scene, start again).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FixedStep = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> repeats = new List<Repeat>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<(Collider2D a, Collider2D b)> touching = new List<(Collider2D, Collider2D)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		public static bool quitRequested;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public float due; public int frame; }
		class Repeat { public MonoBehaviour owner; public string method; public float next, rate; }

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void Reset()
		{
			Clear();
			Input.EndFrame();
			Resources.Unload();
			Time.time = 0f;
			frame = 0;
			quitRequested = false;
		}

		static void Clear()
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			repeats.Clear();
			toDestroy.Clear();
			touching.Clear();
		}

		internal static void LoadScene(string name)
		{
			Clear();
			scenes[name]();
		}

		// Input given here holds for the next frame only.
		public static void Press(KeyCode key) => Input.keys.Add(key);

		public static void Click(float x, float y, int button = 0)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.buttons[button] = true;
		}

		public static void Scroll(float value) => Input.scroll = value;

		// a and b touch: both get OnTriggerEnter2D (when either collider is a trigger) or
		// OnCollisionEnter2D, then Stay each fixed step until Part.
		public static void Touch(GameObject a, GameObject b)
		{
			var pair = (a.GetComponent<Collider2D>(), b.GetComponent<Collider2D>());
			touching.Add(pair);
			Contact(pair, "Enter");
		}

		public static void Part(GameObject a, GameObject b)
		{
			var pair = touching.FirstOrDefault(p => p.a.gameObject == a && p.b.gameObject == b);
			if (touching.Remove(pair)) Contact(pair, "Exit");
		}

		static void Contact((Collider2D a, Collider2D b) p, string phase)
		{
			if (p.a == null || p.b == null || !p.a.enabled || !p.b.enabled) return;
			// Neither object needs a Rigidbody2D here, unlike Unity, which sends contact messages
			// only when at least one of the pair has one.
			if (!p.a.gameObject.activeInHierarchy || !p.b.gameObject.activeInHierarchy) return;
			if (p.a.isTrigger || p.b.isTrigger)
			{
				p.a.SendMessage("OnTrigger" + phase + "2D", p.b, SendMessageOptions.DontRequireReceiver);
				p.b.SendMessage("OnTrigger" + phase + "2D", p.a, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				p.a.SendMessage("OnCollision" + phase + "2D", new Collision2D(p.b), SendMessageOptions.DontRequireReceiver);
				p.b.SendMessage("OnCollision" + phase + "2D", new Collision2D(p.a), SendMessageOptions.DontRequireReceiver);
			}
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		/// <summary>
		/// Each frame advances Time.time by exactly FixedStep and runs FixedUpdate once. In Unity,
		/// frame time varies and FixedUpdate may run zero or several times a frame. OnEnable,
		/// OnDisable, LateUpdate and OnDestroy are never called here.
		/// </summary>
		static void Frame()
		{
			frame++;
			Time.time = frame * FixedStep;
			MonoBehaviour[] pending;
			while ((pending = Live().Where(b => b.enabled && !b.started).ToArray()).Length > 0)
				foreach (MonoBehaviour b in pending)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in Live()) if (b.enabled && !b.IsGone) Call(b, "FixedUpdate");
			touching.RemoveAll(p => p.a == null || p.b == null);
			foreach (var p in touching.ToArray()) Contact(p, "Stay");
			foreach (MonoBehaviour b in Live()) if (b.enabled && !b.IsGone) Call(b, "Update");
			RunRoutines();
			Input.EndFrame();
			foreach (Object o in toDestroy.ToArray()) Remove(o);
			toDestroy.Clear();
		}

		static MonoBehaviour[] Live() =>
			behaviours.Where(b => !b.IsGone && b.awoken && b.gameObject.activeInHierarchy).ToArray();

		static void Call(MonoBehaviour b, string method)
		{
			var key = (b.GetType(), method);
			if (!messages.TryGetValue(key, out MethodInfo m))
				messages[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Awake(Component c)
		{
			if (!(c is MonoBehaviour b) || b.awoken || !b.gameObject.inScene) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void AwakeAll(GameObject o)
		{
			foreach (Component c in o.components.ToArray()) Awake(c);
			foreach (Transform child in o.transform.children.ToArray())
				if (child.gameObject.activeSelf) AwakeAll(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		// Runs the routine to its next yield; false once it has ended.
		static bool Advance(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			r.wait = r.body.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds w) r.due = Time.time + w.seconds;
			return true;
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate) =>
			repeats.Add(new Repeat { owner = owner, method = method, next = Time.time + delay, rate = rate });

		static void RunRoutines()
		{
			routines.RemoveAll(r => r.owner.IsGone);
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.IsGone) continue;
				// Any other yielded value waits one frame. Yielding another Coroutine therefore
				// does not wait for it to end, as it would in Unity.
				bool ready = r.wait is WaitForSeconds ? Time.time >= r.due - 1e-4f
					: r.wait is WaitUntil u ? u.predicate()
					: r.frame < frame;
				if (ready && !Advance(r)) routines.Remove(r);
			}
			repeats.RemoveAll(r => r.owner.IsGone);
			foreach (Repeat r in repeats.ToArray())
				if (Time.time >= r.next - 1e-4f)
				{
					r.next += r.rate;
					// The method goes to every script on the owner's object, unlike Unity, which
					// invokes it on the owner only.
					r.owner.SendMessage(r.method, null, SendMessageOptions.RequireReceiver);
				}
		}

		// Destroy takes effect at the end of the frame.
		internal static void Destroy(Object o)
		{
			if (!(o is null)) toDestroy.Add(o);
		}

		static void Remove(Object o)
		{
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
				g.transform.parent = null;
				objects.Remove(g);
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
			o.destroyed = true;
		}
	}
}
