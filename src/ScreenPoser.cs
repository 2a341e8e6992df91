/*
 * Places this object once, at Start, along the ray through a viewport point of the camera returned
 * by ComponentHelper, two units out and facing along that ray. The point is shifted on iPad models
 * or screens at least 1024 pixels wide, and again when ProductInfo reports ads. On those same
 * devices the scale is multiplied as well.
 */
using UnityEngine;

public class ScreenPoser : MonoBehaviour {
	
	public Camera uiCamera;
	/// <summary>
	/// Viewport coordinates, where 0 to 1 spans the screen on each axis.
	/// </summary>
	public Vector2 position;
	public Vector2 adsOffset = Vector2.zero;
	public Vector2 tabbletOffset = Vector2.zero;
	public float tabbletScale = 1f;
	float newPhonesScale = 1f;
	
	protected void Start () {
		updatePosition();
		useGUILayout = false;
	}
	
	/// <summary>
	/// Offsets are added into the position field itself, so each call shifts it again.
	/// </summary>
	void updatePosition () {
		Camera camera = ComponentHelper.GetUICamera();
		Transform _transform = transform;
	
		if (SystemInfo.deviceModel.Contains("iPad") || Screen.width >= 1024) {
			if (Screen.dpi < 220) {
				position += tabbletOffset;
			} else {
				position += tabbletOffset;
			}
		}

		if (ProductInfo.Instance.isAd)
		{
			position += adsOffset;
		}

		Ray ray = camera.ViewportPointToRay(position);
		_transform.position = ray.origin + ray.direction * 2;
		_transform.rotation = Quaternion.LookRotation(ray.direction);
		if (SystemInfo.deviceModel.Contains("iPad") || Screen.width >= 1024) {
			// A screen density below 220 dpi selects tabbletScale.
			if (Screen.dpi < 220) {
				_transform.localScale *= tabbletScale;
			} else {
				_transform.localScale *= newPhonesScale;
			}
		}
	}
	
	/// <summary>
	/// Draws a wire sphere marking the object in the Unity editor's scene view.
	/// </summary>
	protected void OnDrawGizmos () {
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, 0.5f);
	}
}
