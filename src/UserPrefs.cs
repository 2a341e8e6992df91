using UnityEngine;

/// <summary>
/// Player settings kept in PlayerPrefs: button control (off: tilt), effects and music (on).
/// </summary>
public static class UserPrefs {
	public static bool Buttons {
		get { return PlayerPrefs.GetInt("Buttons", 0) == 1; }
		set { save("Buttons", value); }
	}

	public static bool Effects {
		get { return PlayerPrefs.GetInt("Effects", 1) == 1; }
		set { save("Effects", value); }
	}

	public static bool MusicEnabled {
		get { return PlayerPrefs.GetInt("Music", 1) == 1; }
		set { save("Music", value); }
	}

	static void save(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		PlayerPrefs.Save();
	}
}
