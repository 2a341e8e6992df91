/*
 * Builds a paged grid of level buttons, 4 columns by 3 rows, for App.CurrentPackage, and handles
 * presses on them. Each rebuild destroys the old LevelButton children, creates up to 12 new ones
 * for the current page, and then sends OnButtonChanged to this object. LevelButton forwards its
 * press here through SendMessageUpwards. The handler then chooses between a purchase prompt, the
 * CallForAction panel, or loading the level.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour {
	const int cols = 4;
	const int rows = 3;	
	const int cells = cols*rows;

	public UIButton nextButton;
	public UIButton prevButton;
	public UIButton levelButtonSource;

	int pagesCount {
		get {
			// The page count rounds up, so 13 levels give 2 pages.
			return Mathf.CeilToInt(1f * App.CurrentPackage.levels.Length / cells);
		}
	}

	int page = 0;
	
	protected void Start () {
		useGUILayout = false;
	}

	protected void Update () {
	}

	protected void OnEnable () {
		// The rebuild runs a tenth of a second after enabling instead of inline.
		Invoke("updateLevelButtons", 0.1f);
	}

	protected void OnDisable () {
	}

	void updateLevelButtons() {
		
		foreach (var levelButton in GetComponentsInChildren<LevelButton>()) {
			Destroy(levelButton.gameObject);
		}

		prevButton.controlIsEnabled = page > 0;
		// Prev is enabled only after the first page and Next only before the last; with 13 levels,
		// page 0 enables only Next.
		nextButton.controlIsEnabled = page < pagesCount-1;

		int index = 0;
		Vector2 step = new Vector2(60, 40);
		
		print ("Passed level = " + App.CurrentPackage.PassedLevel);

		// The loop stops at the end of the levels or after 12 cells, so page 1 of 13 levels gets
		// one button.
		while (page*cells + index < App.CurrentPackage.levels.Length && index < cells) {
			int col = index % cols;
			int row = index / cols;
			
			UIButton button = (UIButton) Instantiate(levelButtonSource);
			button.transform.parent = transform;
			// Cells are 60 by 40 apart and centred: x runs -90, -30, 30, 90 across the columns and
			// y runs 40, 0, -40 down the rows.
			button.transform.localPosition = new Vector3(step.x * -3 / 2+col*step.x, step.y * 2 / 2 - row*step.y, 0);
			
			LevelButton levelButton = button.GetComponent<LevelButton>();
			levelButton.levelIndex = page*cells+index;
			
			button.Text = (levelButton.levelIndex+1).ToString();
			
			// The next unpassed level is shown red. Later levels are gray and, outside the demo
			// build, also disabled with no method to invoke.
			if (App.CurrentPackage.PassedLevel+1 == levelButton.levelIndex) {
				button.spriteText.SetColor(Color.red);
			}
			else if (App.CurrentPackage.PassedLevel < levelButton.levelIndex) {
				button.spriteText.SetColor(Color.gray);
				if (!ProductInfo.Instance.isDemo) {
					button.methodToInvoke = null;
					button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
			}
			index++;
		}

		gameObject.SendMessage("OnButtonChanged", SendMessageOptions.DontRequireReceiver);
	}
	
	protected void LevelButtonPressed(LevelButton button) {
		print ("Level button pressed " + button.levelIndex);
		GoogleAnaylitcs.trackButtonEvent("level " + (button.levelIndex+1) + " pressed", "0");
		
		// In a billing build, levels past the demo count of an unbought pack ask to buy it. On
		// yes, the Waiting panel is shown while IABAndroid handles the purchase, and AndroidInApp
		// reacts to the outcome.
		if (ProductInfo.Instance.isBilling && !App.CurrentPackage.Purchased && button.levelIndex >= App.CurrentPackage.demoLevelCount) {
			YesNoPanel.Find().Quest("Do you want to unlock the full version?", res => {
				if (res) {
					UIPanelManager.instance.BringIn("Waiting");
					IABAndroid.purchaseProduct(App.CurrentPackage.androidID);
				}
			});
		} else if (!ProductInfo.Instance.isBilling && ProductInfo.Instance.isDemo && button.levelIndex >= App.CurrentPackage.demoLevelCount+1) {
			// A non-billing demo build shows CallForAction only from index demoLevelCount+1
			// onward, one level later than the billing check.
			UIPanelManager.instance.BringIn("CallForAction");
		} else {
			// Otherwise a level loads only if it is at most one past PassedLevel.
			if (App.CurrentPackage.PassedLevel+1 >= button.levelIndex) {
				App.LoadLevel(button.levelIndex);
			}
		}
	}
	
	protected void Next() {
		if (page < pagesCount-1) {
			page++;
			updateLevelButtons();
		}
	}

	protected void Prev() {
		if (page > 0) {
			page--;
			updateLevelButtons();
		}
	}
}
