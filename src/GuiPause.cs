/*
 * Pause-menu actions that each log the choice to analytics with the one-based level and the death
 * count. They reset Time.timeScale to 1, restore volume to 1 when effects are on, and then leave
 * the level, reload it, or return to the Game panel.
 */
using UnityEngine;

public class GuiPause : MonoBehaviour {
	public void Exit() {
		GoogleAnaylitcs.trackButtonEvent("PauseMenu " + (App.CurrentLevelIndex+1) + " exit level", App.numberOfDeathInLevel+string.Empty);
		Time.timeScale = 1;
		if (UserPrefs.Effects) {
			AudioListener.volume = 1;
		}
		AndroidAdMob.showFullPageBanner();
		App.LoadMainMenu();
	}
	
	public void Restart() {
		Time.timeScale = 1;
		if (UserPrefs.Effects) {
			AudioListener.volume = 1;
		}
		GoogleAnaylitcs.trackButtonEvent("PauseMenu " + (App.CurrentLevelIndex+1) + " restart level", App.numberOfDeathInLevel+string.Empty);
		// Of the three actions, only Restart clears Controller.checkpointInfo, and it does so
		// before reloading.
		Controller.checkpointInfo = null;
		App.ReloadLevel();
	}

	public void Continue() {
		GoogleAnaylitcs.trackButtonEvent("PauseMenu " + (App.CurrentLevelIndex+1) + " continue level", App.numberOfDeathInLevel+string.Empty);
		Time.timeScale = 1;
		if (UserPrefs.Effects) {
			AudioListener.volume = 1;
		}
		UIPanelManager.instance.BringInImmediate("Game");
	}
	
	protected void Update() {

		// Escape, Pause, or a 0 from getKeyCode resumes play; these are the same keys GuiGame uses
		// to pause, with a different code passed to getKeyCode.
		int back = App.mController.getKeyCode (108);

		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause) || back == 0
			) {
			Continue();
		}
	}
}
