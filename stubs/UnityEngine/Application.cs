// Stand-in for the Unity 4 engine: the player loop, levels, clock, input and log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Application {
		public static int loadedLevel;
		private static Action[] levels;
		private static int nextLevel = -1;
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void LoadLevel(int index) {
			nextLevel = index;
		}

		// The host hands in the scenes by build index and starts at scene 0 with no key held.
		public static void Start(params Action[] scenes) {
			levels = scenes;
			Input.held = new HashSet<string>();
			Input.last = new HashSet<string>();
			Load(0);
		}

		private static void Load(int index) {
			GameObject.all.Clear();
			Object.doomed.Clear();
			touching.Clear();
			nextLevel = -1;
			loadedLevel = index;
			levels[index]();
			foreach(MonoBehaviour behaviour in Components<MonoBehaviour>()) {
				behaviour.Send("Awake");
			}
		}

		private static IEnumerable<T> Components<T>() where T : Component {
			foreach(GameObject g in GameObject.all) {
				foreach(Component component in g.components) {
					if(component is T found) {
						yield return found;
					}
				}
			}
		}

		/// <summary>
		/// One frame, one fixed step: Start, FixedUpdate, movement, contacts, Update, then the clock,
		/// due Destroys and a level asked for.
		/// </summary>
		public static void Frame() {
			foreach(MonoBehaviour behaviour in Components<MonoBehaviour>()) {
				if(behaviour.enabled && !behaviour.started) {
					behaviour.started = true;
					behaviour.Send("Start");
				}
			}
			SendEnabled("FixedUpdate");
			foreach(GameObject g in GameObject.all) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				if(body != null && body.constraints == RigidbodyConstraints.None) {
					g.transform.position = g.transform.position + body.velocity * Time.step;
				}
			}
			Contacts();
			SendEnabled("Update");
			Time.frames++;
			foreach(var d in Object.doomed) {
				if(d.at <= Time.time) {
					GameObject.all.Remove(d.obj);
				}
			}
			Object.doomed.RemoveAll(d => d.at <= Time.time);
			Input.last = new HashSet<string>(Input.held);
			if(nextLevel >= 0) {
				Load(nextLevel);
			}
		}

		private static void SendEnabled(string message) {
			foreach(MonoBehaviour behaviour in Components<MonoBehaviour>()) {
				if(behaviour.enabled) {
					behaviour.Send(message);
				}
			}
		}

		// Colliders touch where their boxes overlap; a pair counts only where one has a Rigidbody.
		private static void Contacts() {
			List<Collider> colliders = new List<Collider>(Components<Collider>());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++) {
				for(int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if(a.gameObject != b.gameObject && (a.rigidbody != null || b.rigidbody != null) && Overlap(a, b)) {
						now.Add((a, b));
					}
				}
			}
			foreach(var pair in now) {
				if(!touching.Contains(pair)) {
					Touch(pair.Item1, pair.Item2, "Enter");
				}
			}
			foreach(var pair in touching) {
				if(!now.Contains(pair)) {
					Touch(pair.Item1, pair.Item2, "Exit");
				}
			}
			touching = now;
		}

		private static bool Overlap(Collider a, Collider b) {
			Vector3 p = a.transform.position, q = b.transform.position, r = a.half, s = b.half;
			return Mathf.Abs(p.x - q.x) < r.x + s.x && Mathf.Abs(p.y - q.y) < r.y + s.y && Mathf.Abs(p.z - q.z) < r.z + s.z;
		}

		private static void Touch(Collider a, Collider b, string phase) {
			bool trigger = a.isTrigger || b.isTrigger;
			Tell(a, b, trigger, phase);
			Tell(b, a, trigger, phase);
		}

		// Contact messages go to every behaviour of the object, disabled ones too.
		private static void Tell(Collider self, Collider other, bool trigger, string phase) {
			foreach(Component component in self.gameObject.components) {
				if(component is MonoBehaviour behaviour) {
					if(trigger) {
						behaviour.Send("OnTrigger" + phase, other);
					}
					else {
						behaviour.Send("OnCollision" + phase, new Collision { collider = other });
					}
				}
			}
		}
	}

	public static class Time {
		internal const float step = 0.02f;
		internal static int frames;
		public static float time { get { return frames * step; } }
	}

	/// <summary>
	/// Axes come from ProjectSettings/InputManager.txt, a line each: NAME NEGATIVEKEY POSITIVEKEY,
	/// "-" for none.
	/// </summary>
	public static class Input {
		// The keys the host holds down in this frame, and those held in the frame before.
		public static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> last = new HashSet<string>();
		private static Dictionary<string, string[]> axes;

		public static bool anyKeyDown { get { return !last.IsSupersetOf(held); } }

		public static float GetAxis(string axisName) {
			if(axes == null) {
				axes = new Dictionary<string, string[]>();
				foreach(string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "InputManager.txt"))) {
					string[] fields = line.Split(' ');
					axes[fields[0]] = fields;
				}
			}
			if(!axes.TryGetValue(axisName, out string[] keys)) {
				throw new ArgumentException("Input Axis " + axisName + " is not setup.");
			}
			return (held.Contains(keys[2]) ? 1f : 0f) - (held.Contains(keys[1]) ? 1f : 0f);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
