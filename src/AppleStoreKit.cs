/*
 * Destroys its own GameObject in Start, so this component never stays in the scene.
 */
using UnityEngine;

public class AppleStoreKit : MonoBehaviour {
	protected void Start () {
		Destroy(gameObject);
	}
}
