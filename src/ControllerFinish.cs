/*
 * Runs the finish menu. StartFinish sends analytics, restores time scale, takes a Dashboard as the
 * camera target, and plays a crowd clip at the bike with the finish music. Update then glides the
 * camera to 5 units behind the dashboard along its forward and matches its rotation, and Escape
 * exits. Every button clears the checkpoint, so the next load starts fresh.
 */
using System;
using UnityEngine;

public class ControllerFinish : MonoBehaviour {
	public UIPanel panel;
	public AudioClip music;
	public AudioClip[] crowd;
	
	Camera mainCamera;
	/// <summary>
	/// Stays null when no Dashboard exists, which leaves the camera where it is.
	/// </summary>
	Transform target;
	
	public Bike bike;

	protected void Start()
	{
		useGUILayout = false;
	}
	public void StartFinish() {
        GoogleAnaylitcs.pageView("/Level" + (App.CurrentLevelIndex + 1) + "/FinishMenu");
        GoogleAnaylitcs.trackEvent("Finish level " + (App.CurrentLevelIndex + 1),
        App.numberOfDeathInLevel + "");
		Time.timeScale = 1;
		mainCamera = Camera.main;
		Dashboard dashboard = (Dashboard)FindObjectOfType(typeof(Dashboard));
		if (dashboard) target = dashboard.transform;
		Effects.PlayClipAtPoint(crowd[UnityEngine.Random.Range(0, crowd.Length)], bike.transform.position);
		Music.PlayMusic(music);
	}
	
	protected void Update() {
		if (target) {
			Transform cameraTransform = mainCamera.transform;
			// Closes about deltaTime of the remaining gap per frame, roughly 1.7% at 60 frames per
			// second.
			cameraTransform.position = Vector3.Slerp(cameraTransform.position, target.position - target.forward*5, Time.deltaTime);
			cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, target.rotation, Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.Escape)) Exit();
	}
	
	public void Exit() {
		Controller.checkpointInfo = null;
        GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1) + " FinishMenu exit level",
        App.numberOfDeathInLevel + "");
		AndroidAdMob.showFullPageBanner();
		App.LoadMainMenu();
	}
	
	public void Restart() {
        GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1) + " FinishMenu restart level",
        App.numberOfDeathInLevel + "");
		Controller.checkpointInfo = null;
		App.ReloadLevel();
	}

	public void Next() {
        GoogleAnaylitcs.trackButtonEvent("Level " + (App.CurrentLevelIndex + 1)  + " FinishMenu next level",
           App.numberOfDeathInLevel + "");
		Controller.checkpointInfo = null;
		App.LoadNextLevel();
	}
}
