// The start: it does the Unity player's part. It registers the scenes and prefabs of the Unity
// project, built in code with only the objects and fields that the scripts use, and runs the
// first scene with the commands typed on standard input.
using System;
using Object = UnityEngine.Object;
using UnityEngine;

public static partial class Game {
	/// <summary>
	/// Register runs first, so that the "Loader" name handed to Run is already bound to its
	/// builder.
	/// </summary>
	public static void Main() {
		Register();
		Player.Run("Loader", Console.In);
	}

	public static void Register() {
		Player.Scene("Loader", Loader);
		Player.Scene("MainMenu", MainMenu);
		// One scene name for each level of each pack, and the same Level builder behind every one,
		// so all levels share one layout.
		foreach (PackageInfo package in ProductInfo.Instance.packages)
			foreach (LevelInfo level in package.levels) Player.Scene(level.name, Level);
		Player.Prefab("PackageButton", PackageButton);
		Player.Prefab("LevelButton", LevelButton);
		Player.Prefab("Notification", Notification);
		Player.Prefab("Flash", Flash);
		Player.Prefab("RiderBike", RiderBike);
		Player.Prefab("Girl", Girl);
		// The three particle prefabs differ only in name: each is a bare object with a
		// ParticleEmitter.
		foreach (string name in new[] { "Sparks", "Explosion", "Debris" }) Player.Prefab(name, () => Obj(name).AddComponent<ParticleEmitter>().gameObject);
	}

	static T Prefab<T>(string name) where T : Component {
		return (T) Resources.Load(name, typeof(T));
	}

	/// <summary>
	/// Parents the new object to a GameObject or to a component's object, then sets its local
	/// position; with no parent that position is in world space.
	/// </summary>
	static GameObject Obj(string name, Object parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent is GameObject ? ((GameObject) parent).transform : ((Component) parent).transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Collider Box(GameObject go, float x, float y, float z, bool trigger = false) {
		Collider box = go.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// A clip carrying only a name and a length in seconds, 1 by default; SoundQueue holds off
	/// further sounds for that length.
	/// </summary>
	static AudioClip Clip(string name, float length = 1) {
		return new AudioClip { name = name, length = length };
	}

	static AudioClip[] Clips(params string[] names) {
		return Array.ConvertAll(names, name => Clip(name));
	}

	/// <summary>
	/// Each named clip becomes an animation state 5 s long.
	/// </summary>
	static Animation Animate(GameObject go, params string[] clips) {
		Animation animation = go.AddComponent<Animation>();
		animation.states = Array.ConvertAll(clips, clip => new AnimationState { name = clip, length = 5 });
		return animation;
	}

	/// <summary>
	/// The material carries only the given name, which is null by default.
	/// </summary>
	static Renderer Image(GameObject go, string material = null) {
		Renderer renderer = go.AddComponent<Renderer>();
		renderer.material = new Material { name = material };
		return renderer;
	}
}
