using UnityEngine;

/// <summary>
/// The start: the bike is placed at riderPosition, and the clock starts when it crosses this line.
/// </summary>
public class PointStart : MonoBehaviour {
	public Transform riderPosition;

	protected void OnTriggerEnter(Collider other) {
		if (Controller.sharedController) Controller.sharedController.StartDistance();
	}
}
