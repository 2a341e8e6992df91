// Stand-in for the Unity player: it keeps the scene's objects, loads the scenes that the start
// registers, runs the frames (starts, fixed steps, updates, invokes, coroutines, OnGUI, destroys)
// and reads the commands typed on standard input between frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>What the screen command prints of a component, or null.</summary>
	internal interface IShown {
		string Shown { get; }
	}

	/// <summary>A control that the tap command can press.</summary>
	internal interface ITappable {
		bool Named(string name);
		void Tap();
	}

	public static class Player {
		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<string> labels = new List<string>();
		internal static bool loading, quit;
		internal static string nextLevel;
		internal static AsyncOperation nextLevelOperation;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		static Dictionary<Tuple<Type, string>, MethodInfo[]> methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();
		static float fixedTime;

		/// <summary>Registers a scene by name; its index is the order of registration.</summary>
		public static void Scene(string name, Action build) {
			if (SceneIndex(name) < 0) scenes.Add(new KeyValuePair<string, Action>(name, build));
		}
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static string SceneName(int index) { return scenes[index].Key; }

		/// <summary>Registers a prefab that Resources.Load builds on first use.</summary>
		public static void Prefab(string name, Func<GameObject> build) { prefabs[name] = build; }
		internal static GameObject Asset(string name) {
			GameObject g;
			if (!assets.TryGetValue(name, out g) && prefabs.ContainsKey(name)) {
				bool was = loading;
				loading = true;
				assets[name] = g = prefabs[name]();
				loading = was;
				foreach (var a in Tree(g, true)) objects.Remove(a);
			}
			return g;
		}

		/// <summary>Runs the first scene, then the commands of the input until quit or its end.</summary>
		public static void Run(string scene, TextReader input) {
			Application.LoadLevel(scene);
			Frame();
			for (string line; !quit && (line = input.ReadLine()) != null; ) Command(line);
			PlayerPrefs.Save();
		}

		/// <summary>Destroys every object and forgets the running state, for a new run.</summary>
		public static void Reset() {
			foreach (var g in objects.ToList()) if (!g.transform.parent) Destroy(g, true);
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			nextLevel = null;
			quit = false;
			Time.timeScale = 1;
			Input.acceleration = Vector3.zero;
			Input.pads.Clear();
			Input.padUsed = false;
		}

		public static void Command(string line) {
			var w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			Func<int, float> number = i => float.Parse(w[i], CultureInfo.InvariantCulture);
			Func<int, string> rest = i => string.Join(" ", w.Skip(i));
			try {
				switch (w[0]) {
				case "wait": Frames(number(1)); break;
				case "tap":
					var control = Tree(null, false).SelectMany(g => g.components).OfType<ITappable>().FirstOrDefault(c => ((Behaviour) c).enabled && c.Named(rest(1)));
					if (control == null) Console.WriteLine("[tap] nothing named " + rest(1));
					else control.Tap();
					break;
				case "key":
					Input.held.Add(rest(2));
					Input.down.Add(rest(2));
					Frames(number(1));
					Input.held.Remove(rest(2));
					break;
				case "touch":
					Input.touch = new Touch { position = new Vector2(number(1), number(2)), phase = TouchPhase.Began };
					var move = w.Length > 5 ? new Vector2(number(4), number(5)) : Vector2.zero;
					for (int i = 0, n = count(number(3)); i < n && !quit; i++) {
						Frame();
						Input.touch.position += move;
						Input.touch.deltaPosition = move;
						Input.touch.phase = move.x != 0 || move.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
					}
					Input.touch = null;
					break;
				case "tilt": Input.acceleration = new Vector3(number(1), number(2), number(3)); break;
				case "orient": Input.deviceOrientation = (DeviceOrientation) Enum.Parse(typeof(DeviceOrientation), w[1]); break;
				case "pad":
					Input.pads.Add((int) number(1));
					Input.padUsed = true;
					Frames(number(2));
					Input.pads.Remove((int) number(1));
					break;
				case "screen": Screen.Print(); break;
				case "quit": quit = true; break;
				default: Console.WriteLine("[?] " + line); break;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("[?] " + line);
			}
		}

		static int count(float seconds) { return Math.Max(1, (int) Math.Round(seconds * 30)); }
		public static void Frames(float seconds) {
			for (int i = 0, n = count(seconds); i < n && !quit; i++) Frame();
		}

		/// <summary>One frame of 1/30 s, in the player's order.</summary>
		public static void Frame() {
			WWW.Finish();
			if (nextLevel != null) load();
			Time.frameCount++;
			Time.realtimeSinceStartup += 1f / 30;
			// Each frame advances the clocks by a fixed 1/30 s, scaled by timeScale, however long
			// it really takes, whereas Unity measures each frame's real duration.
			float delta = Time.deltaTime = Time.timeScale / 30;
			Time.time += delta;
			foreach (var b in behaviours()) if (!b.started && b.enabled && b.gameObject.live) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (var r in FindAll<Renderer>()) if (r.enabled && !r.seen) {
				r.seen = true;
				r.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
			}
			for (fixedTime += delta; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) {
				Time.deltaTime = Time.fixedDeltaTime;
				each("FixedUpdate");
				Physics.Step();
				resume(1);
			}
			Time.deltaTime = delta;
			each("Update");
			// An invoke due while its object is inactive is dropped.
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList()) {
				invokes.Remove(i);
				if (i.owner && i.owner.gameObject.live) Call(i.owner, i.method);
			}
			resume(0);
			labels.Clear();
			// OnGUI runs exactly once per frame here, whereas Unity calls it once for each GUI
			// event, including at least a layout and a repaint pass.
			each("OnGUI");
			resume(2);
			Input.down.Clear();
			foreach (var o in doomed.ToList()) Destroy(o, true);
			doomed.Clear();
		}

		static void load() {
			string name = nextLevel;
			nextLevel = null;
			foreach (var g in objects.ToList()) if (!g.transform.parent && !g.keep) Destroy(g, true);
			Application.loadedLevel = SceneIndex(name);
			Console.WriteLine("[scene] " + name);
			loading = true;
			scenes[Application.loadedLevel].Value();
			loading = false;
			foreach (var g in objects.ToList()) Activate(g);
			if (nextLevelOperation != null) nextLevelOperation.isDone = true;
			nextLevelOperation = null;
		}

		static List<MonoBehaviour> behaviours() {
			return objects.Where(g => g.live).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}
		static void each(string message) {
			foreach (var b in behaviours()) if (b && b.started && b.enabled && b.gameObject.live) Call(b, message);
		}
		internal static List<T> FindAll<T>() where T : Component { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList(); }

		/// <summary>The objects under root (or every root) in hierarchy order.</summary>
		internal static IEnumerable<GameObject> Tree(GameObject root, bool inactiveToo) {
			var stack = new Stack<Transform>();
			if (root) stack.Push(root.transform);
			else foreach (var g in Enumerable.Reverse(objects.ToList())) if (!g.transform.parent) stack.Push(g.transform);
			while (stack.Count > 0) {
				var t = stack.Pop();
				if (inactiveToo || t.gameObject.active) yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation) {
			var source = original is Component ? ((Component) original).gameObject : (GameObject) original;
			var map = new Dictionary<Object, Object>();
			var copy = clone(source, null, map);
			foreach (var pair in map) if (pair.Key is Component && !(pair.Key is Transform)) copyFields(pair.Key, pair.Value, map);
			if (position != null) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (var g in Tree(copy, false).ToList()) Activate(g);
			return map[original];
		}

		static GameObject clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject(parent ? source.name : source.name + "(Clone)") {
				active = source.active, layer = source.layer, isStatic = source.isStatic, tag = source.tag, live = false
			};
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.SetParent(parent);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Skip(1)) {
				var n = (Component) Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var child in source.transform.children) clone(child.gameObject, g.transform, map);
			return g;
		}

		/// <summary>Copies the public and serialized fields, pointing references inside the copied
		/// hierarchy at their copies.</summary>
		static void copyFields(object from, object to, Dictionary<Object, Object> map) {
			// Every public field is copied, even one marked NonSerialized or of a type that Unity
			// does not serialize; Unity would leave such a field at its initial value in the copy.
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) f.SetValue(to, remap(f.GetValue(from), map));
		}
		/// <summary>
		/// Only Object references, and arrays of Object references, are remapped or cloned. Any
		/// other reference, such as a List or an instance of a plain serializable class, ends up
		/// shared by the original and the copy, whereas Unity gives the copy its own deep copy.
		/// </summary>
		static object remap(object value, Dictionary<Object, Object> map) {
			Object copy;
			var o = value as Object;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out copy)) return copy;
			var a = value as Array;
			if (a == null || !typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) return value;
			a = (Array) a.Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(remap(a.GetValue(i), map), i);
			return a;
		}

		internal static void Destroy(Object o, bool now) {
			if (!o) return;
			if (!now) {
				if (!doomed.Contains(o)) doomed.Add(o);
				return;
			}
			var g = o as GameObject;
			var c = o as Component;
			// No OnDestroy message is sent, either for an object or for a single component, unlike
			// Unity. Behaviours get only the OnDisable that Deactivate or the branch below sends.
			if (g) {
				foreach (var t in g.transform.children.ToList()) Destroy(t.gameObject, true);
				Deactivate(g);
				foreach (var k in g.components) k.destroyed = true;
				g.transform.SetParent(null);
				objects.Remove(g);
			} else if (c) {
				var b = c as MonoBehaviour;
				if (b && b.enabled && b.awoken && c.gameObject.live) Call(b, "OnDisable");
				if (b) StopCoroutines(b, null);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		/// <summary>Whether the component or an object above it is to be destroyed at the end of
		/// the frame.</summary>
		internal static bool Doomed(Component c) {
			if (doomed.Contains(c)) return true;
			for (var t = c.transform; t; t = t.parent) if (doomed.Contains(t.gameObject)) return true;
			return false;
		}

		internal static void Activate(GameObject g) {
			if (loading || g.live || !g.active || g.destroyed) return;
			g.live = true;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
		}
		internal static void Wake(MonoBehaviour b) {
			if (!b || !b.gameObject.live) return;
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b && b.enabled && b.gameObject.live) Call(b, "OnEnable");
		}
		internal static void Deactivate(GameObject g) {
			if (!g.live) return;
			g.live = false;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) if (b.enabled && b.awoken) Call(b, "OnDisable");
			foreach (var c in coroutines) if (c.owner.gameObject == g) c.done = true;
		}

		/// <summary>
		/// The options are ignored, so a message with no receiver passes silently even with
		/// RequireReceiver, for which Unity logs an error.
		/// </summary>
		internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options) {
			foreach (var g in targets.ToList()) if (g.active)
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) if (b) Call(b, method, value);
		}

		/// <summary>Calls a message at any access level: the method whose parameter takes the value,
		/// else the one without parameters. A returned enumerator is started as a coroutine.</summary>
		internal static object Call(MonoBehaviour b, string method, object value = null, bool start = true) {
			MethodInfo[] found;
			var key = Tuple.Create(b.GetType(), method);
			if (!methods.TryGetValue(key, out found)) {
				var list = new List<MethodInfo>();
				for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == method && m.GetParameters().Length <= 1));
				methods[key] = found = list.ToArray();
			}
			var call = found.FirstOrDefault(m => value != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? found.FirstOrDefault(m => m.GetParameters().Length == 0) ?? found.FirstOrDefault(m => value == null);
			if (call == null) return null;
			try {
				var result = call.Invoke(b, BindingFlags.DoNotWrapExceptions, null, call.GetParameters().Length == 0 ? null : new[] { value }, null);
				if (start && result is IEnumerator) return b.StartCoroutine((IEnumerator) result);
				return result;
			} catch (Exception e) {
				Debug.LogException(e);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			var c = new Coroutine { owner = owner, name = name, done = routine == null };
			if (c.done) return c;
			c.stack.Push(routine);
			coroutines.Add(c);
			step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (var c in coroutines) if (ReferenceEquals(c.owner, owner) && (name == null || c.name == name)) c.done = true;
		}

		static void resume(int phase) {
			foreach (var c in coroutines.ToList()) if (!c.done && ready(c, phase)) step(c);
			coroutines.RemoveAll(c => c.done);
		}
		static bool ready(Coroutine c, int phase) {
			object w = c.wait;
			if (w is WaitForFixedUpdate) return phase == 1;
			if (w is WaitForEndOfFrame) return phase == 2;
			if (phase != 0) return false;
			if (w is WaitForSeconds) return Time.time >= ((WaitForSeconds) w).until;
			if (w is WWW) return ((WWW) w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation) w).isDone;
			if (w is Coroutine) return ((Coroutine) w).done;
			return c.frame < Time.frameCount;
		}
		static void step(Coroutine c) {
			while (c.stack.Count > 0) {
				var e = c.stack.Peek();
				bool more;
				try {
					more = e.MoveNext();
				} catch (Exception x) {
					Debug.LogException(x);
					break;
				}
				if (c.done) return;
				if (!more) {
					c.stack.Pop();
					continue;
				}
				if (e.Current is IEnumerator) {
					c.stack.Push((IEnumerator) e.Current);
					continue;
				}
				var s = e.Current as WaitForSeconds;
				if (s != null) s.until = Time.time + s.seconds;
				c.wait = e.Current;
				c.frame = Time.frameCount;
				return;
			}
			c.done = true;
		}
	}
}
