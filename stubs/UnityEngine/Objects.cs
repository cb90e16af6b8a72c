// Stand-in for the Unity engine: objects, components, behaviours with their messages and coroutines, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// clones a GameObject with its children and components; the clone's behaviours wake at once
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject g = Clone((GameObject)original, null);
			g.name = original.name + "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			Engine.Awake(Engine.Tree(g));
			return g;
		}

		static GameObject Clone(GameObject o, Transform parent) {
			GameObject g = new GameObject(o.name) { tag = o.tag, layer = o.layer, activeSelf = o.activeSelf };
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localRotation = o.transform.localRotation;
			foreach (Component c in o.components.Skip(1)) {
				Component k = c.Copy();
				k.gameObject = g;
				g.components.Add(k);
			}
			foreach (Transform child in o.transform.children)
				Clone(child.gameObject, g.transform);
			return g;
		}

		// takes the object and its children out at the end of the frame
		public static void Destroy(Object o) {
			// Unity's Destroy also takes a component or asset and removes just that; here anything
			// but a GameObject fails the cast.
			if (o != null) Engine.doomed.Add((GameObject)o);
		}

		public static void DontDestroyOnLoad(Object o) {
			((GameObject)o).kept = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// Unity wakes behaviours when an inactive object is first activated; here Awake runs only
		/// at load or Instantiate, so such a behaviour never gets Awake.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// active objects of the loaded scene only
		public static GameObject Find(string name) {
			// Unity's Find also takes a path such as a/b; here only whole names match.
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		// calls that method on each behaviour of an active object
		public void SendMessage(string method, object value = null) {
			// Unity logs an error by default when no behaviour has the method; here nothing
			// happens.
			if (activeInHierarchy)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component { }

	public class ExecuteInEditMode : Attribute { }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

		internal override Component Copy() {
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.routines = new List<KeyValuePair<IEnumerator, float>>();
			return b;
		}

		// a message: the method of that name, private ones too; an error is logged and play goes on
		internal object Call(string method, object value = null) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return m == null ? null : m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
				return null;
			}
		}

		public void StartCoroutine(string method) {
			Step((IEnumerator)Call(method));
		}

		void Step(IEnumerator routine) {
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
				return;
			}
			if (more)
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0.01f)));
		}

		// resumes the coroutines whose wait is over
		internal void Resume() {
			foreach (var r in routines.ToList())
				if (Time.time >= r.Value - 0.001f) {
					routines.Remove(r);
					Step(r.Key);
				}
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.rotation * localPosition + parent.position; }
			set { localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);
		}

		public void Translate(Vector3 v) {
			position += rotation * v;
		}
	}
}
