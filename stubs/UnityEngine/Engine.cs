// Stand-in for the Unity player loop, with the small surface a host program drives it through:
// levels, frames, taps and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		// Each frame is this much real time; game time is scaled by Time.timeScale.
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int levelToLoad = -1;
		internal static bool quit;
		static int frame;
		static Action<int> levelBuilder;
		static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		static readonly Dictionary<Renderer, bool> seen = new Dictionary<Renderer, bool>();
		static GameObject pressed;

		public static bool HasQuit { get { return quit; } }
		public static IEnumerable<GameObject> Objects { get { return ActiveObjects(); } }

		internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(o => o.activeInHierarchy).ToList(); }
		internal static List<T> ActiveComponents<T>() { return ActiveObjects().SelectMany(o => o.components).OfType<T>().ToList(); }
		internal static void Say(string line) { Console.WriteLine(line); }

		// A new app start: an empty scene, fresh time and physics, PlayerPrefs read from dataPath.
		public static void Reset(string dataPath, Action<int> buildLevel)
		{
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			contacts.Clear();
			seen.Clear();
			Physics2D.ignored.Clear();
			levelToLoad = -1;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			Application.persistentDataPath = dataPath;
			PlayerPrefs.Reload();
			levelBuilder = buildLevel;
		}

		public static void LoadLevel(int index)
		{
			foreach (GameObject o in objects.ToList())
				DestroyNow(o);
			coroutines.Clear();
			contacts.Clear();
			seen.Clear();
			pressed = null;
			Application.loadedLevel = index;
			levelBuilder(index);
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !quit; i++)
				Frame();
		}

		public static void RunSeconds(float seconds) { Run((int)Math.Round(seconds / FrameTime)); }

		// A finger touches the screen point for one frame and lifts in the next, as on a phone.
		public static void Tap(Vector2 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.mouseDown = true;
			Input.touchList = new[] { new Touch { phase = TouchPhase.Began, position = screenPoint } };
			Run(1);
			Input.mouseUp = true;
			Run(1);
		}

		public static void PressKey(KeyCode key)
		{
			Input.keys.Add(key);
			Run(1);
		}

		static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			StartAll();
			if (Input.mouseDown)
			{
				Collider2D hit = ColliderAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				pressed = hit == null ? null : hit.gameObject;
				if (pressed != null)
					pressed.SendMessage("OnMouseDown");
			}
			if (Input.mouseUp && pressed != null)
			{
				if (pressed.activeInHierarchy)
					pressed.SendMessage("OnMouseUp");
				pressed = null;
			}
			// In this stub FixedUpdate and the physics step run exactly once per frame with the
			// same scaled delta, whereas Unity runs them on a separate fixed timestep, zero or
			// more times per frame.
			Each("FixedUpdate");
			PhysicsStep();
			StartAll();
			Each("Update");
			Resume(false);
			// OnGUI runs once per frame here, while Unity calls it at least twice per frame, for
			// layout and repaint, plus once per input event.
			Each("OnGUI");
			Resume(true);
			foreach (Renderer r in ActiveComponents<Renderer>())
			{
				bool visible = r.isVisible, was;
				if (seen.TryGetValue(r, out was) && was && !visible)
					r.gameObject.SendMessage("OnBecameInvisible");
				seen[r] = visible;
			}
			foreach (GameObject o in destroyQueue.ToList())
				DestroyNow(o);
			destroyQueue.Clear();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				LoadLevel(level);
			}
			Time.time += Time.deltaTime;
			Input.mouseDown = Input.mouseUp = false;
			Input.touchList = new Touch[0];
			Input.keys.Clear();
		}

		static void StartAll()
		{
			foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
				if (!b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					IEnumerator routine = b.Call("Start") as IEnumerator;
					if (routine != null)
						b.StartCoroutine(routine);
				}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
				if (b.started && b.gameObject.activeInHierarchy)
					b.Call(message);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				// A wait ends when its scaled time has passed (give or take float rounding); null
				// waits for the next frame.
				else if (endOfFrame ? c.wait is WaitForEndOfFrame : c.wait is WaitForSeconds ? Time.time >= c.until - 1e-4f : c.wait == null && c.frame < frame)
					c.Step();
			}
		}

		static void PhysicsStep()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody2D rb in ActiveComponents<Rigidbody2D>())
			{
				Vector2 v = rb.velocity + (new Vector2(0, -9.81f * rb.gravityScale) + rb.force * (1 / rb.mass)) * dt;
				rb.velocity = v * (1 / (1 + dt * rb.drag));
				rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
				rb.force = Vector2.zero;
			}

			List<Collider2D> colliders = ActiveComponents<Collider2D>().Where(c => c.enabled).ToList();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ba = a.body, bb = b.body;
					if (ba == bb || Physics2D.Ignores(a.gameObject.layer, b.gameObject.layer) || !a.bounds.Overlaps2D(b.bounds))
						continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (contacts.Contains(pair))
						continue;
					// Overlaps only raise Enter messages: bodies are not pushed apart and no Stay
					// or Exit messages are sent, unlike Unity's 2D physics.
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter2D", b);
						b.gameObject.SendMessage("OnTriggerEnter2D", a);
					}
					else
					{
						a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
						b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
					}
				}
			contacts = now;
		}

		// The live collider under a world point, nearest the camera.
		internal static Collider2D ColliderAt(Vector2 point)
		{
			return ActiveComponents<Collider2D>().Where(c => c.OverlapPoint(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
		}

		static void DestroyNow(GameObject o)
		{
			if (o.destroyed)
				return;
			foreach (Transform child in o.transform.children.ToList())
				DestroyNow(child.gameObject);
			o.destroyed = true;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
				b.Call("OnDestroy");
			if (o.transform.parent != null)
				o.transform.parent.children.Remove(o.transform);
			objects.Remove(o);
		}

		internal class Coroutine
		{
			internal MonoBehaviour owner;
			internal IEnumerator routine;
			internal object wait;
			internal float until;
			internal int frame;
			internal bool done;

			internal void Step()
			{
				try
				{
					done = !routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					done = true;
				}
				if (done)
					return;
				wait = routine.Current;
				frame = Engine.frame;
				if (wait is WaitForSeconds)
					until = Time.time + ((WaitForSeconds)wait).seconds;
			}
		}
	}
}
