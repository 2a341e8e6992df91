/*
 * Serialized description of one purchasable level package. Its purchase and progress are kept in
 * PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class PackageInfo
{
	public string androidID;
	public string iosID;
	public string logiaID;
	
	public string name;
	public LevelInfo[] levels;
	
	public int demoLevelCount;
	public int openLevelCount;
	public bool isPrepurchased;


    public PackageInfo()
    {
    }




	public bool Purchased
	{
		get
		{
			// True when the package is prepurchased or the stored string matches this device's
			// identifier plus a suffix, so the saved value only counts on the device that wrote
			// it.
			return isPrepurchased || PlayerPrefs.GetString(name) == SystemInfo.deviceUniqueIdentifier+"12DE";
		}
		set
		{
			if (value)
			{
				PlayerPrefs.SetString(name, SystemInfo.deviceUniqueIdentifier+"12DE");
			}
			else
			{
				PlayerPrefs.DeleteKey(name);
			}
			PlayerPrefs.Save();
		}
	}
	
	public int PassedLevel
	{
		get
		{
			// Never below openLevelCount: with openLevelCount 3 and a stored 1, this returns 3.
			return Mathf.Max(openLevelCount, PlayerPrefs.GetInt(androidID+"PassedLevel"));
		}
		set
		{
			Debug.Log("Set passed level " + androidID + "  " + value);
			PlayerPrefs.SetInt(androidID+"PassedLevel", value);
			PlayerPrefs.Save();
		}
	}
	
	public void Clear()
	{
		foreach (LevelInfo info in levels)
		{
			info.Clear();
		}
		// Progress is reset to 0, but the getter still reports at least openLevelCount.
		PassedLevel = 0;
	}
}
