/*
 * Holds the touch-control colliders that Controller matches touch raycast hits against.
 */
using UnityEngine;

public class ControllerUI : MonoBehaviour {
    public Collider throttleButton;
    public Collider dragButton;
    public Collider jumpButton;
    public Collider tiltLeftButton;
    public Collider tiltRightButton;
    
	protected void Start() {
		useGUILayout = false;
	}
}
