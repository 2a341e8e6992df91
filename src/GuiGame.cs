/*
 * Drives the in-game HUD: it picks the on-screen control scheme, shows the run time, pauses on
 * back keys, and handles screenshot posting to Facebook. OnEnable starts several coroutines and
 * OnDisable stops them all, so they start again from scratch each time the panel is enabled. The
 * ui field points at whichever of buttonsUI or accelerationUI matches UserPrefs.Buttons, and the
 * other is deactivated. The screenshot button is parked off-screen and returned to its saved spot
 * only while Facebook is enabled and logged in.
 */
using System;
using System.Collections;
using UnityEngine;

public class GuiGame : MonoBehaviour {
	public UIPanel panel;
	public ControllerUI buttonsUI;
	public ControllerUI accelerationUI;
	public ControllerUI ui;
	public TextMesh timeText;
	public Controller controller;
	public Flash flashSource;
	public AudioClip flashClip;
	public UIButton screenshortButton;
	private Vector3 cameraOrigin;
	static Texture2D tex;
	bool hide;
	bool phoneSlided;
	bool paused;
	bool canScreenshort = true;

	protected void Awake() {
		// The button's designed position is saved before it is moved away, so checkScreenshort can
		// put it back.
		cameraOrigin = screenshortButton.transform.localPosition;
		screenshortButton.transform.localPosition = new Vector3(1000, 1000, -1000);
	}

	protected void Start () {
	}

	protected void OnEnable () {
		// Invoke with zero delay defers updateButtons instead of calling it inline.
		Invoke ("updateButtons", 0f);
		StartCoroutine(checkForPhoneSlidedStatus());
		StartCoroutine(hideElements());
		StartCoroutine (updateText ());
		StartCoroutine(checkScreenshort());
	}

	void updateButtons() {
		if (UserPrefs.Buttons) {
			ui = buttonsUI;
			accelerationUI.gameObject.SetActiveRecursively(false);
		} else {
			ui = accelerationUI;
			buttonsUI.gameObject.SetActiveRecursively(false);
		}
	}

	protected void OnDisable() {
		StopAllCoroutines();
	}

	protected void Screenshort() {
		// canScreenshort is cleared when a capture starts and set again only in the dialog
		// callback, so repeated Tab presses run at most one capture at a time.
		if (canScreenshort) {
			StartCoroutine (screenshort ());
		}
	}

	IEnumerator checkScreenshort() {
		screenshortButton.transform.localPosition = new Vector3(1000, 1000, -1000);
		yield return new WaitForEndOfFrame();
		while (true) {
			if (ProductInfo.Instance.isFacebook && FacebookBinding.isLoggedIn()) {
				screenshortButton.transform.localPosition = cameraOrigin;
			} else {
				screenshortButton.transform.localPosition = new Vector3(1000, 1000, -1000);
			}
			yield return new WaitForSeconds(2f);
		}
	}
	
	/// <summary>
	/// Takes the screen with a flash, and asks whether to post it to Facebook.
	/// </summary>
	protected IEnumerator screenshort() {
		canScreenshort = false;
		// ReadPixels needs the finished frame, so the capture waits for the end of the frame
		// before copying the whole screen into tex.
		yield return new WaitForEndOfFrame();
		tex = new Texture2D(Screen.width, Screen.height);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply();
		Instantiate(flashSource);
		Effects.PlayClipAtPoint(flashClip, Vector3.zero);
		// ImageQuestion freezes time while it asks. The callback pops the dialog and, on yes,
		// posts the image with a caption holding the one-based level number; for example, level
		// index 4 gives the Level string followed by 5.
		ImageQuestion.Find().Quest(Strings.Get("Post this screenshot to Facebook?"), tex, res => {
			UIPanelManager.instance.MoveBack();
			if (res) {
				FacebookBinding.postImage(tex, string.Format("{0} {1}", Strings.Get("Level"), App.CurrentLevelIndex + 1));
			}
			canScreenshort = true;
		});
	}

