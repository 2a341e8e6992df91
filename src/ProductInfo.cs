/*
 * Product-wide settings asset loaded from Resources and shared through Instance. Other components
 * read its flags for ads, billing, Facebook, demo state and the games link, and look packages up
 * by store ID.
 */
using UnityEngine;

[System.Serializable]
public class ProductInfo : ScriptableObject {

	public const string productInfoPath = "ProductInfo";
	
	public const string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

	private static ProductInfo instance;
	
	public string productName;
	public string bundleID;
	
	public bool isBilling;
	
	public bool isAd;
	public string adPublisherId;
	public string iosPublisherId;
	
	public string openFeintID;

	public string fullVersionLink;
	
	public PackageInfo[] packages;
	
	public string mainScene;
	
	public bool isOpenFeint = true;
	public bool showGamesLink = true;
	
	public string assetBundleUrl;
	
	public bool isFacebook;
	public string facebookID;

    public ProductInfo()
    {
    }
	
	public static ProductInfo Instance
	{
		get
		{
			// Loaded lazily on first access and cached in a static field, so every later call
			// returns the same asset.
			if (instance == null)
			{
				instance = (ProductInfo)Resources.Load(productInfoPath, typeof(ProductInfo)); 
				DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}
	
	public bool isDemo
	{
		get
		{
			// A build counts as a demo whenever a full-version link is filled in; null or empty
			// means full game.
			return !string.IsNullOrEmpty(fullVersionLink);
		}
	}
	
	public PackageInfo GetPackageByAndroidID(string androidID)
	{
		// Matching ignores case and surrounding spaces on both sides; the first match wins, and no
		// match throws UnityException.
		androidID = androidID.ToLower().Trim();
		
		foreach (PackageInfo package in packages)
		{
			if (package.androidID.ToLower().Trim() == androidID)
			{
				return package;
			}
		}
		throw new UnityException("Package with ID = " + androidID + " not found");
	}
	
	public PackageInfo GetPackageByIosID(string iosID)
	{
		// Same matching as GetPackageByAndroidID, but against iosID.
		iosID = iosID.ToLower().Trim();
				
		foreach (PackageInfo package in packages)
		{
			if (package.iosID.ToLower().Trim() == iosID)
			{
				return package;
			}
		}
		throw new UnityException("Package with ID = " + iosID + " not found");
	}
	
	public void Clear()
	{
		// Resets every package's levels and progress.
		foreach (PackageInfo package in packages)
		{
			package.Clear();
		}
	}
}
