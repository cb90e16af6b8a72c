// Stand-in for the Unity engine: sound, cameras, a plain rigid body, colliders and animators. Nothing is rendered or heard.
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object { }

	// the loudspeaker's stand-in: prints what it plays
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play() { Debug.Log("play " + (clip == null ? "nothing" : clip.name) + " on " + gameObject.name); }
		public void PlayOneShot(AudioClip c) { Debug.Log("play once " + c.name + " on " + gameObject.name); }
	}

	public class Camera : Behaviour {
		public float depth;
	}

	public enum ForceMode { Impulse = 1 }

	// moves by its velocity under gravity each fixed step until the host says it rests; no collision solver
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float angularDrag = 0.05f;
		float mass = 1;
		bool sleeping;

		public void AddForce(Vector3 force, ForceMode mode) {
			velocity += force / mass;
			sleeping = false;
		}

		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

		public void Sleep() {
			velocity = new Vector3(0, 0, 0);
			sleeping = true;
		}

		internal void Step() {
			if (sleeping) return;
			velocity += new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
			transform.position += velocity * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject;
	}

	public class Animator : Behaviour {
		public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		internal override Component Copy() {
			Animator a = (Animator)base.Copy();
			a.parameters = new Dictionary<string, bool>(parameters);
			return a;
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }
	}
}
