// The start's race: the GUI's race panels, the level scene built for each level name, and the
// prefabs that the race loads.
using UnityEngine;

public static partial class Game {
	/// <summary>
	/// Adds the race panels to the menu's manager and hands their GuiGame, fail and finish scripts
	/// to the Gui.
	/// </summary>
	static void RaceGui(Gui gui, UIPanelManager manager) {
		UIPanel game = Panel(manager, "Game", false);
		GuiGame guiGame = game.gameObject.AddComponent<GuiGame>();
		guiGame.panel = game;
		guiGame.timeText = Obj("Time", game, 0, 2).AddComponent<TextMesh>();
		// Both control sets are built: with tilt true, ButtonsUI gets the lean buttons, while
		// TiltUI gets only gas, jump and brake; ui starts on ButtonsUI.
		guiGame.buttonsUI = Controls(game, "ButtonsUI", true);
		guiGame.accelerationUI = Controls(game, "TiltUI", false);
		guiGame.ui = guiGame.buttonsUI;
		guiGame.flashSource = Prefab<Flash>("Flash");
		guiGame.flashClip = Clip("camera flash");
		guiGame.screenshortButton = Button(game, "Screenshot", "Screenshot", guiGame, "Screenshort", 3, 2);
		Button(game, "Pause", "Pause", guiGame, "Pause", -3, 2);
		Label(game, "Note", "Hold the right buttons to drive and to jump", 0, 1).gameObject.AddComponent<Note>();
		Label(game, "Note", "The left buttons lean the rider", 0, 0.5f).gameObject.AddComponent<Note>();
		gui.guiGame = guiGame;

		UIPanel pause = Panel(manager, "GamePause");
		pause.gameObject.AddComponent<GuiPause>();
		// Each pause button is a MessageSender whose methodName is its own label: Continue at y =
		// 1, Restart at 0, Exit at -1.
		string[] pauseButtons = { "Continue", "Restart", "Exit" };
		for (int i = 0; i < pauseButtons.Length; i++) {
			MessageSender sender = Own<MessageSender>(pause, pauseButtons[i], pauseButtons[i], 0, 1 - i);
			sender.methodName = pauseButtons[i];
		}

		// Panel added a UIPanel to this object, so casting the UIPanelBase found on it back to
		// UIPanel holds.
		gui.fail = Panel(manager, "Fail").gameObject.AddComponent<ControllerFail>();
		gui.fail.panel = (UIPanel) gui.fail.GetComponent<UIPanelBase>();
		gui.fail.music = Clip("fail music", 30);
		gui.fail.crowd = Clips("crowd sighs");
		gui.fail.restartButton = Button(gui.fail, "Restart", "Restart", gui.fail, "Restart", 0, 1);
		Button(gui.fail, "StartOver", "Start over", gui.fail, "StartOver", 0, 0);
		Button(gui.fail, "Exit", "Exit", gui.fail, "Exit", 0, -1);

		// Finish is built like Fail, except that Next takes the top place, where Fail has Restart.
		gui.finish = Panel(manager, "Finish").gameObject.AddComponent<ControllerFinish>();
		gui.finish.panel = (UIPanel) gui.finish.GetComponent<UIPanelBase>();
		gui.finish.music = Clip("finish music", 30);
		gui.finish.crowd = Clips("crowd cheers");
		Button(gui.finish, "Next", "Next", gui.finish, "Next", 0, 1);
		Button(gui.finish, "Restart", "Restart", gui.finish, "Restart", 0, 0);
		Button(gui.finish, "Exit", "Exit", gui.finish, "Exit", 0, -1);
	}

	/// <summary>
	/// The touch buttons: boxes in front of the GUI camera, at the screen's corners.
	/// </summary>
	static ControllerUI Controls(UIPanel game, string name, bool tilt) {
		// Gas and Jump stand on the right edge at x = 3.2, with Brake beside them at 1.6; with
		// tilt set, Left and Right fill the bottom left.
		ControllerUI ui = Obj(name, game).AddComponent<ControllerUI>();
		ui.throttleButton = TouchButton(ui, "Gas", 3.2f, -1.8f);
		ui.jumpButton = TouchButton(ui, "Jump", 3.2f, -0.6f);
		ui.dragButton = TouchButton(ui, "Brake", 1.6f, -1.8f);
		if (tilt) {
			ui.tiltLeftButton = TouchButton(ui, "Left", -3.2f, -1.8f);
			ui.tiltRightButton = TouchButton(ui, "Right", -1.6f, -1.8f);
		}
		return ui;
	}

