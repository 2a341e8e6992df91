// The start's menu scenes: the level download, and the main menu with the GUI that stays across
// loads, its camera, panel manager and panels.
using UnityEngine;

public static partial class Game {
	/// <summary>
	/// The first scene: the loader with its progress bar and two labels, plus one object each for
	/// the purchase, ad and sharing scripts, made here once.
	/// </summary>
	static void Loader() {
		GameObject go = Obj("Loader");
		Loader loader = go.AddComponent<Loader>();
		loader.bar = Obj("Bar", go).AddComponent<UIProgressBar>();
		loader.text = Label(go, "Text", "");
		loader.message = Label(go, "Message", "Check your internet connection");
		Obj("AndroidInApp").AddComponent<AndroidInApp>();
		Obj("AndroidAdMob").AddComponent<AndroidAdMob>();
		Obj("Facebook").AddComponent<Facebook>();
		Obj("FullScreenAd").AddComponent<FullScreenAd>();
		Obj("AppleStoreKit").AddComponent<AppleStoreKit>();
	}

	static void MainMenu() {
		// The GUI comes first, so that a second copy of it goes before anything else wakes.
		Gui();
		// The camera stands 4 m back and 1 m up; the menu bike is its child at (0, -0.5, 3), so it
		// stays 3 m in front of the camera.
		GameObject camera = Obj("Main Camera", null, 0, 1, -4);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject bike = Obj("MenuBike", camera, 0, -0.5f, 3);
		Animate(bike, "idle", "look around");
		// With gravity off, the animated bike does not fall out of view.
		bike.AddComponent<Rigidbody>().useGravity = false;
		bike.AddComponent<AnimatedRider>();
		bike.AddComponent<InputRotation>();
		Obj("MenuController").AddComponent<MenuController>().music = Clip("menu music", 60);
		Obj("MainSceneEvent").AddComponent<MainSceneEvent>();
		Obj("OpenFeintController").AddComponent<OpenFeintController>();
	}

