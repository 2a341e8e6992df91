// Stand-in for the Unity engine's picture and sound. Nothing is rendered or played: what would be
// seen or heard prints one line, and the screen command prints texts and named images.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main { get { return Player.FindAll<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0)); }
		public Ray ViewportPointToRay(Vector3 position) {
			var t = transform;
			float aspect = 1f * Screen.width / Screen.height, dx = (position.x - 0.5f) * 2, dy = (position.y - 0.5f) * 2;
			if (orthographic) return new Ray(t.position + t.right * dx * orthographicSize * aspect + t.up * dy * orthographicSize, t.forward);
			float h = (float) Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			// The ray starts at the camera's position, where Unity starts it on the near clipping
			// plane, so the direction matches but the origin lies a little behind.
			return new Ray(t.position, t.forward + t.right * dx * h * aspect + t.up * dy * h);
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
		/// <summary>Nothing is rendered, so the pixels read are blank.</summary>
		public void ReadPixels(Rect source, int x, int y) { }
		public void Apply() { }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Mesh : Object {
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class Renderer : Behaviour, IShown {
		public Material material;
		internal bool seen;
		/// <summary>
		/// True in this stub whenever the renderer is enabled and its object live, where Unity asks
		/// whether any camera actually sees it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.live; } }
		/// <summary>A named image shows on the screen.</summary>
		public string Shown {
			get {
				var t = material == null ? null : material.mainTexture;
				var image = t ? t.name ?? "a " + t.width + "x" + t.height + " picture" : material == null ? null : material.name;
				return enabled && !string.IsNullOrEmpty(image) ? "<" + image + ">" : null;
			}
		}
	}

	public class TextMesh : Component, IShown {
		public string text;
		public string Shown { get { return string.IsNullOrEmpty(text) ? null : text; } }
	}

	public class ParticleEmitter : Component {
		bool emitting;
		public bool emit {
			get { return emitting; }
			set {
				if (value && !emitting) Console.WriteLine("[particles] " + name);
				emitting = value;
			}
		}
		public void Emit() { Console.WriteLine("[particles] " + name); }
		/// <summary>Leaves its parent and goes once its particles are gone; none stay on a screen
		/// that is not drawn.</summary>
		public void Detach() {
			transform.parent = null;
			Destroy(gameObject);
		}
	}

	public class AnimationState {
		public string name;
		public float length = 1;
		public bool enabled;
	}

	public class Animation : Component, IEnumerable {
		public AnimationState[] states = new AnimationState[0];
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public void Play(string clip) {
			foreach (var s in states) s.enabled = s.name == clip;
			Console.WriteLine("[animation] " + name + " " + clip);
		}
		/// <summary>
		/// Switches at once here with no fade, so fadeLength is ignored.
		/// </summary>
		public void CrossFade(string clip, float fadeLength) { Play(clip); }
		public void CrossFadeQueued(string clip) { Console.WriteLine("[animation] " + name + " then " + clip); }
	}

	public class AudioClip : Object {
		public float length = 1;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() {
			// Stays true in this stub until Stop is called, where Unity clears it once a clip that
			// does not loop has played to its end.
			isPlaying = clip;
			if (isPlaying && volume > 0) Console.WriteLine("[sound] " + clip.name + (loop ? " (looped)" : ""));
		}
		public void Stop() {
			if (isPlaying && volume > 0) Console.WriteLine("[sound] " + clip.name + " stops");
			isPlaying = false;
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			if (clip) Console.WriteLine("[sound] " + clip.name);
		}
	}

	public static class GUILayout {
		public static void BeginArea(Rect area) { }
		public static void EndArea() { }
		public static void Label(string text) { Player.labels.Add(text); }
	}

	/// <summary>Editor drawing: does nothing in the player.</summary>
	public static class Gizmos {
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
