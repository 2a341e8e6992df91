/*
 * Fades the material's alpha from 0 up to 1 over about a second, holds it for one second, then
 * fades it back down at half speed. Meanwhile Update moves the object up by 0.5 units per second.
 * At the end it destroys both the material and the object.
 */
using System.Collections;
using UnityEngine;

public class GuiFadeText : MonoBehaviour {
	Transform _transform;

	protected void Start () {
		_transform = transform;
		StartCoroutine(fadeOff());
	}

	IEnumerator fadeOff() {
		var m = renderer.material;
		float t = 0;
		while (t < 1) {
			m.color = new Color(0, 0, 0, t);
			t += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(1);

		while (t > 0) {
			m.color = new Color(0, 0, 0, t);
			t -= Time.deltaTime * 0.5f;
			yield return new WaitForEndOfFrame();
		}

		Destroy(m);
		Destroy(gameObject);
	}

	void Update() {
		_transform.position += Vector3.up * Time.deltaTime * 0.5f;
	}
}
