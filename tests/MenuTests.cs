// The menu jobs, from the start's scenes with typed commands.
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void TheLevelsDownloadAndThenTheMainMenuOpens() {
		Play.Fresh();
		// Run plays one frame right after loading the scene, so the screen command catches the bar
		// still at 0%. The 0.5 s wait then lets the download finish and the main menu scene load.
		string output = Play.Run("Loader", "screen", "wait 0.5");
		Assert.Contains("[Bar] 0%\n  \"Download levels...\"", output);
		Assert.Contains("[scene] MainMenu", output);
	}

	[Fact]
	public void WithTheServerDownTheDownloadErrorAndThenTheConnectionMessageShowAndEscapeQuits() {
		// Fresh with serverUp false gives the game a download host with no server behind it. The 6
		// s wait gives the error, and then the connection message, time to appear before the
		// screen is printed.
		Play.Fresh(serverUp: false);
		string output = Play.Run("Loader", "wait 6", "screen", "key 0.1 Escape");
		// Play.Screen keeps only the text from the last "[screen]" mark on, so these checks ignore
		// the log lines printed before it.
		Assert.Contains("Connection refused", Play.Screen(output));
		Assert.Contains("\"Check your internet connection\"", Play.Screen(output));
		// After a failed download the main menu scene must never load. Escape on the message quits
		// instead.
		Assert.DoesNotContain("MainMenu", output);
		Assert.Contains("[quit]", output);
	}

	[Fact]
	public void TheFirstRunPlaysTheMusicAsksForTheControlsAndThenForFacebook() {
		Play.Fresh();
		// MainMenu is loaded directly with no choiseControl pref saved, so the controls question
		// comes up. Tapping Buttons answers it, and the answer is saved in UserPrefs.Buttons.
		string output = Play.Run("MainMenu", "wait 0.5", "tap Buttons");
		Assert.Contains("[sound] menu music (looped)\n[panel] MainMenu", output);
		Assert.Contains("[panel] ChoiseControl", output);
		// A null scene goes on in the scene already loaded, so this screen shows the next
		// first-run question.
		Assert.Contains("\"Do you want connect to facebook?\"", Play.Run(null, "screen"));
		Assert.True(UserPrefs.Buttons);
		// Again keeps saved prefs, so the answered controls question must not come back on the
		// second run.
		Play.Again();
		Assert.DoesNotContain("ChoiseControl", Play.Run("MainMenu", "wait 0.5"));
	}

	[Fact]
	public void RateUsComesEveryFifthRunUntilRatedOrPutOffThreeTimesOrForever() {
		Play.Fresh();
		// GameCount is put back to 4 before every run, so each pass is a run on which the prompt
		// is due. The empty answer on the last pass taps nothing.
		foreach (string answer in new[] { "Rate now", "Never", "Not now", "Not now", "Not now", "" }) {
			PlayerPrefs.SetInt("GameCount", 4);
			Play.Again();
			string output = Play.Menu("tap " + answer);
			// The panel must show on the first five passes. It must not show on the sixth, which
			// comes after three "Not now" answers in a row.
			Assert.Equal(answer != "", output.Contains("[panel] RateUs"));
			if (answer == "Rate now") Assert.Contains("[url] market://details?id=com.example.trialgame", output);
			// Rate now and Never end the prompt, so their key is removed to let the next pass go
			// on. The key is kept after Not now, so those answers add up to three.
			if (answer != "Not now") PlayerPrefs.DeleteKey("RateUsDontShow");
		}
	}

	[Fact]
	public void TheScreenTurnsWithTheDevice() {
		Play.Fresh();
		// The 0.1 s wait gives the game a frame to react before Screen.orientation is read.
		Play.Menu("orient LandscapeRight", "wait 0.1");
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Play.Run(null, "orient LandscapeLeft", "wait 0.1");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}

	[Fact]
	public void PlayShowsThePacksWithTheirLocksOnOnePageAndAPackOpensItsLevels() {
		Play.Fresh();
		// Only the second pack is marked bought, so the unbought first pack keeps its "locked"
		// line and the second has none.
		ProductInfo.Instance.packages[1].Purchased = true;
		string output = Play.Menu("tap Play", "wait 0.2", "screen");
		// Both page arrows are disabled because all packs fit on one page.
		Assert.Contains("[Next] > (disabled)\n  [Prev] < (disabled)", output);
		Assert.EndsWith("Pack 1\n  \"locked\"\n  [PackageButton(Clone)] Pack 2\n", output);
		output = Play.Run(null, "tap Pack 2", "wait 0.2", "screen");
		Assert.Contains("[panel] Levels", output);
		Assert.EndsWith("] 4 (grey) (disabled)\n  \"locked\"\n", output);
	}

	[Fact]
	public void TheLevelsShowTheNextInRedThoseAfterInGreyWithTheirLocksAndStarsAndAnOpenLevelLoads() {
		Play.Fresh();
		// With PassedLevel at 1, levels 1 and 2 show as open, level 3 is the next one in red and
		// level 4 is locked. The first level is also passed, so its three star slots show one
		// filled.
		ProductInfo.Instance.packages[0].PassedLevel = 1;
		ProductInfo.Instance.packages[0].levels[0].Pass(30, 100, 2, 1);
		string output = Play.Menu("tap Play", "wait 0.2", "tap Pack 1", "wait 0.2", "screen", "tap 4", "wait 0.1");
		Assert.Contains("] 1\n  <star>\n  <no star>\n  <no star>\n  [LevelButton(Clone)] 2\n  [LevelButton(Clone)] 3 (red)\n  [LevelButton(Clone)] 4 (grey) (disabled)\n  \"locked\"", output);
		// Tapping the locked level 4 must load no scene.
		Assert.DoesNotContain("[scene] Pack", output);
		Assert.Contains("[scene] Pack1Level3", Play.Run(null, "tap 3", "wait 0.1"));
	}

	[Fact]
	public void OptionsAreSavedForTheNextRunAndEffectsAndMusicChangeAtOnce() {
		Play.Fresh();
		// Each option is tapped once to flip it. Turning Music off stops the menu music at once.
		string output = Play.Menu("tap Options", "wait 0.2", "tap Controls", "tap Effects", "tap Music", "tap Facebook", "wait 0.3");
		Assert.Contains("[sound] menu music stops", output);
		// Effects caches its setting until NeedUpdate is called, so this passing shows that the
		// options screen reports the change itself.
		Assert.False(Effects.GetEnabled());
		// The next run then counts the daily house ad as already asked for today.
		PlayerPrefs.SetInt("AdLastShow", System.DateTime.Now.DayOfYear);
		Play.Again();
		output = Play.Screen(Play.Menu("tap Options", "wait 0.2", "screen"));
		// After Again, all four flipped options are read back from the saved prefs.
		Assert.Contains("[Controls] Controls: Tilt\n  [Effects] Effects: Off\n  [Music] Music: Off\n  \"Facebook\"\n  [Facebook] Facebook: On", output);
		Assert.Contains("[sound] menu music (looped)", Play.Run(null, "tap Music"));
	}

	[Fact]
	public void EraseProgressAsksAndClearsEveryPackAndUnlockAllLevelsOpensTheFirstPack() {
		Play.Fresh();
		PackageInfo[] packs = ProductInfo.Instance.packages;
		packs[1].PassedLevel = 2;
		packs[1].levels[0].Pass(30, 100, 2, 1);
		// Unlock sets the first pack's PassedLevel to 5. Answering No to Erase must leave the
		// second pack's progress untouched.
		Play.Menu("tap Options", "wait 0.2", "tap Unlock", "tap Erase", "tap No");
		Assert.Equal(5, packs[0].PassedLevel);
		Assert.True(packs[1].levels[0].Passed);
		Assert.Contains("\"Do you want to delete all saved data?\"", Play.Run(null, "tap Erase", "screen", "tap Yes"));
		// Both packs must read zero after Yes, including the first pack that Unlock had set to 5.
		Assert.Equal(0, packs[0].PassedLevel + packs[1].PassedLevel);
		Assert.False(packs[1].levels[0].Passed);
	}

	[Fact]
	public void InfoShowsTheSystemAndTheGameFacebookAndLeaderboardLinksOpen() {
		Play.Fresh();
		string output = Play.Menu("tap Info", "wait 0.1", "screen", "tap Back", "tap More games", "tap Racing", "key 0.1 Escape",
			"tap Facebook", "tap Scores", "tap Leaderboard");
		Assert.Contains("[analytics] page /MainMenu/Info", output);
		Assert.Contains("Device model:Stand-in", output);
		// Tapping a game in the more-games list logs an analytics button event before opening its
		// store page.
		Assert.Contains("[analytics] button GMG com.example.racing button 0\n[url] market://details?id=com.example.racing", output);
		Assert.Contains("[url] http://m.facebook.com/ExampleStudio?v=feed", output);
		// Scores and Leaderboard each open a different leaderboard service.
		Assert.Contains("[openfeint] dashboard trials.leaderboard", output);
		Assert.Contains("[swarm] leaderboard", output);
	}

	[Fact]
	public void ScoresHideWhileTheLeaderboardServiceIsNotSignedIn() {
		// On this device the Scores button is never created, so the tap finds nothing by that
		// name.
		Play.Fresh(device: "Galaxy Nexus");
		Assert.Contains("[tap] nothing named Scores", Play.Menu("tap Scores"));
	}

	[Fact]
	public void EscapeGoesBackFromEachScreenAndQuitAsksFirst() {
		Play.Fresh();
		// Quit then No keeps the game running. Each screen is then left with Escape, and the final
		// Escape on the main menu must ask to quit rather than quit.
		string output = Play.Menu("tap Quit", "tap No", "tap Play", "wait 0.1", "tap Pack 1", "wait 0.1", "key 0.1 Escape", "key 0.1 Escape",
			"tap Options", "key 0.1 Escape", "tap Info", "key 0.1 Escape", "tap More games", "key 0.1 Escape", "key 0.1 Escape");
		Assert.Contains("[analytics] button Quit no button 0", output);
		// The trailing newline makes each panel name match whole, not as the start of a longer
		// name.
		foreach (string screen in new[] { "Levels", "Packages", "Options", "Info", "GMG" }) Assert.Contains("[panel] " + screen + "\n", output);
		// There are six main menu panels: the first show, the return after No, and one return each
		// from Packages, Options, Info and GMG. Split yields one more piece than matches, hence 7.
		Assert.Equal(7, output.Split("[panel] MainMenu").Length);
		Assert.DoesNotContain("[quit]", output);
		Assert.Contains("[quit]", Play.Run(null, "tap Yes"));
	}
}
