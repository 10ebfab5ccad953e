// Stand-in for the Unity engine (no Unity here): objects, components and behaviours, with only the
// members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool IsGone => destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.IsGone, bNull = b is null || b.IsGone;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object o) => o is Object other ? this == other : o is null && IsGone;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name;

		public static void Destroy(Object o) => Host.Destroy(o);

		/// <summary>
		/// For a component, this returns a shallow copy of that component alone, still pointing at
		/// the same gameObject and not attached. Unity instead copies the whole GameObject and
		/// returns the copy's component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)original.Clone();

		internal virtual Object Clone() => (Object)MemberwiseClone();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene;
		bool active = true;

		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, where setting a tag not defined in the
		/// project throws.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = new Transform();
			Attach(transform);
			if (inScene) Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) Host.AwakeAll(this);
		}

		public static GameObject Find(string name) =>
			Host.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Host.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (activeInHierarchy) Host.Awake(c);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (inScene && c is MonoBehaviour b) Host.behaviours.Add(b);
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

		// Calls the method on every script of the object, whatever its access, disabled ones too; an int
		// given for an enum parameter is that enum's value, as an animation event passes it.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != methodName) continue;
					ParameterInfo[] ps = m.GetParameters();
					object[] args;
					if (ps.Length == 0) args = null;
					else if (ps.Length == 1 && ps[0].ParameterType.IsEnum && value is int n) args = new[] { Enum.ToObject(ps[0].ParameterType, n) };
					else if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) args = new[] { value };
					else continue;
					m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
					// Only the first matching overload on each script is called. Later ones on
					// that script are skipped by the break.
					received = true;
					break;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override Object Clone()
		{
			GameObject copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Where(c => !(c is Transform)))
				copy.Attach((Component)c.Clone());
			foreach (Transform child in transform.children.ToArray())
				((GameObject)child.gameObject.Clone()).transform.parent = copy.transform;
			if (copy.activeInHierarchy) Host.AwakeAll(copy);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		internal override bool IsGone => destroyed || gameObject is null || gameObject.destroyed;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public void SendMessage(string methodName, object value, SendMessageOptions options) =>
			gameObject.SendMessage(methodName, value, options);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation = Quaternion.identity;

		// Parents only translate their children: no rotation or scale is passed down.
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Object Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.started = false;
			return copy;
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Host.InvokeRepeating(this, methodName, time, repeatRate);

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitUntil
	{
		internal readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public static class Application
	{
		public static void Quit() => Host.quitRequested = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene is cleared and rebuilt at once, during this call. Unity only loads it on the
		/// next frame. An unregistered name throws KeyNotFoundException here.
		/// </summary>
		public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
	}
}
