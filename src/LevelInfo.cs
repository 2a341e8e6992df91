/*
 * Reads and writes one level's record in PlayerPrefs under keys prefixed by openFeintID; a level
 * with an empty name counts as fake. Pass stores time, points and the passed flag only on a first
 * pass or a faster time.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelInfo {
	public string name;
	public string openFeintID;
	
	public float Time { get { return PlayerPrefs.GetFloat(openFeintID+"Time"); } }
	public bool Passed { get { return PlayerPrefs.GetInt(openFeintID + "Passed") == 1; } }
	public int Points { get { return PlayerPrefs.GetInt(openFeintID + "Points"); } }
	public int BonusCount { get { return PlayerPrefs.GetInt(openFeintID + "BonusCount"); } }
	public int TakedBonusCount { get { return PlayerPrefs.GetInt(openFeintID + "TakedBonusCount"); } }

	public bool IsFake() {
		return string.IsNullOrEmpty(name);
	}
	
	/// <summary>
	/// Zeroes all five keys, so Passed reads false, without calling Save.
	/// </summary>
	public void Clear() {
		PlayerPrefs.SetFloat(openFeintID + "Time", 0);
		PlayerPrefs.SetInt(openFeintID + "Passed", 0);
		PlayerPrefs.SetInt(openFeintID + "Points", 0);
		PlayerPrefs.SetInt(openFeintID + "BonusCount", 0);
		PlayerPrefs.SetInt(openFeintID + "TakedBonusCount", 0);
	}
	
	public void Pass(float time, int points, int bonusCount, int takedBonusCount) {
	    // With 42.0 s stored on a passed level, a 45.0 s run keeps the old time and points even if
	    // it scored more.
	    if (!Passed || time<Time) {
		    PlayerPrefs.SetFloat(openFeintID + "Time", time);
		    PlayerPrefs.SetInt(openFeintID + "Passed", 1);
		    PlayerPrefs.SetInt(openFeintID + "Points", points);
		}
		// Bonus totals update when the level's bonus count is not lower than the stored one,
		// independent of the time check; the taken count keeps the most taken.
		if (bonusCount >= BonusCount) {
            PlayerPrefs.SetInt(openFeintID + "BonusCount", bonusCount);
            PlayerPrefs.SetInt(openFeintID + "TakedBonusCount", Mathf.Max(takedBonusCount, TakedBonusCount));
		}
        // Writes all changes to storage, including the bonus totals.
        PlayerPrefs.Save();
	}
}
