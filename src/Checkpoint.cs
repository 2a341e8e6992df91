using UnityEngine;

/// <summary>
/// Saves the run when the bike passes, once, and shows the notification. The checkpoint saved last
/// does not save again when the run is restored to it.
/// </summary>
public class Checkpoint : MonoBehaviour {
	public string message = "Checkpoint";
	bool passed;

	protected void Start() {
		useGUILayout = false;
		Controller.CheckpointInfo saved = Controller.checkpointInfo;
		passed = saved != null && saved.level == Application.loadedLevel && saved.checkpointName == gameObject.name;
	}

	protected void OnTriggerEnter(Collider other) {
		if (passed || !Controller.sharedController) return;
		passed = true;
		Controller.sharedController.CheckpointSave(this);
		Messenger<string>.Invoke("Notification", Strings.Get(message));
	}
}
