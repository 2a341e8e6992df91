/*
 * Shows the running time and score while Controller.sharedController exists. Time refreshes every
 * 0.1 s and points every 0.5 s, and only while the construction renderer is visible.
 */
using System;
using System.Collections;
using UnityEngine;

public class Dashboard : MonoBehaviour {
	public float time;
	public float points;
	
	public Renderer construction;
	
	public TextMesh timeValueText;
	public TextMesh pointsValueText;
	public TextMesh deltaText;

	protected void Start()
	{
		useGUILayout = false;
		StartCoroutine(updateValues());
		StartCoroutine(updatePoints());
	}
	
	IEnumerator updateValues() {
		while(Controller.sharedController) {
			if (construction.isVisible) 
        		timeValueText.text = String.Format("{0:0.0}", Controller.sharedController.distanceTime);
			yield return new WaitForSeconds(0.1f);
		}
	}
	IEnumerator updatePoints() {
		// The stored record is read once before the run, so the delta compares against it. It
		// shows only on a passed level: 139 against 150 gives "(-11)".
		int oldPoints = App.CurrentLevel.Points;
		bool passed = App.CurrentLevel.Passed;
		deltaText.text = string.Empty;
		while(Controller.sharedController) {
			if (construction.isVisible) {
				float points = Controller.sharedController.Points;
				pointsValueText.text = String.Format("{0:0}", points);
				if (passed) {
					float delta = points - oldPoints;
					string sign = "+";
					if (delta < 0) sign = "-";
					delta = Mathf.Abs(delta);
					deltaText.text = String.Format("({0}{1:0})", sign, delta);
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
