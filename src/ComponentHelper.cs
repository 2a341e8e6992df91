using UnityEngine;

public static class ComponentHelper {
	/// <summary>
	/// The nearest T on the component's object or on an object above it.
	/// </summary>
	public static T GetParentComponent<T>(Component component) where T : Component {
		for (Transform t = component.transform; t; t = t.parent) {
			T found = t.GetComponent<T>();
			if (found) return found;
		}
		return null;
	}

	public static Camera GetUICamera() {
		return Gui.instance.guiCamera;
	}
}
