/*
 * Fetches a list of ads from a web service at most once per day of the year, picks a random ad the
 * player has not clicked, downloads its image and passes the finished item to a callback. Instance
 * creates a hidden persistent GameObject on first use to host the component, so the download
 * coroutine survives scene loads. Get stores today's day number in PlayerPrefs before the request
 * starts, so a failed download still uses up that day's attempt. AdItem keeps each ad's clicked
 * flag in PlayerPrefs under a key built from its id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ad : MonoBehaviour
{
	public const string serviceUrl = "http://ads.example/adservice?game={0}";
	public const string appId = "YOUR_APP_ID";
	
	private static Ad instance;

	public static Ad Instance
	{
		get
		{
			if (!instance)
			{
				GameObject g = new GameObject("Ad");
				instance = g.AddComponent<Ad>();
				DontDestroyOnLoad(g);
			}

			return instance;
		}
	}

	public void Get(System.Action<AdItem> completed)
	{
		int today = System.DateTime.Now.DayOfYear;
		// GetInt returns 0 when the key is missing, and DayOfYear runs from 1 to 366, so the first
		// run never matches and always fetches.
		int shown = PlayerPrefs.GetInt("AdLastShow");

		if (today == shown)
		{
			return;
		}

		PlayerPrefs.SetInt("AdLastShow", today);
		PlayerPrefs.Save();

		StartCoroutine(get(completed));
	}

	IEnumerator get(System.Action<AdItem> completed)
	{
		string url = string.Format(serviceUrl, appId);

		print(url);

		WWW download = new WWW(url);
		yield return download;
		
		if (download.error != null)
		{
			print(download.error);
			yield break;
		}

		print(download.text);

		// The response must be a JSON array of objects; each object is read by its id, title,
		// image and link keys.
		ArrayList items = (ArrayList) MiniJSON.jsonDecode(download.text);
		if (items == null)
		{
			yield break;
		}

		List<AdItem> adItems = new List<AdItem>();

		foreach (Hashtable hash in items)
		{
			AdItem item = new AdItem();
			item.id = (string) hash["id"];
			item.title = (string) hash["title"];
			item.imageUrl = (string) hash["image"];
			item.linkUrl = (string) hash["link"];

			// Clicked ads are dropped, so once every ad has been clicked, nothing is shown.
			if (!item.Clicked)
			{
				adItems.Add(item);
			}
		}

		if (adItems.Count == 0)
		{
			print("All ads shown");
			yield break;
		}

		// Random.Range with int bounds excludes the maximum, so the index runs from 0 to Count -
		// 1.
		AdItem selectedItem = adItems[Random.Range(0, adItems.Count)];
		string imageUrl = selectedItem.imageUrl;
		
		print(imageUrl);
		WWW imageDownload = new WWW(imageUrl);
		yield return imageDownload;

		if (imageDownload.error != null)
		{
			print(imageDownload.error);
			yield break;
		}

		selectedItem.image = imageDownload.texture;

		// The callback is only reached on full success; every failure path above ends silently.
		if (completed != null)
		{
			completed(selectedItem);
		}
	}

	public void Awake()
	{
		useGUILayout = false;
	}
}

public class AdItem
{
	public string id;
	public string title;
	public string imageUrl;
	public Texture image;
	public string linkUrl;

	public bool Clicked {
		set
		{
			PlayerPrefs.SetInt("AdClicked" + id, value ? 1 : 0);
			PlayerPrefs.Save();
		}
		get
		{
			return (PlayerPrefs.GetInt("AdClicked" + id) != 0);
		}
	}
}
