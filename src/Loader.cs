/*
 * Loading-scene driver that downloads the asset bundle from ProductInfo's URL through the WWW
 * cache and shows its progress. It then loads the main scene asynchronously while the bar creeps
 * forward. A message appears after 5 seconds unless the download finishes first, and Escape quits
 * at any time.
 */
using System.Collections;
using UnityEngine;

public class Loader : MonoBehaviour {
	public UIProgressBar bar;
	public SpriteText text;
	public SpriteText message;

	private const int downloadVersion = 31;

	protected void Start() {
		Screen.sleepTimeout = 0;
	    var url = ProductInfo.Instance.assetBundleUrl;
		StartCoroutine(loadAssets(url));
		StartCoroutine("showMessage");
	}

	public void QuitApp() {
		Application.Quit();
	}

	IEnumerator showMessage() {
		message.gameObject.SetActiveRecursively(false);
		yield return new WaitForSeconds(5);
		message.gameObject.SetActiveRecursively(true);
	}

	IEnumerator loadAssets(string url) {
		text.Text = "Download levels...";
		// A bundle already cached for this URL and version 31 is reused, while a different version
		// number forces a new download.
		var download = WWW.LoadFromCacheOrDownload(url, downloadVersion);
		StartCoroutine(updateUI(download));
	
		text.Text = "Download levels...";
		yield return download;
		// On error the coroutine stops here: updateUI shows the error text, and the main scene is
		// never loaded.
		if (download.error != null) {
			yield break;
		}
		text.Text = "Done!";

		message.gameObject.SetActiveRecursively(false);
		// Stopping the coroutine by name works because showMessage was started by its string name.
		StopCoroutine("showMessage");

		var bundle = download.assetBundle;
		var async = Application.LoadLevelAsync(ProductInfo.Instance.mainScene);
		StartCoroutine(openMenu(async));
		yield return async;
	}

	IEnumerator openMenu(AsyncOperation oper) {
		bar.Value = 0;
		text.Text = "Wait a moment, please...";
		while (!oper.isDone) {
			// The bar grows by a fixed step on each 0.2 s tick, not from the operation's real
			// progress.
			bar.Value += 0.0016666667f;
			text.Text = "Wait a moment, please...";
			yield return new WaitForSeconds(0.2f);
		}
	}

	IEnumerator updateUI(WWW www) {
		while (www.error == null) {
			if (www.isDone) {
				yield break;
			}
			bar.Value = www.progress;
			yield return new WaitForSeconds(0.5f);
		}
		if (www.error != null) {
			text.Text = www.error;
		}
	}

	void Update() {
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
