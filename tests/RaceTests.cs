// The race jobs, from the start's scenes with typed commands.
using UnityEngine;
using Xunit;

public class RaceTests {
	/// <summary>
	/// Looked up on each use because every scene load makes new objects; a kept reference would
	/// point at the previous level's bike.
	/// </summary>
	static Bike bike { get { return (Bike) Object.FindObjectOfType(typeof(Bike)); } }
	static Rider rider { get { return (Rider) Object.FindObjectOfType(typeof(Rider)); } }

	/// <summary>
	/// Moves only the bike, to the track centre at the given height and distance.
	/// </summary>
	static void place(float y, float z) {
		bike.transform.position = new Vector3(0, y, z);
		// Zeroing the velocity makes the bike start from rest at the new spot instead of keeping
		// its old speed.
		bike.rigidbody.velocity = Vector3.zero;
	}

	[Fact]
	public void TheLevelShowsItsNumberTheClockRunsFromTheStartLineAndTheCameraFollowsTheBike() {
		Play.Fresh();
		// Race levels are zero-based indexes into the first pack, so 1 is the level titled "Level
		// 2". Standing still for a second leaves the clock at 0.0 s.
		Assert.Contains("0.0 s", Play.Screen(Play.Race(1, "wait 1")));
		string output = Play.Run(null, "key 3 Space", "screen");
		Assert.Contains("\"Level 2\"", output);
		// Of the 3 s of throttle, only 1 to 2.5 s may be counted; the rest goes to reaching the
		// start line.
		Assert.InRange(Controller.sharedController.distanceTime, 1, 2.5f);
		Assert.Contains("[sound] engine gear 2 (looped)", output);
		Assert.InRange(bike.transform.position.z - Camera.main.transform.position.z, -1, 1);
		Assert.InRange(bike.GetComponent<AudioSource>().pitch, 0.8f, 1.2f);
	}

	[Fact]
	public void KeysTouchesThePadAndTiltDriveBrakeHopAndLean() {
		Play.Fresh();
		Play.Race(0);
		// Runs the ';'-separated commands in the loaded scene and returns throttle, drag and rider
		// tilt. For example, "1 False 0" means full throttle, no brake and an upright rider.
		System.Func<string, string> state = command => {
			Play.Run(null, command.Split(';'));
			return bike.throttle + " " + bike.drag + " " + rider.tilt;
		};
		Assert.Equal("1 False 0", state("key 0.1 Space"));
		Assert.Equal("0 True 0", state("key 0.1 joystick button 0"));
		Assert.Equal("0 False -1", state("key 0.1 LeftArrow"));
		// A touch at x 720 drives, and one at x 240 leans with tilt 1, the opposite of LeftArrow's
		// -1.
		Assert.Equal("1 False 0", state("touch 720 60 0.1"));
		Assert.Equal("0 False 1", state("touch 240 60 0.1"));
		Assert.Equal("0 True 0", state("pad 98 0.1"));
		Assert.Equal("0 False -1", state("pad 21 0.1"));
		// The bike is dropped from 0.6 up and given 0.5 s to settle, so the UpArrow hop starts
		// from the ground.
		place(0.6f, 0);
		Play.Run(null, "wait 0.5", "key 0.1 UpArrow");
		Assert.True(bike.rigidbody.velocity.y > 1);
		// Turning buttons off switches to tilt control, where a device tilt of -0.1 on y leans the
		// rider by 0.5.
		UserPrefs.Buttons = false;
		Assert.Equal("0 False 0.5", state("tilt 0 -0.1 0;wait 0.1"));
	}

	[Fact]
	public void OnTheWayBonusesCountTheCheckpointSavesTheCrateBreaksAndTheDashboardShowsTheRun() {
		Play.Fresh();
		// A stored best of 10 points makes the dashboard show the gain. Two bonuses are worth 50
		// points, shown as 50 with (+40) over the old best.
		App.CurrentPackage.levels[0].Pass(100, 10, 2, 1);
		string output = Play.Race(0, "key 5.6 Space", "screen", "key 3 Space", "screen");
		Assert.Equal(2, Controller.sharedController.distanceBonus);
		Assert.Contains("[sound] bonus\n[particles] Sparks(Clone)", output);
		Assert.Equal("Checkpoint 1", Controller.checkpointInfo.checkpointName);
		Assert.Contains("\"Checkpoint\"", output);
		Assert.Contains("[particles] Debris(Clone)\n[sound] crate breaks", output);
		Assert.Contains("  50\n  (+40)\n", Play.Screen(output));
	}

	[Fact]
	public void TheBarrelBlowsUpWhenHitThrowingTheRiderOffAndAway() {
		Play.Fresh();
		Play.Race(0);
		place(-9, 114);
		// Falling at 10 units per second onto the barrel at this spot makes it blow up on contact.
		bike.rigidbody.velocity = new Vector3(0, -10, 0);
		string output = Play.Run(null, "wait 0.3");
		Assert.Contains("[particles] Explosion(Clone)\n[sound] explosion", output);
		Assert.Contains("[panel] Fail", output);
		// The blast throws the rider's root off at more than 5 units per second.
		Assert.True(rider.root.velocity.magnitude > 5);
	}

