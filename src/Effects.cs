/*
 * Caches the effects preference until NeedUpdate is called and plays one-shot clips only when it
 * is on. The array overload picks a random clip and ignores null or empty arrays.
 */
using UnityEngine;

public static class Effects
{
    private static bool effectsEnabled;
    private static bool needUpdate = true;

    /// <summary>
    /// Call after changing UserPrefs.Effects so the next GetEnabled reads it again.
    /// </summary>
    public static void NeedUpdate()
    {
        needUpdate = true;
    }

    public static bool GetEnabled()
    {
        if (needUpdate)
        {
            effectsEnabled = UserPrefs.Effects;
            needUpdate = false;
        }
        return effectsEnabled;
    }

    public static void PlayClipAtPoint(AudioClip clip, Vector3 pos)
    {
        if (GetEnabled())
        {
            AudioSource.PlayClipAtPoint(clip, pos);
        }
    }

    public static void PlayClipAtPoint(AudioClip[] clips, Vector3 point)
    {
        if (GetEnabled() && clips != null && clips.Length > 0)
            PlayClipAtPoint(clips.RandomItem(), point);
    }
}
