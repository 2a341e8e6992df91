using UnityEngine;

/// <summary>
/// Persistent game state: the gamepad, the chosen pack and level, the deaths, and the loads
/// between the levels and the main menu.
/// </summary>
public class App : MonoBehaviour {
	public static Gamepad mController = new Gamepad();
	public static int CurrentPackageIndex;
	public static int CurrentLevelIndex;
	public static int numberOfDeath;
	public static int numberOfDeathInLevel;
	public static bool showCallForAction;
	public static bool showPurchase;
	static App sharedApp;

	public static App SharedApp {
		get {
			if (!sharedApp) {
				GameObject go = new GameObject("App");
				sharedApp = go.AddComponent<App>();
				DontDestroyOnLoad(go);
			}
			return sharedApp;
		}
	}

	public static PackageInfo CurrentPackage {
		get { return ProductInfo.Instance.packages[CurrentPackageIndex]; }
	}

	public static LevelInfo CurrentLevel {
		get { return CurrentPackage.levels[CurrentLevelIndex]; }
	}

	public static void LoadLevel(int index) {
		CurrentLevelIndex = index;
		numberOfDeathInLevel = 0;
		Application.LoadLevel(CurrentLevel.name);
	}

	public static void ReloadLevel() {
		Application.LoadLevel(Application.loadedLevel);
	}

	public static void LoadMainMenu() {
		Application.LoadLevel(ProductInfo.Instance.mainScene);
	}

	/// <summary>
	/// Past the demo levels of a pack not bought, the main menu asks to buy it (or, in a demo build,
	/// calls for the full game) instead; with no next level in the pack it is the main menu too.
	/// </summary>
	public static void LoadNextLevel() {
		int next = CurrentLevelIndex + 1;
		PackageInfo package = CurrentPackage;
		if (next >= package.levels.Length || package.levels[next].IsFake()) {
			LoadMainMenu();
		} else if (ProductInfo.Instance.isBilling && !package.Purchased && next >= package.demoLevelCount) {
			showPurchase = true;
			LoadMainMenu();
		} else if (!ProductInfo.Instance.isBilling && ProductInfo.Instance.isDemo && next >= package.demoLevelCount + 1) {
			showCallForAction = true;
			LoadMainMenu();
		} else {
			LoadLevel(next);
		}
	}

	/// <summary>
	/// Keeps the result, opens the levels after this one (level 0 is the tutorial) and reports the
	/// score.
	/// </summary>
	public void FinishCurrentLevel(int points, float time, int bonusCount, int takenBonusCount) {
		CurrentLevel.Pass(time, points, bonusCount, takenBonusCount);
		if (CurrentLevelIndex > CurrentPackage.PassedLevel) CurrentPackage.PassedLevel = CurrentLevelIndex;
		if (OpenFeintController.Instance) OpenFeintController.Instance.ReportScore(points);
	}
}
