/*
 * Persistent GUI root that listens for game-flow messages on Messenger and switches UIPanelManager
 * panels in response. The first instance becomes Gui.instance and survives scene loads, while
 * later copies destroy themselves at once. Fail and Finished messages hand their payload to the
 * matching controller before its panel is shown and its start method runs.
 */
using UnityEngine;

public class Gui : MonoBehaviour {
	public static Gui instance;
	public Camera guiCamera;
	public GuiGame guiGame;
	public ControllerFail fail;
	public ControllerFinish finish;
	public SpriteText textSource;
	public UIAd ad;

	protected void Awake() {
		if (!instance) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(this);
		} else {
			DestroyImmediate(gameObject);
		}
	}

	protected void Start () {
	}

	protected void OnEnable() {
		Messenger<Controller>.AddListener("ControllerStart", controllerStart);
		Messenger<Transform>.AddListener("Fail", onFail);
		Messenger<Bike>.AddListener("Finished", onFinished);
		Messenger.AddListener("MainScene", onMainScene);
		Messenger<string>.AddListener("Notification", showNotification);
	}

	protected void OnDisable() {
		Messenger<Controller>.RemoveListener("ControllerStart", controllerStart);
		Messenger<Transform>.RemoveListener("Fail", onFail);
		Messenger<Bike>.RemoveListener("Finished", onFinished);
		Messenger.RemoveListener ("MainScene", onMainScene);
		Messenger<string>.RemoveListener("Notification", showNotification);
	}

	void controllerStart(Controller controller) {
		guiGame.controller = controller;
		UIPanelManager.instance.BringInImmediate("Game");
	}

	void onFail(Transform target) {
		fail.target = target;
		UIPanelManager.instance.BringInImmediate(fail.panel);
		fail.StartFail();
	}

	void onFinished(Bike bike) {
		finish.bike = bike;
		UIPanelManager.instance.BringInImmediate(finish.panel);
		finish.StartFinish();
	}

	void onMainScene() {
		UIPanelManager.instance.BringIn("MainMenu");
	}

	void showNotification(string message) {
		SpriteText text = (SpriteText) Instantiate(textSource);
		text.Text = message;
		text.transform.parent = transform;
		// After reparenting, the clone's world position from instantiation is reused as its local
		// position under this object.
		text.transform.localPosition = text.transform.position;
	}
}
