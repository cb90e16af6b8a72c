// The start: the host's part of Unity's player. It registers the scenes in build order, builds each one in code
// (blank placeholder art and sounds, named after the fields that hold them), runs frames and turns typed lines
// into input and physics events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the engine stubs from typed lines: Start registers the scenes and loads the first, and Do
/// turns each line into Engine.Frame calls, setting Input before a frame or sending messages inside
/// it.
/// </summary>
public static class Player {

	/// <summary>
	/// Reading ends at end of input or once a script calls Application.Quit, which sets
	/// Engine.quit.
	/// </summary>
	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Start(string dataPath) {
		Application.persistentDataPath = dataPath;
		// List order is build order, so LoadLevel(2) loads Stage1 and LoadLevel("Ranking") index
		// 6; Engine.Start loads index 0 at once.
		Engine.Start(new List<KeyValuePair<string, Action>> {
			Scene("Dummy", () => Add<Dummy>(Make("Dummy"))),
			Scene("Start", StartScene),
			Scene("Stage1", PlayScene),
			Scene("Stage2", PlayScene),
			Scene("Stage3", PlayScene),
			Scene("Clear", () => Add<Clear>(Make("Clear"))),
			Scene("Ranking", PlayScene),
			Scene("GameOver", () => Add<GUIManager>(Make("GUIManager"))),
		});
	}

	static KeyValuePair<string, Action> Scene(string name, Action build) {
		return new KeyValuePair<string, Action>(name, build);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		// Every GameObject joins Engine.objects in its constructor, so whatever is made here
		// belongs to the scene being built.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// adds a component with blank placeholders in its empty art, sound and style fields
	static T Add<T>(GameObject g) where T : Component, new() {
		T c = g.AddComponent<T>();
		// Each public instance field of these four types is overwritten with a new object named
		// after the field, so logs show field names.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(GUIStyle))
				f.SetValue(c, new GUIStyle { name = f.Name });
			else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(GUISkin)) {
				UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
				placeholder.name = f.Name;
				f.SetValue(c, placeholder);
			}
		return c;
	}

	static void StartScene() {
		GameObject music = Make("BGMManager");
		Add<BGMManager>(music);
		Add<AudioSource>(music);
		GameObject sounds = Make("SoundEffectManager");
		Add<SoundEffectManager>(sounds);
		Add<AudioSource>(sounds);
		Add<ScoreLoad>(Make("ScoreLoad"));
		Add<GUIManager>(Make("GUIManager"));
	}

	// a platform template with a SpawnPoint on top, turned so that the character stands facing ahead
	static GameObject Platform(string tag, Vector3 top, Quaternion spawnTurn) {
		GameObject g = Make(tag);
		g.tag = tag;
		Make("SpawnPoint", g, top.x, top.y, top.z).transform.localRotation = spawnTurn;
		// Prefab takes the platform and its SpawnPoint out of Engine.objects, so they get no Start
		// or Update and Get cannot find them.
		Engine.Prefab(g);
		return g;
	}

	static GameObject Camera(string name, GameObject parent = null) {
		GameObject g = Make(name, parent);
		Add<UnityEngine.Camera>(g);
		return g;
	}

	static void PlayScene() {
		GameObject platform = Make("Base");
		GameObject chara = Make("chara");
		Make("Bip001 HeadNub", chara, 0, 1.5f, 0);
		Add<Animator>(chara);
		Body body = Add<Body>(chara);

		GameObject thrower = Make("Head1");
		GameObject head = Make("HeadPos", thrower);
		head.tag = "head";
		Add<Headcs>(head);
		Add<Rigidbody>(head);
		Add<Collider>(head);
		// A clone keeps its children's names, so "where HeadPos" finds the earliest instantiated
		// head still in the scene while the template stays hidden.
		Engine.Prefab(thrower);
		body.thrower = thrower;

		GameObject pudding = Platform("pudding", new Vector3(0, 2, 0), Quaternion.identity);
		Add<Pudding>(pudding);
		Add<Animator>(pudding);
		StageManager stage = Add<StageManager>(body.stageManager = Make("StageManager"));
		stage.castle = Platform("castle", new Vector3(0, 2, 0), Quaternion.Euler(new Vector3(0, -90, 0)));
		// Quaternion products apply the right factor first, so this spawn point turns -185 degrees
		// about y, then 90 about x.
		stage.ice = Platform("ice", new Vector3(0, 0, 14), Quaternion.Euler(new Vector3(90, 0, 0)) * Quaternion.Euler(new Vector3(0, -185, 0)));
		stage.pudding = pudding;
		stage.chara = chara;
		stage.spawnPoint = Make("SpawnPoint", platform, 0, 1, 0);
		Add<TouchManager>(Make("TouchManager")).chara = chara;

		CameraController cameras = Add<CameraController>(stage.cameraController = body.cameraController = Make("CameraController"));
		cameras.mainC = Camera("mainC", chara);
		cameras.throwingC = Camera("throwingC", chara);
		cameras.headC = Camera("headC");
		cameras.wakeC = Camera("wakeC", chara);
		cameras.TopV = Camera("TopV");
		cameras.QuaterV = Camera("QuaterV");
		cameras.chara = chara;

		GUIManager gui = Add<GUIManager>(stage.guiManager = Make("GUIManager"));
		// With this Collider, an enter command naming GUIManager hands the other object a Collider
		// instead of null.
		Add<Collider>(gui.gameObject);
		gui.character = chara;
		Add<Button>(gui.ShootButton = Make("ShootButton"));
		foreach (string side in new[] { "left", "right" })
			Add<arrow>(Make(side)).gameObject.tag = side;
		// Engine.Load sets loadedLevelName before calling the builder, so this already sees the
		// scene being built.
		if (Application.loadedLevelName == "Ranking")
			Add<ScoreSave>(Make("ScoreSave"));
	}

