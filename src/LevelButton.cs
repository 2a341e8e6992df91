/*
 * Level-select button that shows a lock and bonus stars for the level at levelIndex in
 * App.CurrentPackage. Setting levelIndex refreshes both, and a press is forwarded upward as
 * LevelButtonPressed.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	private int _levelIndex;
	public Renderer[] stars;
	public Material takenMaterial;
	public Material untakenMaterial;
	public GameObject lockObject;

	public int levelIndex {
		get {
			return _levelIndex;
		}
		set {
			_levelIndex = value;
			checkLock();
			updateStars();
		}
	}

	protected void Start () {
		useGUILayout = false;
		checkLock();
	}

	public void OnPressed() {
		SendMessageUpwards("LevelButtonPressed", this, SendMessageOptions.DontRequireReceiver);
	}
	
	void checkLock() {
		// The button is locked when the level has no name, is more than one past PassedLevel, or
		// lies beyond the demo levels of an unbought pack. For example, with PassedLevel 3, index
		// 5 is locked and index 4 is not.
		if (string.IsNullOrEmpty(App.CurrentPackage.levels[levelIndex].name)
			|| levelIndex > App.CurrentPackage.PassedLevel+1
			|| (!App.CurrentPackage.Purchased && levelIndex >= App.CurrentPackage.demoLevelCount)) {
			lockObject.SetActiveRecursively(true);	
		}
		else {			
			lockObject.SetActiveRecursively(false);	
		}
	}

	void updateStars() {
		var l = App.CurrentPackage.levels[_levelIndex];
		for (int i = 0; i < stars.Length; i++) {
			var star = stars[i];
			// With no bonuses every star is hidden. Otherwise the first TakedBonusCount stars get
			// takenMaterial, so 2 taken out of 3 stars shows two taken and one untaken.
			if (l.BonusCount == 0) {
				star.enabled = false;
			} else {
				star.enabled = true;
				if (i < l.TakedBonusCount) {
					star.material = takenMaterial;
				} else {
					star.material = untakenMaterial;
				}
			}
		}
	}
}
