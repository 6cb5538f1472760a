// Stand-in for Unity's built-in components: rendering, camera, 2D physics, sound and animation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } }

		/// <summary>
		/// Here visible means the object's position lies inside the main camera's viewport,
		/// ignoring the renderer's size; Unity instead asks whether the renderer's bounds are seen
		/// by any camera.
		/// </summary>
		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy || Camera.main == null)
					return false;
				Vector3 v = Camera.main.WorldToViewportPoint(transform.position);
				return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main
		{
			get { return Engine.ActiveObjects().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// No audio plays in this stub; the clip name is only printed, where Unity would play the
		/// clip through this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				Engine.Say("sound " + clip.name);
		}
	}

	public class Animator : Component
	{
		// No clips are played, so a trigger switches at once.
		public void SetTrigger(string name) { }
		public bool IsInTransition(int layer) { return false; }
	}

	public class Animation : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public abstract class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public abstract Bounds bounds { get; }
		internal bool live { get { return enabled && gameObject.activeInHierarchy; } }
		public bool OverlapPoint(Vector2 point) { return live && bounds.Contains2D(point); }

		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody2D != null)
						return t.rigidbody2D;
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds { get { return new Bounds(transform.position + (Vector3)center, new Vector3(size.x, size.y, 0)); } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1, mass = 1, drag;
		internal Vector2 force;
		public void AddForce(Vector2 f) { force = force + f; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics2D
	{
		internal static readonly HashSet<int> ignored = new HashSet<int>();
		static int Pair(int a, int b) { return a < b ? a * 32 + b : b * 32 + a; }

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			if (ignore)
				ignored.Add(Pair(a, b));
			else
				ignored.Remove(Pair(a, b));
		}

		internal static bool Ignores(int a, int b) { return ignored.Contains(Pair(a, b)); }

		// Only the zero-length ray is used: the collider under the point, nearest the camera.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			return new RaycastHit2D { collider = Engine.ColliderAt(origin) };
		}
	}

	public static class Physics
	{
		// There are no 3D colliders in a 2D game.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			return false;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
	}

	public static class GUIUtility
	{
		public static int hotControl;
	}
}
