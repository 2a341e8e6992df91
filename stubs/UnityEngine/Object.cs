// Stand-in for the Unity engine's objects: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and ScriptableObject, cloned, woken, messaged and destroyed as the player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>Marks a non-public field that Instantiate copies, as public fields are.</summary>
	public class SerializeField : Attribute {
	}

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || !alive(a) && !alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return alive(o); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Player.Instantiate(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Player.Instantiate(original, position, rotation); }
		public static void Destroy(Object o) { Player.Destroy(o, false); }
		public static void DestroyImmediate(Object o) { Player.Destroy(o, true); }
		/// <summary>
		/// Unity keeps only root objects across scene loads and logs a warning for a child, whereas
		/// here a child, or a component on one, marks its hierarchy's root to be kept.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) {
			var g = o is Component ? ((Component) o).gameObject : o as GameObject;
			if (g) g.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type) {
			return Player.objects.Where(g => g.active).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object {
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, live, keep;
		public int layer;
		public bool isStatic;
		public string tag = "Untagged";

		public GameObject(string name = "GameObject") {
			this.name = name;
			live = !Player.loading;
			components.Add(new Transform { gameObject = this });
			Player.objects.Add(this);
		}

		public Transform transform { get { return (Transform) components[0]; } }
		public GameObject gameObject { get { return this; } }

		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = (Component) Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (live) Player.Wake(c as MonoBehaviour);
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponentsInChildren<T>() where T : Component { return Player.Tree(this, false).SelectMany(g => g.components).OfType<T>().ToArray(); }

		/// <summary>Sets the whole hierarchy, then sends its messages.</summary>
		public void SetActiveRecursively(bool state) {
			var tree = Player.Tree(this, true).ToList();
			foreach (var g in tree) g.active = state;
			foreach (var g in tree) if (state) Player.Activate(g); else Player.Deactivate(g);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Player.Send(new[] { this }, methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			var chain = new List<GameObject>();
			for (var t = transform; t; t = t.parent) chain.Add(t.gameObject);
			Player.Send(chain, methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform {
			get {
				if (destroyed) throw new UnityException("The " + GetType().Name + " has been destroyed but is still used.");
				return gameObject.transform;
			}
		}
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			gameObject.SendMessage(methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			gameObject.SendMessageUpwards(methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { gameObject.SendMessageUpwards(methodName, null, options); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Keeps the world position and rotation, as the engine does.</summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}
		internal void SetParent(Transform value) {
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}
		public Transform root { get { return _parent ? _parent.root : this; } }
		public Vector3 position {
			get { return _parent ? _parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = _parent ? _parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation {
			get { return _parent ? _parent.rotation * localRotation : localRotation; }
			set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent ? Vector3.Scale(_parent.lossyScale, localScale) : localScale; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
	}

	public class Behaviour : Component {
		[SerializeField] bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				var b = this as MonoBehaviour;
				if (b && b.awoken && gameObject.live) Player.Call(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null) {
			return Player.StartCoroutine(this, (IEnumerator) Player.Call(this, methodName, value, false), methodName);
		}
		public void StopCoroutine(string methodName) { Player.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Player.StopCoroutines(this, null); }
		public void Invoke(string methodName, float time) { Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, due = Time.time + time }); }
	}

	public class YieldInstruction {
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class WaitForFixedUpdate : YieldInstruction {
	}
}
