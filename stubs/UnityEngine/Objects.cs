// Stand-in for the Unity 4 engine: its objects and components, with the members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		// Objects waiting for their Destroy time, which the frame loop removes.
		internal static List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
		public string name;

		public static void Destroy(Object obj, float t) {
			doomed.Add((obj as GameObject, Time.time + t));
		}
	}

	public class GameObject : Object {
		// The loaded scene's objects in creation order, the order messages go in.
		public static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component component in components) {
				if(component is T found) {
					return found;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return all.Find(g => g.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Messages are the script's own methods, private ones too, found by name.
		internal void Send(string message, params object[] args) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null) {
				method.Invoke(this, args);
			}
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() {
			return children.GetEnumerator();
		}
	}

	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public float mass = 1f;

		public void AddForce(Vector3 force) {
			velocity = velocity + force * (Time.step / mass);
		}
	}

	public abstract class Collider : Component {
		public bool isTrigger;
		// Half the size of the box that stands for the collider around its object's position.
		internal abstract Vector3 half { get; }
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override Vector3 half { get { float r = Mathf.Abs(radius); return new Vector3(r, r, r); } }
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal override Vector3 half { get { return size * 0.5f; } }
	}

	public class Collision {
		public Collider collider;
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Color color = new Color { a = 1f };
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		private float end;

		public bool isPlaying { get { return Time.time < end; } }

		// Printed in place of sound; a restart only extends the clip.
		public void Play() {
			if(!isPlaying) {
				System.Console.WriteLine("sound: " + clip.name);
			}
			end = Time.time + clip.length;
		}
	}
}
