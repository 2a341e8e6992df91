/*
 * Package tile that shows its lock overlay while its package is unpurchased. It rechecks the lock
 * at start and whenever its index changes, and reports presses to its parent objects as
 * PackageButtonPressed.
 */
using UnityEngine;

public class PackageButton : MonoBehaviour 
{
	int _packageIndex;
	public GameObject lockObject;
	public int packageIndex
	{
		get
		{
			return _packageIndex;
		}
		set
		{
			_packageIndex=value;
			checkLock();
		}
	}
	// Use this for initialization
	protected void Start () 
	{
		useGUILayout=false;
		checkLock();
	}
	
	public void OnPressed()
	{
		SendMessageUpwards("PackageButtonPressed",this,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Reads the package list by index, so the index must lie within the package array.
	/// </summary>
	private void checkLock()
	{
		if(!ProductInfo.Instance.packages[packageIndex].Purchased)
		{
			lockObject.SetActiveRecursively(true);
		}
		else
		{
			lockObject.SetActiveRecursively(false);
		}
	}
}
