using UnityEngine;

/// <summary>
/// Impact sounds through Effects, one at a time: a clip asked for while the last one still plays is
/// dropped.
/// </summary>
public static class SoundQueue {
	static float busyUntil;

	public static void PlayClipAtPoint(AudioClip clip, Vector3 point) {
		if (Time.realtimeSinceStartup < busyUntil) return;
		busyUntil = Time.realtimeSinceStartup + clip.length;
		Effects.PlayClipAtPoint(clip, point);
	}
}
