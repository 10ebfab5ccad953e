// Stand-in for the Unity engine: renderers and animators that only hold their state; nothing is
// drawn or animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class RuntimeAnimatorController : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
		public int sortingOrder;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
	}

	public class Animation : Behaviour { }

	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	// Physics: the host says when two objects touch and part (Host.Touch, Host.Part).
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D { }

	public class PolygonCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
	}

	public class Collision2D
	{
		public readonly Collider2D collider;
		public Collision2D(Collider2D other) { collider = other; }
		public GameObject gameObject => collider.gameObject;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		// The alpha the last CrossFadeAlpha fades toward.
		public float fadeAlpha = 1f;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => fadeAlpha = alpha;
	}
}
