/*
 * Menu-scene setup that starts the menu music, clears the checkpoint and resets the time scale.
 * Each frame it follows the device between the two landscape orientations. On disable it passes
 * null to Music.PlayMusic.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {
	public AudioClip music;
	
	protected void Start () {
		print (gameObject.name);
		useGUILayout = false;
		Music.PlayMusic(music);
		Controller.checkpointInfo = null;
		Time.timeScale = 1;
	}

	protected void Update () {
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
	}

	protected void OnDisable() {
		Music.PlayMusic(null);
	}
}
