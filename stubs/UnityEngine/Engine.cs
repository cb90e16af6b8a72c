// Stand-in for the Unity engine: the frame loop and level loading that the host drives, time, screen, input and log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	// the host's side: scenes registered in build order, one frame a step of 0.02 s
	public static class Engine {
		internal static List<KeyValuePair<string, Action>> scenes;
		public static List<GameObject> objects;
		internal static List<GameObject> doomed;
		internal static int frame, next;
		internal static float loadTime;
		public static bool quit;

		public static void Start(List<KeyValuePair<string, Action>> buildOrder) {
			scenes = buildOrder;
			objects = new List<GameObject>();
			doomed = new List<GameObject>();
			frame = 0;
			Time.time = 0;
			quit = false;
			Input.mouse = new bool[3];
			Screen.width = 1024;
			Screen.height = 768;
			Load(0);
		}

		internal static IEnumerable<GameObject> Tree(GameObject g) {
			return new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
		}

		// a template that scripts instantiate: out of the scene, no messages, not found
		public static void Prefab(GameObject g) {
			foreach (GameObject o in Tree(g)) objects.Remove(o);
		}

		internal static void Awake(IEnumerable<GameObject> all) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>(all))
				if (!b.awoken) {
					b.awoken = true;
					b.Call("Awake");
				}
		}

		static List<T> Live<T>(IEnumerable<GameObject> all) {
			return all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static void Each(string method) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>(objects))
				if (b.started && b.gameObject.activeInHierarchy) b.Call(method);
		}

		static void Load(int level) {
			next = -1;
			objects.RemoveAll(o => !Root(o).kept);
			Application.loadedLevel = level;
			Application.loadedLevelName = scenes[level].Key;
			loadTime = Time.time;
			Console.WriteLine("scene " + level + " " + scenes[level].Key);
			scenes[level].Value();
			Awake(objects.ToList());
		}

		static GameObject Root(GameObject o) {
			return o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
		}

		// Start for new behaviours, the host's mouse and physics events, FixedUpdate, physics, Update, coroutines, OnGUI,
		// then the end of the frame
		public static void Frame(Action events = null) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>(objects))
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Call("Start");
				}
			if (events != null) events();
			// Unity may run FixedUpdate zero or several times a frame; here it and the rigid-body
			// step run exactly once per frame.
			Each("FixedUpdate");
			foreach (Rigidbody r in Live<Rigidbody>(objects))
				r.Step();
			Each("Update");
			foreach (MonoBehaviour b in Live<MonoBehaviour>(objects)) b.Resume();
			GUI.drawn.Clear();
			GUI.color = new Color(1, 1, 1, 1);
			// Unity calls OnGUI several times a frame, once per GUI event; here it runs once.
			Each("OnGUI");

			foreach (GameObject g in doomed) {
				objects.RemoveAll(Tree(g).Contains);
				g.transform.parent = null;
			}
			doomed.Clear();
			Input.touches = new Touch[0];
			Input.keys.Clear();
			Input.mouseUp = new bool[3];
			Time.time = ++frame * Time.deltaTime;
			if (next >= 0) Load(next);
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		public static string persistentDataPath = ".";

		public static void LoadLevel(int level) { Engine.next = level; }
		public static void LoadLevel(string name) { Engine.next = Engine.scenes.FindIndex(s => s.Key == name); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen {
		public static int width, height;
		/// <summary>
		/// The fullscreen argument is ignored in this stub; Unity's SetResolution also switches the
		/// window mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) {
			width = w;
			height = h;
		}
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// Unity measures deltaTime from each real frame; here it is fixed, so each frame adds
		/// exactly 0.02 s to time.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad { get { return time - Engine.loadTime; } }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { Escape = 27 }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// set by the host for the frames it lasts; positions from the bottom left, as Unity's
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keys = new List<KeyCode>();
		public static bool[] mouse = new bool[3];
		public static bool[] mouseUp = new bool[3];
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