	static Collider TouchButton(ControllerUI ui, string name, float x, float y) {
		// A trigger box of 1.2 × 1 × 0.5 on a label, so each touch area has a collider and shows
		// its name.
		return Box(Label(ui, name, name, x, y).gameObject, 1.2f, 1, 0.5f, true);
	}

	/// <summary>
	/// The level: the track runs along z, with a drop of 12 m at z = 110 before the finish.
	/// </summary>
	static void Level() {
		GameObject camera = Obj("Main Camera", null, 5, 2, -4);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// Ground spans z = -20 to 110 with its top at y = 0; Lower ground spans z = 110 to 250
		// with its top at y = -12.
		Box(Obj("Ground", null, 0, -0.5f, 45), 10, 1, 130);
		Box(Obj("Lower ground", null, 0, -12.5f, 180), 10, 1, 140);

		PointStart start = Obj("PointStart").AddComponent<PointStart>();
		Box(start.gameObject, 10, 10, 0.5f, true);
		// The rider starts 4 m behind the start trigger and 0.6 m up, so the clock starts only
		// once the bike moves across the line.
		start.riderPosition = Obj("RiderPosition", start, 0, 0.6f, -4).transform;

		// Two bonuses, 1 m up, at z = 15 and 30, each with its own trigger box and sparks.
		foreach (float z in new[] { 15f, 30f }) {
			Bonus bonus = Obj("Bonus", null, 0, 1, z).AddComponent<Bonus>();
			Box(bonus.gameObject, 1, 1, 1, true);
			Image(bonus.gameObject);
			bonus.clip = Clip("bonus");
			bonus.emitterSource = Prefab<ParticleEmitter>("Sparks");
		}
		// The name "Checkpoint 1" is what Checkpoint compares with the saved checkpoint name, so
		// after a restore this one does not save again.
		Box(Obj("Checkpoint 1", null, 0, 0, 45).AddComponent<Checkpoint>().gameObject, 10, 10, 0.5f, true);

		Destroyable crate = Obj("Crate", null, 0, 0.5f, 90).AddComponent<Destroyable>();
		crate.gameObject.AddComponent<Rigidbody>();
		Box(crate.gameObject, 1, 1, 1);
		crate.emitters = new[] { Prefab<ParticleEmitter>("Debris") };
		crate.dieClips = Clips("crate breaks");
		// The crate trigger is 4 m before the crate at z = 90, and the crate is set as its target.
		DestroyableTrigger crateTrigger = Obj("CrateTrigger", null, 0, 0, 86).AddComponent<DestroyableTrigger>();
		Box(crateTrigger.gameObject, 10, 10, 0.5f, true);
		crateTrigger.target = crate;

		// The barrel waits at the foot of the drop, under the bike's flight.
		Explosive barrel = Obj("Barrel", null, 0, -11.5f, 114).AddComponent<Explosive>();
		barrel.gameObject.AddComponent<Rigidbody>();
		Box(barrel.gameObject, 0.8f, 1, 0.8f);
		barrel.emitterSource = Prefab<ParticleEmitter>("Explosion");
		barrel.clips = Clips("explosion");
		// The activator at z = 100 is crossed 10 m before the drop edge and 14 m before the
		// barrel.
		ExplosiveActivator activator = Obj("BarrelActivator", null, 0, 0, 100).AddComponent<ExplosiveActivator>();
		Box(activator.gameObject, 10, 10, 0.5f, true);
		activator.target = barrel;

		// The finish stands on the lower ground, at y = -12 and z = 200; its AnimationTrigger is
		// 10 m earlier, at z = 190.
		PointFinish finish = Obj("PointFinish", null, 0, -12, 200).AddComponent<PointFinish>();
		Box(finish.gameObject, 10, 10, 0.5f, true);
		finish.line = Obj("Line", finish).transform;
		finish.girlPosition = Obj("GirlPosition", finish, 3, 0, 2).transform;
		finish.animationTrigger = Obj("AnimationTrigger", null, 0, -12, 190).AddComponent<AnimationTrigger>();
		Box(finish.animationTrigger.gameObject, 10, 10, 0.5f, true);

		// The dashboard stands 5 m past the finish and 3 m above the lower ground.
		Dashboard dashboard = Obj("Dashboard", null, -3, -9, 205).AddComponent<Dashboard>();
		dashboard.construction = Image(dashboard.gameObject);
		dashboard.timeValueText = Obj("Time", dashboard, 0, 1).AddComponent<TextMesh>();
		dashboard.pointsValueText = Obj("Points", dashboard, 0, 0).AddComponent<TextMesh>();
		dashboard.deltaText = Obj("Delta", dashboard, 0, -1).AddComponent<TextMesh>();

		Obj("Controller").AddComponent<Controller>().music = Clip("race music", 60);
		// The LevelLabel sits 2 m above the GUI camera's height of 1000.
		Obj("LevelLabel", null, 0, 1002).AddComponent<SpriteText>().gameObject.AddComponent<LevelLabel>();
	}

