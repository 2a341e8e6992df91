/*
 * Flashes a white quad in front of the main camera: parents it to the camera one unit ahead, faces
 * it toward the lens, fades it to opaque in a third of a second, fades it back out over one
 * second, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class Flash : MonoBehaviour
{
	private Transform _transform;
	private Renderer _renderer;
	private Material _material;

	protected void Awake()
	{
		_transform = transform;
		_renderer = renderer;
		_material = renderer.material;
	}

	protected void Start ()
	{
		Transform t = Camera.main.transform;
		_transform.parent = t;
		_transform.position = t.TransformPoint(Vector3.forward);
		_transform.rotation = Quaternion.LookRotation(t.position - _transform.position);
		StartCoroutine(flash());
	}

	IEnumerator flash ()
	{
		Color start = new Color(1, 1, 1, 0);
		Color max = new Color(1, 1, 1, 1);

		// Real time keeps the fade running even when Time.timeScale is changed or zero.
		float time = Time.realtimeSinceStartup;

		// Scaling elapsed time by 3 makes the blend reach 1 after 1/3 s; for example, 0.1 s gives
		// 0.3.
		while ((Time.realtimeSinceStartup - time) * 3 < 1)
		{
			_material.color = Color.Lerp(start, max, (Time.realtimeSinceStartup - time) * 3);
			yield return new WaitForEndOfFrame();
		}

		time = Time.realtimeSinceStartup;

		while ((Time.realtimeSinceStartup - time) < 1)
		{
			_material.color = Color.Lerp(max, start, Time.realtimeSinceStartup - time);
			yield return new WaitForEndOfFrame();
		}

		Destroy(gameObject);
	}
}
