/*
 * Shows an AdMob banner on Android unless ProductInfo turns ads off or billing is on and the first
 * package is bought. Start checks both conditions, starts AdMob, places the banner near the
 * top-right corner, then runs two endless coroutines: one refreshes the ad and one polls the
 * purchase.
 */
using UnityEngine;
using System.Collections;

public class AndroidAdMob : MonoBehaviour {
	
	public AndroidAdMob()
	{		
	}

	protected void Start() 
	{
		if (!ProductInfo.Instance.isAd)
		{
			Destroy(gameObject);
			return;
		}

		print("!!!!!!!! check ads");

        if (ProductInfo.Instance.isBilling && ProductInfo.Instance.packages[0].Purchased)
        {
            print("not ads");
            Destroy(gameObject);
            return;
        }

        print("is ads");
		DontDestroyOnLoad(gameObject);
		AdMobAndroid.init(ProductInfo.Instance.adPublisherId);

		AdMobAndroid.setTestDevices(new string[] {
			"6D13FA054BC989C5AC41900EE14B0C1B",
			"123456678",
			"3BAB93112BBB08713B6D6D0A09EDABA1",
			"B54B2664F38B2D1EE1A49011D66F7EC9"
		});

		float density = AdMobAndroid.getScreenDensity();
				
		// The returned density is turned into a scale: 300 and up gives 2, 200 up to 300 gives
		// 1.5, lower values give 1. With scale 2 on an 800-pixel-wide screen, the banner sits at x
		// = 800 - 642 = 158, y = 2.
		if (density >= 300)
		{
			density = 2f;
		}
		else if (density >= 200 && density < 300)
		{
			density = 1.5f;
		}
		else
		{
			density = 1.0f;
		}

		AdMobAndroid.createBanner(AdMobAndroidAd.Banner, Screen.width - 321 * density, 1 * density);
		
		StartCoroutine(refresh());
		StartCoroutine(checkBilling());
	}
	
	IEnumerator refresh()
	{
		while (true)
		{		
			AdMobAndroid.refreshAd();
			yield return new WaitForSeconds(120);
		}
	}
	
	IEnumerator checkBilling()
	{
		while (true)
		{
			// Polled every 5 seconds, so a purchase made mid-game takes the banner down within
			// that interval.
			if (ProductInfo.Instance.isBilling && ProductInfo.Instance.packages[0].Purchased)
			{
				AdMobAndroid.destroyBanner();
				Destroy(gameObject);
                print("remove ads");
			}
			yield return new WaitForSeconds(5);
		}
	}
	
	public static void showFullPageBanner()
	{
		if (!ProductInfo.Instance.isAd)
		{
			return;
		}
		
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
	}
}