	/// <summary>
	/// A 150 kg bike with a 1.2 m long box; the wheels sit 0.6 m before and behind its centre, and
	/// only the rear one goes to Bike and Engine.
	/// </summary>
	static GameObject RiderBike() {
		GameObject go = Obj("RiderBike");
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = 150;
		Box(go, 0.3f, 0.4f, 1.2f);
		Rigidbody rear = Wheel(go, "RearWheel", -0.6f);
		Wheel(go, "FrontWheel", 0.6f);
		go.AddComponent<Bike>().rearWheel = rear;
		Engine engine = go.AddComponent<Engine>();
		engine.wheel = rear;
		engine.gears = Clips("engine gear 1", "engine gear 2", "engine gear 3");
		engine.switchGear = Clip("gear switch");
		go.AddComponent<RotationDetector>();
		go.AddComponent<Hit>().hit = Clips("hit", "hit hard");
		go.AddComponent<InertiaTensor>().inertiaTensor = new Vector3(30, 30, 30);

		// The seat and the rider share one point; the hinge ties the rider to the seat, with the
		// bike body as the connected body, turning about x, the same axis that Rider's lean
		// drives.
		GameObject seat = Obj("Seat", go, 0, 0.5f, -0.1f);
		Rider rider = Obj("Rider", go, 0, 0.5f, -0.1f).AddComponent<Rider>();
		rider.root = rider.gameObject.AddComponent<Rigidbody>();
		Box(rider.gameObject, 0.3f, 0.6f, 0.3f);
		Joint(rider.gameObject, seat.transform, body);
		// The neck and the head share a point 0.45 m above the rider; the head's box is the
		// collider that Rider checks in collisions to decide a fall.
		GameObject neck = Obj("Neck", rider, 0, 0.45f, 0);
		GameObject head = Obj("Head", rider, 0, 0.45f, 0);
		rider.head = Box(head, 0.25f, 0.25f, 0.25f);
		Joint(head, neck.transform, rider.root);
		return go;
	}

	static Rigidbody Wheel(GameObject bike, string name, float z) {
		GameObject wheel = Obj(name, bike, 0, -0.3f, z);
		// The box is 0.6 m tall, which matches the default 0.3 m radius that Bike uses for its
		// ground ray and wheel spin.
		Box(wheel, 0.2f, 0.6f, 0.6f);
		return wheel.AddComponent<Rigidbody>();
	}

	static void Joint(GameObject go, Transform target, Rigidbody connectedBody) {
		HingeJointCreator joint = go.AddComponent<HingeJointCreator>();
		joint.targetTransform = target;
		joint.connectedBody = connectedBody;
		joint.axis = Vector3.right;
	}

	static GameObject Girl() {
		GameObject go = Obj("Girl");
		// Three animation states, each 5 s long, and one cheer clip.
		Animate(go, "stand", "start", "glade");
		go.AddComponent<Girl>().clips = Clips("girl cheers");
		return go;
	}

	static GameObject Notification() {
		SpriteText text = Obj("Notification", null, 0, 1001).AddComponent<SpriteText>();
		Image(text.gameObject);
		// The notification text fades through GuiFadeText.
		text.gameObject.AddComponent<GuiFadeText>();
		return text.gameObject;
	}

	static GameObject Flash() {
		GameObject go = Obj("Flash");
		Image(go, "flash");
		go.AddComponent<Flash>();
		return go;
	}
}
