using UnityEngine;

/// <summary>
/// Plays one clip looped on a source kept across loads: the same clip goes on, null stops, and
/// nothing plays while music is off.
/// </summary>
public static class Music {
	static AudioSource source;
	static AudioClip current;

	/// <summary>
	/// Call after the music setting changes: it starts or stops the current clip.
	/// </summary>
	public static void NeedUpdate() {
		PlayMusic(current);
	}

	public static void PlayMusic(AudioClip clip) {
		if (!source) {
			GameObject go = new GameObject("Music");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
			source.loop = true;
		}
		current = clip;
		if (!clip || !UserPrefs.MusicEnabled) {
			source.Stop();
		} else if (!source.isPlaying || source.clip != clip) {
			source.clip = clip;
			source.Play();
		}
	}
}