	protected void Update() {
		int back = App.mController.getKeyCode (109);

		// A return of 0 from App.mController.getKeyCode counts as a back press, along with Escape
		// and Pause.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause) || back == 0) {
			Pause();
		}
		if (Input.GetKeyDown(KeyCode.Tab)) {
			Screenshort();
		}

		// ui and the deactivated scheme are worked out again every frame from UserPrefs.Buttons.
		if (UserPrefs.Buttons) {
			ui = buttonsUI;
			accelerationUI.gameObject.SetActiveRecursively(false);
		} else {
			ui = accelerationUI;
			buttonsUI.gameObject.SetActiveRecursively(false);
		}
	}

	protected void Pause() {
		if (UserPrefs.Effects) {
			// Volume drops to 0.05 only when effects are on; GuiPause restores it to 1 under the
			// same condition.
			AudioListener.volume = 0.05f;
		}
		UIPanelManager.instance.BringInImmediate("GamePause");
		Time.timeScale = 0;
	}

	IEnumerator updateText() {
		// The loop ends as soon as timeText or controller is missing, for example before Gui
		// assigns controller on ControllerStart. It is not restarted until the next OnEnable.
		while (timeText && controller) {
			timeText.text = string.Format("{0:0.0} s", controller.distanceTime);
			yield return new WaitForSeconds(0.2f);
		}
	}

	IEnumerator checkForPhoneSlidedStatus() {
		// Only devices whose model string contains one of these two markers read the Android
		// configuration; all others poll App.mController.getState instead.
		if ((SystemInfo.deviceModel.Contains("R800") || SystemInfo.deviceModel.Contains("Z1i"))) {
			AndroidJavaObject config = null;

			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaObject resources = activity.Call<AndroidJavaObject>("getResources")) {
				// config is kept after the using blocks dispose the player, activity and resources
				// wrappers, and it is read again in the loop below.
				config = resources.Call<AndroidJavaObject>("getConfiguration");
			}
			
			int navCapabilities = config.Get<int>("navigation");
			// If the bit with value 2 in navigation is clear, the coroutine ends and this path
			// never toggles ui.
			if ((navCapabilities & 2) == 0) {
				yield break;
			}
			
			while (true) {
				int nav = config.Get<int>("navigationHidden");
				// A navigationHidden value of 1 sets phoneSlided. Every 2 seconds ui is set active
				// only when the game is neither paused nor slid.
				if (nav == 1) {
					phoneSlided = true;
				} 
				else {
					phoneSlided = false;
				}

				ui.gameObject.SetActiveRecursively(!paused && !phoneSlided);

				yield return new WaitForSeconds(2f);
			}
		}
		else {

			while (true) {
				// On this path ui is only ever deactivated, when getState(1) returns 1; nothing
				// here turns it back on.
				if (App.mController.getState(1) == 1) {
					ui.gameObject.SetActiveRecursively (false);
				} 

				yield return new WaitForSeconds (2f);
			}
		}
	}

	IEnumerator hideElements() {
		// hide persists across OnEnable calls, so once the notes have been dismissed they are
		// removed at once on every later enable.
		if (hide) {
			foreach (var note in panel.GetComponentsInChildren<Note>()) {
				Destroy (note.gameObject);
			}
			yield break;
		}
		
		// Notes are removed right away for any system language other than English.
		if (Strings.GetSystemLanguage() != SystemLanguage.English) {
			foreach (var note in panel.GetComponentsInChildren<Note>()) {
				Destroy (note.gameObject);
			}
			yield break;
		}
		
		// On the first level the notes stay for at least half a second before input can dismiss
		// them. On later levels the loop removes them on its first pass.
		if (App.CurrentLevelIndex == 0) {
			yield return new WaitForSeconds(0.5f);
		}
		
		while (true) {
			if (App.CurrentLevelIndex > 0
				|| Input.touchCount > 0
				|| Input.GetKey(KeyCode.RightArrow)
				|| Input.GetKey(KeyCode.LeftArrow)
				|| Input.GetKey(KeyCode.UpArrow)
				|| Input.GetKey("joystick button 3")
				|| Controller.anyKeyPressed) {
				foreach (var note in panel.GetComponentsInChildren<Note>()) {
					Destroy (note.gameObject);
				}
				hide = true;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
}
