/*
 * Drives the fail menu. StartFail counts the death, sends analytics, plays music and a random
 * crowd clip, and hides the restart button when no checkpoint is saved. It then starts a camera
 * coroutine that eases toward a fixed offset from the target. Restart reloads with the checkpoint
 * kept; StartOver and Exit clear it first, so their next load starts from the beginning.
 */
using System;
using System.Collections;
using UnityEngine;

public class ControllerFail : MonoBehaviour {
	public AudioClip music;
	public AudioClip[] crowd;
	public UIButton restartButton;
	public Transform target;
	public UIPanel panel;
	
	private void Start()
	{
		useGUILayout = false;
	}
	
	public void StartFail() {
        App.numberOfDeath++;
        App.numberOfDeathInLevel++;
        GoogleAnaylitcs.pageView("/Level" + (App.CurrentLevelIndex + 1) + "/FailMenu");
        GoogleAnaylitcs.trackEvent("Fail on level " + (App.CurrentLevelIndex + 1),
        App.numberOfDeathInLevel + "");
		Time.timeScale = 1;
		Music.PlayMusic(music);
		Effects.PlayClipAtPoint(crowd[UnityEngine.Random.Range(0, crowd.Length)], target.position);
		// Restart resumes from the checkpoint, so it is hidden when there is none.
		if (Controller.checkpointInfo == null) restartButton.gameObject.SetActiveRecursively(false);
		StartCoroutine(updateCamera(target));
	}
	
	protected void OnDisable() {
		// Ends the camera coroutine so it stops moving the camera after the menu is disabled.
		StopAllCoroutines();
	}
	
	public void Restart() {
        GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1) + " FailMenu restart level",
        App.numberOfDeathInLevel + "");
		App.ReloadLevel();
	}
	
	public void StartOver() {
        GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1) + " FailMenu startOver level",
        App.numberOfDeathInLevel + "");
		Controller.checkpointInfo = null;
		App.ReloadLevel();
	}
	
	public void Exit() {
        GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1) + " FailMenu exit level",
        App.numberOfDeathInLevel + "");
		Controller.checkpointInfo = null;
		AndroidAdMob.showFullPageBanner();
		App.LoadMainMenu();
	}
	
	/// <summary>
	/// Each physics step the camera closes fixedDeltaTime*3 of the gap to 5 right and 3 up from the
	/// target. The rotation looks at the target, turned 25 degrees about up, and eases three times
	/// slower.
	/// </summary>
	IEnumerator updateCamera(Transform target) {
		Vector3 offset = new Vector3(5, 3, 0);
		Camera mainCamera = Camera.main;
		Transform cameraTransform = mainCamera.transform;
		Quaternion rot = Quaternion.AngleAxis(25, Vector3.up);
	    while(cameraTransform && target) {
			Vector3 newPos = target.position + offset;

			cameraTransform.position = Vector3.Lerp(cameraTransform.position,
				newPos, Time.fixedDeltaTime*3);
		
	        Quaternion newRot = Quaternion.LookRotation(target.position - cameraTransform.position) * rot;
    	    cameraTransform.rotation = Quaternion.Lerp(cameraTransform.rotation, newRot, Time.fixedDeltaTime);
    	    
    	    
			yield return new WaitForFixedUpdate();
		}
	}
}