	// runs S seconds of frames, with the events of each
	static void Frames(float seconds, Action events = null) {
		// The frame count is rounded at 0.02 s a frame: wait 1 runs 50 frames, 0.011 gives 0.55
		// and runs one, and 0.009 runs none.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.quit; i++)
			Engine.Frame(events);
	}

	static float Number(string s) {
		// Invariant culture keeps the dot as decimal point on every locale; bad text throws, and
		// Do reports it as an error line.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// GUI coordinates from the top left, as typed, to Unity's screen coordinates from the bottom left
	static Vector2 Point(string x, string y) {
		// With the default height of 768, a typed y of 100 becomes 668.
		return new Vector2(Number(x), Screen.height - Number(y));
	}

	static void Touch(Vector2 p, TouchPhase phase) {
		// Engine.Frame empties Input.touches at its end, so the touch lasts exactly one frame.
		Input.touches = new[] { new Touch { position = p, phase = phase } };
		Engine.Frame();
	}

	// an object of the scene, active or not
	static GameObject Get(string name) {
		// The first of several same-named objects wins, and inactive objects count, unlike
		// GameObject.Find.
		return Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);
	}

	// the active camera with the greatest depth; of equal ones the later
	public static string Front() {
		return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.camera).Where(c => c != null).OrderBy(c => c.depth).Select(c => c.gameObject.name).LastOrDefault() ?? "none";
	}

	// one typed line; a wrong one gets an error line and play goes on
	public static void Do(string line) {
		// An empty line yields no words, so w[0] throws inside the try, just as any missing
		// argument does.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w[0]) {
			case "wait":
				Frames(Number(w[1]));
				break;
			case "click":
				Vector2 p = Point(w[1], w[2]);
				Input.mousePosition = new Vector3(p.x, p.y, 0);
				// Engine.Frame resets mouseUp, so the release lasts one frame; the position stays
				// for later lines, so scripts reading it on rclick see the last click's.
				Input.mouseUp[0] = true;
				Engine.Frame();
				break;
			case "rclick":
				Input.mouseUp[1] = true;
				Engine.Frame();
				break;
			case "esc":
				Input.keys.Add(KeyCode.Escape);
				Engine.Frame();
				break;
			case "press":
				GameObject pressed = Get(w[1]);
				Engine.Frame(() => pressed.SendMessage("OnMouseDown"));
				break;
			case "hold":
				GameObject held = Get(w[1]);
				bool entered = false;
				Input.mouse[0] = true;
				// Enter goes out only in the first frame and Over in each frame while the left
				// button reads as held; Exit follows outside any frame, even if the duration
				// rounded to zero frames and Enter never came.
				Frames(Number(w[2]), () => {
					if (!entered) held.SendMessage("OnMouseEnter");
					entered = true;
					held.SendMessage("OnMouseOver");
				});
				Input.mouse[0] = false;
				held.SendMessage("OnMouseExit");
				break;
			case "drag":
				Vector2 from = Point(w[1], w[2]), to = Point(w[3], w[4]);
				// Moved and Ended both use the end point, and no frames come between the three.
				Touch(from, TouchPhase.Began);
				Touch(to, TouchPhase.Moved);
				Touch(to, TouchPhase.Ended);
				break;
			case "hit":
			case "enter":
				GameObject a = Get(w[1]), b = Get(w[2]);
				bool hit = w[0] == "hit";
				Engine.Frame(() => {
					// Each Collision names the other object; a trigger receiver gets null when the
					// other side has no Collider.
					if (hit) {
						a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
						b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
					} else {
						b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
						a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
					}
				});
				break;
			case "rest":
				// Sleep stops the stub's gravity step until the next AddForce; an object without a
				// Rigidbody makes this throw, and it is reported.
				Get(w[1]).GetComponent<Rigidbody>().Sleep();
				Engine.Frame();
				break;
			case "show":
				Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
				Console.WriteLine("objects: " + string.Join(", ", Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
				Console.WriteLine("camera in front: " + Front());
				// Unlike the objects line, inactive objects are listed too; a dash marks a source
				// without a clip.
				Console.WriteLine("audio: " + string.Join(", ", Engine.objects.Select(o => o.audio).Where(s => s != null).Select(s => s.gameObject.name + " " + (s.clip == null ? "-" : s.clip.name))));
				foreach (string drawn in GUI.drawn) Console.WriteLine("gui: " + drawn);
				break;
			case "where":
				GameObject g = Get(w[1]);
				Rigidbody body = g.GetComponent<Rigidbody>();
				Animator animator = g.GetComponent<Animator>();
				// Angles are degrees from 0 to 360; velocity and bool parameters appear only with
				// a Rigidbody or an Animator.
				Console.WriteLine(g.name + " at " + g.transform.position + " turned " + g.transform.rotation.eulerAngles
					+ (body == null ? "" : " moving " + body.velocity)
					+ (animator == null ? "" : " " + string.Join(" ", animator.parameters.Select(v => v.Key + "=" + v.Value))));
				break;
			default:
				throw new ArgumentException("unknown command");
			}
		} catch (Exception e) {
			// Exceptions thrown by a behaviour method invoked through MonoBehaviour.Call are
			// logged there instead of reaching this handler.
			Console.WriteLine("error: " + line + ": " + e.Message);
		}
	}
}
