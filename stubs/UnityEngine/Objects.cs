// Stand-in for the Unity engine (UnityEngine), which can't run here: the objects of a scene, with
// only the members the game's scripts call. Rotation and scale don't move children.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// Copies the object's GameObject with its components and children into the scene; references
		// inside the copy are pointed at their counterparts, as Unity does.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original as GameObject ?? ((Component)original).gameObject, null, map);
			foreach (Object clone in map.Values) {
				if (clone is MonoBehaviour) {
					foreach (FieldInfo field in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						if (field.GetValue(clone) is Object reference && map.TryGetValue(reference, out Object counterpart)) {
							field.SetValue(clone, counterpart);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components) {
				// The copy's own Transform stands for the source's.
				if (component is Behaviour) {
					var clone = (Component)component.MemberwiseClone();
					clone.gameObject = copy;
					if (clone is MonoBehaviour script) {
						script.started = false;
					}
					copy.components.Add(clone);
					map[component] = clone;
				}
			}
			foreach (Transform child in source.transform.children) {
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// The object goes at the end of the frame, with its children.
		public static void Destroy(Object obj) {
			Engine.destroyed.Add((GameObject)obj);
		}

		static bool Alive(Object obj) {
			return !(obj is null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return Alive(a) ? (object)a == b : !Alive(b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return Alive(obj);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.objects.Find(o => o.tag == tag);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return (T)components.Find(c => c is T);
		}

		// Calls the named method on every component that has one, enabled or not.
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (Component component in components.ToArray()) {
				MethodInfo method = Engine.Method(component, methodName);
				if (method != null) {
					received = true;
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
				}
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the coroutine to its first yield at once; the frame loop resumes it from then on.
		public void StartCoroutine(string methodName) {
			Engine.Resume(this, (IEnumerator)Engine.Method(this, methodName).Invoke(this, null));
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int GetChildCount() {
			return children.Count;
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}

	// Looks straight down (-y), with the screen's up along +z.
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		public static Camera main {
			get {
				GameObject camera = GameObject.FindWithTag("MainCamera");
				return camera ? camera.GetComponent<Camera>() : null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float scale = System.MathF.Tan(fieldOfView * System.MathF.PI / 360) / (pixelHeight / 2f);
			return new Ray(transform.position, new Vector3((position.x - pixelWidth / 2f) * scale, -1, (position.y - pixelHeight / 2f) * scale));
		}
	}

	public class Animation : Behaviour {
		// Not a Unity member: the clip last played, for the example and the tests to read.
		public string playing;

		public bool Play(string animation) {
			playing = animation;
			return true;
		}
	}
}
