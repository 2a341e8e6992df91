using UnityEngine;

/// <summary>
/// Makes the girl at the finish wave when the bike comes by.
/// </summary>
public class AnimationTrigger : MonoBehaviour {
	public Girl girl;

	protected void OnTriggerEnter(Collider other) {
		if (girl) girl.Waved();
	}
}
