// Stand-in for the Unity player's device and storage: time, input (set by the typed commands),
// the screen, the system, the application, PlayerPrefs, Resources and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		public static float time, deltaTime, realtimeSinceStartup;
		public static int frameCount;
	}

	public enum KeyCode { Tab, Return, Pause, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
	public enum SystemLanguage { English, Russian, Ukrainian, Unknown }

	public class Touch {
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		internal static HashSet<int> pads = new HashSet<int>();
		internal static bool padUsed;
		internal static Touch touch;
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation;
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		/// <summary>
		/// This stub holds at most one touch, the one that the typed commands set, where Unity
		/// reports every finger on the screen.
		/// </summary>
		public static Touch[] touches { get { return touch == null ? new Touch[0] : new[] { touch }; } }
		public static int touchCount { get { return touches.Length; } }
	}

	public static class Screen {
		/// <summary>
		/// This stub has a fixed 800 by 480 screen at 240 dpi, where Unity reads the device's own
		/// display.
		/// </summary>
		public static int width = 800, height = 480, sleepTimeout;
		public static float dpi = 240;
		static ScreenOrientation turned = ScreenOrientation.LandscapeLeft;
		public static ScreenOrientation orientation {
			get { return turned; }
			set {
				if (value != turned) Console.WriteLine("[orientation] " + value);
				turned = value;
			}
		}

		/// <summary>The screen command: what every active object shows, then the GUI labels.</summary>
		internal static void Print() {
			Console.WriteLine("[screen]");
			foreach (var g in Player.Tree(null, false))
				foreach (var shown in g.components.OfType<IShown>().Select(c => c.Shown).Where(s => s != null)) Console.WriteLine("  " + shown);
			foreach (var label in Player.labels) Console.WriteLine("  " + label);
		}
	}

	public static class SystemInfo {
		public static string deviceModel { get { return Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? "Stand-in"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceUniqueIdentifier {
			// This stub gives a lowercase hex SHA-1 of machine name and user name, the same on
			// every run by one user on one machine, where Unity reads an identifier of the device.
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName))).ToLower(); }
		}
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture + " x " + Environment.ProcessorCount; } }
		// No graphics device: nothing is rendered.
		public static int graphicsDeviceID, graphicsMemorySize, graphicsPixelFillrate;
	}

	public sealed class AsyncOperation : YieldInstruction {
		public bool isDone;
	}

	public static class Application {
		public static int loadedLevel = -1;
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage {
			get {
				SystemLanguage language;
				// Read from the SYSTEM_LANGUAGE variable in this stub, English when it is unset,
				// where Unity asks the system; a name that is none of this enum's gives Unknown.
				return Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE") ?? "English", out language) ? language : SystemLanguage.Unknown;
			}
		}
		public static void LoadLevel(string name) { Player.nextLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(Player.SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			return Player.nextLevelOperation = new AsyncOperation();
		}
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
		public static void Quit() {
			Console.WriteLine("[quit]");
			Player.quit = true;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string path { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.txt"; } }

		/// <summary>Read from the file on first use: a line a key, "name TAB type TAB value".</summary>
		static Dictionary<string, object> prefs {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(path))
						foreach (var f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
							values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object) f[2];
				}
				return values;
			}
		}
		static T get<T>(string key, T defaultValue) {
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T) v : defaultValue;
		}
		public static int GetInt(string key, int defaultValue = 0) { return get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { values = new Dictionary<string, object>(); }
		public static void Save() {
			// Writes every key to a plain text file, a line a key with its type letter, and floats
			// in round-trip invariant form so that a reload gives back the same value; Unity keeps
			// prefs in the platform's own store.
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ (p.Value is float ? ((float) p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value)));
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>A prefab that the start registered; a ScriptableObject filled from
		/// Resources/path.json; a TextAsset from Resources/path.txt.</summary>
		public static Object Load(string path, Type type) {
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(ScriptableObject).IsAssignableFrom(type)) {
				if (!File.Exists(file + ".json")) return null;
				var o = (Object) JsonSerializer.Deserialize(File.ReadAllText(file + ".json"), type, new JsonSerializerOptions { IncludeFields = true });
				o.name = path;
				return o;
			}
			if (type == typeof(TextAsset)) return File.Exists(file + ".txt") ? new TextAsset { name = path, text = File.ReadAllText(file + ".txt") } : null;
			var prefab = Player.Asset(path);
			return type == typeof(GameObject) || !prefab ? prefab : prefab.GetComponent(type);
		}
	}

	public class UnityException : Exception {
		public UnityException(string message) : base(message) { }
	}

	/// <summary>The player's log goes to standard error; what is seen or heard goes to standard output.</summary>
	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
	}

	/// <summary>No Java here: every call answers an empty object, and fields read 0, but for the
	/// configuration of an Xperia Play (R800, Z1i): a d-pad, slid open once a pad key was used.</summary>
	public class AndroidJavaObject : IDisposable {
		public T Call<T>(string method, params object[] args) { return answer<T>(); }
		public T Get<T>(string field) {
			bool xperiaPlay = SystemInfo.deviceModel.Contains("R800") || SystemInfo.deviceModel.Contains("Z1i");
			if (xperiaPlay && field == "navigation") return (T) (object) 2;
			if (xperiaPlay && field == "navigationHidden") return (T) (object) (Input.padUsed ? 1 : 2);
			return answer<T>();
		}
		public T GetStatic<T>(string field) { return answer<T>(); }
		static T answer<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T) (object) new AndroidJavaObject() : default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }
	}
}