	/// <summary>
	/// Builds the whole GUI tree: a Gui root, an orthographic camera, a panel manager, and a
	/// Dialogs object that holds the dialog scripts while their panels stay under the manager.
	/// </summary>
	static void Gui() {
		GameObject root = Obj("Gui");
		Gui gui = root.AddComponent<Gui>();
		Camera camera = Obj("GuiCamera", root, 0, 1000, 0).AddComponent<Camera>();
		camera.orthographic = true;
		// An orthographic size of 2.4 is half the visible height, so local y runs from -2.4 to
		// 2.4; the offsets below, from -2 to 2.2, stay inside it.
		camera.orthographicSize = 2.4f;
		gui.guiCamera = camera;
		// The panels sit 1 m in front of the GUI camera at the same height, so the local x and y
		// given to Label and Button act as screen positions.
		UIPanelManager manager = Obj("Panels", root, 0, 1000, 1).AddComponent<UIPanelManager>();
		GameObject dialogs = Obj("Dialogs", root);

		UIPanel main = Panel(manager, "MainMenu");
		// The main column steps down by 0.5, from y = 1.5 to -1.5; the corner buttons stand at x =
		// ±2, y = -2.
		Own<PlayButton>(main, "Play", "Play", 0, 1.5f);
		// The third name is the panel to bring in and must equal a name given to Panel below, as
		// "GMG" does for the More games button.
		Change(main, "Options", "Options", "Options", 0, 1);
		Change(main, "Info", "Info", "Info", 0, 0.5f);
		Change(main, "GetMoreGames", "More games", "GMG", 0, 0).gameObject.AddComponent<GetMoreGamesButton>();
		Own<OpenFeintLauncher>(main, "Scores", "Scores", 0, -0.5f);
		Own<ShowLeaderBoard>(main, "Leaderboard", "Leaderboard", 0, -1);
		Own<EscapeQuit>(main, "Quit", "Quit", 0, -1.5f);
		Own<FullGameButtonMainMenu>(main, "FullGame", "Full game", 2, -2);
		Own<FaceBookButton>(main, "Facebook", "Facebook", -2, -2);
		Label(main, "Banner", "Advertisement", 2, 2.2f).gameObject.AddComponent<DemoContainer>();
		Label(main, "FullVersion", "Full version", -2, 2.2f).gameObject.AddComponent<NotBillingObject>();

		UIPanel packages = Panel(manager, "Packages");
		// Next and Prev call the controller's methods of those names; the package buttons are
		// copies of the source.
		PackagesController packagesController = packages.gameObject.AddComponent<PackagesController>();
		packagesController.nextButton = Button(packages, "Next", ">", packagesController, "Next", 3, -2);
		packagesController.prevButton = Button(packages, "Prev", "<", packagesController, "Prev", -3, -2);
		// The same name as the prefab bound in Register, which is built by PackageButton below.
		packagesController.packageButtonSource = Prefab<UIButton>("PackageButton");
		Back<EscapeBack>(packages);

		UIPanel levels = Panel(manager, "Levels");
		LevelsController levelsController = levels.gameObject.AddComponent<LevelsController>();
		levelsController.nextButton = Button(levels, "Next", ">", levelsController, "Next", 3, -2);
		levelsController.prevButton = Button(levels, "Prev", "<", levelsController, "Prev", -3, -2);
		levelsController.levelButtonSource = Prefab<UIButton>("LevelButton");
		Own<FullGameButton>(levels, "FullGame", "Full game", 2, -2);
		Back<EscapeBackLevels>(levels);

		UIPanel options = Panel(manager, "Options");
		OptionsController optionsController = options.gameObject.AddComponent<OptionsController>();
		// Each toggle calls the named OptionsController method; only Controls gets its own states,
		// Tilt then Buttons, while the others keep the toggle's default states.
		optionsController.controls = Toggle(options, "Controls", optionsController, "ControlsTaped", 1.5f, "Tilt", "Buttons");
		optionsController.effects = Toggle(options, "Effects", optionsController, "EffectsTaped", 1);
		optionsController.music = Toggle(options, "Music", optionsController, "MusicTapped", 0.5f);
		optionsController.facebookLabel = Label(options, "FacebookLabel", "Facebook", -1, 0).gameObject;
		optionsController.facebook = Toggle(options, "Facebook", optionsController, "FacebookTapped", 0);
		Button(options, "Erase", "Erase progress", optionsController, "EraseProgress", 0, -0.5f);
		Button(options, "Unlock", "Unlock all levels", optionsController, "UnlockAllLevels", 0, -1);
		Button(options, "Restore", "Restore purchases", optionsController, "RestoreTransactions", 0, -1.5f).gameObject.AddComponent<BillingObject>();
		Back<EscapeBackOptions>(options);

		UIPanel info = Panel(manager, "Info");
		info.gameObject.AddComponent<SysInfo>();
		Back<EscapeBackInfo>(info);

		UIPanel gmg = Panel(manager, "GMG");
		// The first two get an androidID; the third runs openRevmobGMG instead of Execute.
		Own<GameLinkButton>(gmg, "Racing", "Racing", 0, 1).androidID = "com.example.racing";
		Own<GameLinkButton>(gmg, "Puzzle", "Puzzle", 0, 0.5f).androidID = "com.example.puzzle";
		Own<GameLinkButton>(gmg, "MoreApps", "More apps", 0, 0, "openRevmobGMG");
		Back<EscapeBackGMG>(gmg);

		// The dialog scripts live on Dialogs, but their panels are children of the manager like
		// every other panel.
		ChoiseControl choice = dialogs.AddComponent<ChoiseControl>();
		choice.panel = Panel(manager, "ChoiseControl");
		Label(choice.panel, "Title", "Choose your controls", 0, 1);
		Button(choice.panel, "Tilt", "Tilt", choice, "Tilt", -1, 0);
		Button(choice.panel, "Buttons", "Buttons", choice, "Buttons", 1, 0);
		Back<EscapeBackChoiseControl>(choice.panel);

		// Rate us gets EscapeBack, but it has no back button.
		choice.panelRateUs = Panel(manager, "RateUs");
		Label(choice.panelRateUs, "Title", "Do you like the game? Rate it!", 0, 1);
		Button(choice.panelRateUs, "RateNow", "Rate now", choice, "RateNow", 0, 0.5f);
		Button(choice.panelRateUs, "NotNow", "Not now", choice, "DoNotRate", 0, 0);
		Button(choice.panelRateUs, "Never", "Never", choice, "DoNotRateAgain", 0, -0.5f);
		choice.panelRateUs.gameObject.AddComponent<EscapeBack>();

		UIPanel callForAction = Panel(manager, "CallForAction");
		callForAction.gameObject.AddComponent<CallForAction>().panel = callForAction;
		Label(callForAction, "Title", "Get the full game with all the levels!", 0, 1);
		Own<FullGameButton>(callForAction, "FullGame", "Full game", 0, 0);
		Back<EscapeBack>(callForAction);

		// The waiting panel has no script, only its title.
		Label(Panel(manager, "Waiting"), "Title", "Please wait...");

		YesNoPanel yesNo = dialogs.AddComponent<YesNoPanel>();
		yesNo.panel = Panel(manager, "YesNo");
		yesNo.text = Label(yesNo.panel, "Question", "", 0, 1);
		// Yes and No stand side by side at x = -1 and 1, below the question at y = 1.
		Button(yesNo.panel, "Yes", "Yes", yesNo, "Yes", -1, 0);
		Button(yesNo.panel, "No", "No", yesNo, "No", 1, 0);

		MessageBox messageBox = dialogs.AddComponent<MessageBox>();
		messageBox.panel = Panel(manager, "MessageBox");
		messageBox.text = Label(messageBox.panel, "Message", "", 0, 1);
		// The single OK button sits at the centre and calls ButtonPressed.
		messageBox.button = Button(messageBox.panel, "Button", "OK", messageBox, "ButtonPressed");

		ImageQuestion imageQuestion = dialogs.AddComponent<ImageQuestion>();
		imageQuestion.panel = Panel(manager, "ImageQuestion");
		imageQuestion.text = Label(imageQuestion.panel, "Question", "", 0, 1.5f);
		imageQuestion.image = Image(Obj("Image", imageQuestion.panel));
		Button(imageQuestion.panel, "Yes", "Yes", imageQuestion, "Yes", -1, -1.5f);
		Button(imageQuestion.panel, "No", "No", imageQuestion, "No", 1, -1.5f);

		UIPanel adPanel = Panel(manager, "Ad");
		UIAd ad = adPanel.gameObject.AddComponent<UIAd>();
		ad.panel = adPanel;
		ad.title = Label(adPanel, "Title", "", 0, 1.5f);
		ad.image = Image(Obj("Image", adPanel));
		Button(adPanel, "Open", "Open", ad, "Open", -2, -1.5f);
		Button(adPanel, "NoThanks", "No thanks", ad, "NoThanks", 0, -1.5f);
		Button(adPanel, "Cancel", "Cancel", ad, "Cancel", 2, -1.5f);
		// One ad panel serves both the Gui and the control choice dialog.
		gui.ad = choice.ad = ad;

		// The race panels are built here too, under the same manager, so the level scenes, which
		// build no GUI, use this one.
		RaceGui(gui, manager);
		// The source is the Notification prefab, built in Race.
		gui.textSource = Prefab<SpriteText>("Notification");
	}