	[Fact]
	public void ALoopInTheAirTakesTwoSecondsOffTheTimeAndTheLandingIsHeardAndSetsTheBikeOnTheGround() {
		Play.Fresh();
		Play.Race(0, "key 1.5 Space");
		// The bike is lifted high above the track so that 1.8 s of leaning right turns a full loop
		// before it lands.
		place(40, 60);
		float time = Controller.sharedController.distanceTime;
		Play.Run(null, "key 1.8 RightArrow");
		// The clock must be 1.8 s on with 2 s taken off for the loop, compared to two decimals.
		Assert.Equal(time + 1.8f - 2, Controller.sharedController.distanceTime, 2);
		Assert.Contains("[sound] hit", Play.Run(null, "wait 2.5"));
		Assert.True(bike.grounded);
	}

	[Fact]
	public void OnTheFirstLevelTheTutorialNotesGoAtTheFirstKeyAndOnTheOthersAtOnce() {
		Play.Fresh();
		Assert.Contains("\"Hold the right buttons to drive and to jump\"", Play.Race(0, "wait 1"));
		Assert.DoesNotContain("Hold the right", Play.Run(null, "key 0.1 UpArrow", "screen"));
		Play.Again();
		// On any level but the first, the tutorial note must be gone at once, without a key.
		Assert.DoesNotContain("Hold the right", Play.Race(1));
	}

	[Fact]
	public void CrossingTheFinishKeepsTheResultReportsTheScoreAndNextLoadsTheNextLevel() {
		Play.Fresh();
		Play.Race(1, "key 1.5 Space");
		// The bike is set just before the finish, past the level's bonuses. The level therefore
		// records its 2 bonuses with 0 taken.
		place(-11.4f, 185);
		string output = Play.Run(null, "key 3 Space");
		Assert.Contains("[animation] Girl(Clone) start", output);
		Assert.Contains("[panel] Finish\n[analytics] page /Level2/FinishMenu", output);
		Assert.Contains("[sound] crowd cheers\n[sound] finish music (looped)", output);
		Assert.Contains("[openfeint] score", output);
		LevelInfo level = App.CurrentPackage.levels[1];
		Assert.True(level.Passed && level.BonusCount == 2 && level.TakedBonusCount == 0);
		Assert.Equal(1, App.CurrentPackage.PassedLevel);
		Assert.Contains("[scene] Pack1Level3", Play.Run(null, "tap Next", "wait 0.1"));
	}

	[Fact]
	public void TheRiderFallsWhenHisHeadHitsTheGroundAndRestartsFromTheCheckpointOnlyWhenOneWasSaved() {
		Play.Fresh();
		string output = Play.Race(1, "key 1 RightArrow", "wait 1");
		Assert.Contains("[panel] Fail\n[analytics] page /Level2/FailMenu", output);
		Assert.Contains("[sound] fail music (looped)\n[sound] crowd sighs", output);
		// No Restart button shows before a checkpoint is saved.
		Assert.DoesNotContain("[Restart]", Play.Screen(output));
		Assert.Equal(1, App.numberOfDeathInLevel);
		Assert.InRange((Camera.main.transform.position - rider.root.transform.position).magnitude, 4, 7);
		// Start over reloads the level. 5.6 s of throttle reaches the checkpoint, as the bonus
		// test also shows, and then the rider falls again.
		output = Play.Run(null, "tap Start over", "wait 0.5", "key 5.6 Space", "key 1 RightArrow", "wait 1", "screen", "tap Restart", "wait 1");
		Assert.Contains("[Restart] Restart", output);
		Assert.Equal(2, App.numberOfDeathInLevel);
		// Restart puts the bike back at the checkpoint, between 45 and 50 along the track.
		Assert.InRange(bike.transform.position.z, 45, 50);
		// The clock resumes from the checkpoint's saved time, not from zero.
		Assert.InRange(Controller.sharedController.distanceTime, Controller.checkpointInfo.time, Controller.checkpointInfo.time + 1);
		Assert.Contains("[scene] MainMenu", Play.Run(null, "key 1 RightArrow", "wait 1", "tap Exit", "wait 0.1"));
	}

	[Fact]
	public void EscapePausesTheRaceUntilContinueAndRestartOrExitLeaveIt() {
		Play.Fresh();
		Assert.Contains("[panel] GamePause", Play.Race(0, "key 0.1 Escape"));
		// Pause freezes time and drops the volume to 0.05 rather than muting it.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0.05f, AudioListener.volume);
		Assert.Contains("[panel] Game", Play.Run(null, "tap Continue"));
		Assert.Equal(1, AudioListener.volume * Time.timeScale);
		Assert.Contains("[scene] Pack1Level1", Play.Run(null, "key 0.1 Escape", "tap Restart", "wait 0.1"));
		// Exit from the pause menu shows a full-page ad before the main menu loads.
		Assert.Contains("[admob] full-page ad\n[scene] MainMenu", Play.Run(null, "key 0.1 Escape", "tap Exit", "wait 0.1"));
	}
}