	/// <summary>
	/// A panel with its texts translated, and keys to move over its controls on an Xperia Play.
	/// </summary>
	static UIPanel Panel(UIPanelManager manager, string name, bool keys = true) {
		// Localized goes on every panel; keys = false leaves out XPPanel, and only the race's Game
		// panel is built that way.
		UIPanel panel = Obj(name, manager).AddComponent<UIPanel>();
		panel.gameObject.AddComponent<Localized>();
		if (keys) panel.gameObject.AddComponent<XPPanel>().selectClip = Clip("select");
		return panel;
	}

	/// <summary>
	/// x and y are local to the parent, so under a panel they are offsets on the GUI plane.
	/// </summary>
	static SpriteText Label(Object parent, string name, string text, float x = 0, float y = 0) {
		SpriteText label = Obj(name, parent, x, y).AddComponent<SpriteText>();
		label.Text = text;
		return label;
	}

	/// <summary>
	/// Any UIButton kind, with a SpriteText on the same object; the button calls method by name on
	/// target, which may be null here and set later, as Own and Change do.
	/// </summary>
	static T Button<T>(Object parent, string name, string text, MonoBehaviour target, string method, float x, float y) where T : UIButton {
		GameObject go = Obj(name, parent, x, y);
		T button = go.AddComponent<T>();
		button.spriteText = go.AddComponent<SpriteText>();
		button.Text = text;
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	static UIButton Button(Object parent, string name, string text, MonoBehaviour target, string method, float x = 0, float y = 0) {
		return Button<UIButton>(parent, name, text, target, method, x, y);
	}

	/// <summary>
	/// A button that runs a method of its own script T.
	/// </summary>
	static T Own<T>(Object parent, string name, string text, float x, float y, string method = "Execute") where T : MonoBehaviour {
		// The button is made with no target, because its script can only be added once the
		// button's object exists.
		UIButton button = Button(parent, name, text, null, method, x, y);
		T script = button.gameObject.AddComponent<T>();
		button.scriptWithMethodToInvoke = script;
		return script;
	}

	/// <summary>
	/// A main menu button that brings in its panel, tracked by ButtonTrack.
	/// </summary>
	static UIBtnChangePanel Change(Object parent, string name, string text, string panel, float x, float y) {
		// ButtonTrack, not the button itself, receives Execute.
		UIBtnChangePanel button = Button<UIBtnChangePanel>(parent, name, text, null, "Execute", x, y);
		button.panel = panel;
		button.scriptWithMethodToInvoke = button.gameObject.AddComponent<ButtonTrack>();
		return button;
	}

	/// <summary>
	/// The screen's Escape script T, and its back button that moves back through it.
	/// </summary>
	static void Back<T>(UIPanelBase panel) where T : MonoBehaviour {
		// The Escape script goes on the panel and is also the back button's target, so the key and
		// the button run the same Execute; the button sits at the top left, x = -3, y = 2.
		Button<UIBtnChangePanel>(panel, "Back", "Back", panel.gameObject.AddComponent<T>(), "Execute", -3, 2);
	}

	static UIStateToggleBtn Toggle(Object parent, string name, MonoBehaviour target, string method, float y, params string[] states) {
		// The toggle's text is its name; all toggles stand at x = 0.
		UIStateToggleBtn toggle = Button<UIStateToggleBtn>(parent, name, name, target, method, 0, y);
		if (states.Length > 0) toggle.states = states;
		return toggle;
	}

	static GameObject PackageButton() {
		// Built with no parent, as a prefab; the button calls OnPressed on its own PackageButton
		// script, and the lock label is its child.
		PackageButton script = Own<PackageButton>(null, "PackageButton", "", 0, 0, "OnPressed");
		script.lockObject = Label(script, "Lock", "locked").gameObject;
		return script.gameObject;
	}

	static GameObject LevelButton() {
		LevelButton script = Own<LevelButton>(null, "LevelButton", "", 0, 0, "OnPressed");
		script.lockObject = Label(script, "Lock", "locked").gameObject;
		// The two materials are for a taken and an untaken star.
		script.takenMaterial = new Material { name = "star" };
		script.untakenMaterial = new Material { name = "no star" };
		script.stars = new Renderer[3];
		// Three star renderers under the button, at x = -10, 0 and 10, all at y = -15.
		for (int i = 0; i < 3; i++) script.stars[i] = Image(Obj("Star", script, i * 10 - 10, -15));
		return script.gameObject;
	}
}
