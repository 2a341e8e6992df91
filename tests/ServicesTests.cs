// The service jobs: buying, ads, Facebook, Russian and the Xperia Play, through the stand-ins.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game with Play's scripted commands and checks the text log it returns for store
/// purchases, ads, Facebook sign-in and posting, Russian text, key navigation on one phone model
/// and gamepad input. Each test begins with Play.Fresh, then chains Play.Menu, Play.Race or
/// Play.Run, where a null first argument carries on from the previous step, and asserts on the
/// collected log. Play.Screen cuts out the screen dump, and Play.Again is used after PlayerPrefs
/// are set to check what a following run does. ProductInfo.Instance is shared by every test, so a
/// test that changes it restores it in finally.
/// </summary>
public class ServicesTests {
	/// <summary>
	/// Sets PassedLevel to 5 on the first package before opening the Levels panel, then taps Play
	/// and the named pack with a 0.2 s wait after each, and appends the extra commands.
	/// </summary>
	static string levels(string pack, params string[] commands) {
		ProductInfo.Instance.packages[0].PassedLevel = 5;
		return Play.Menu(new[] { "tap Play", "wait 0.2", "tap " + pack, "wait 0.2" }.Concat(commands).ToArray());
	}

	[Fact]
	public void TheStoreAnswersUnpaidSoThePackStaysLockedAndARestoreRestoresNothing() {
		Play.Fresh();
		// Tapping level 4 brings up the unlock question, and Yes leads to the Waiting panel and
		// the unpaid store answer. OK then returns to the Levels panel with the pack still locked.
		string output = levels("Pack 1", "tap 4", "screen", "tap Yes", "screen", "tap OK", "wait 0.2");
		Assert.Contains("\"Do you want to unlock the full version?\"", output);
		Assert.Contains("[panel] Waiting\n[billing] purchase com.example.trialgame.pack1: not paid", output);
		Assert.Contains("\"Your purchase has been failed.\"\n  [Button] OK\n[panel] Levels\n", output);
		// Restore is reached from the main menu through Options, and it must find nothing bought.
		output = Play.Run(null, "tap Back", "tap Back", "tap Options", "tap Restore");
		Assert.Contains("[billing] restore: nothing bought", output);
		Assert.False(App.CurrentPackage.Purchased);
	}

	[Fact]
	public void NextAfterTheLastDemoLevelAsksOnTheMainMenuToBuyThePack() {
		Play.Fresh();
		Play.Race(2);
		// Ending the race by hand makes the Next button appear after the last demo level.
		Controller.sharedController.FinishDistance();
		string output = Play.Run(null, "wait 0.1", "tap Next", "wait 0.2", "screen", "tap Yes", "tap OK", "screen");
		Assert.Contains("[scene] MainMenu", output);
		Assert.Contains("\"Do you want to buy this levels pack?\"", output);
		Assert.Contains("[billing] purchase com.example.trialgame.pack1: not paid", output);
		Assert.StartsWith("[screen]\n  panel MainMenu\n", Play.Screen(output));
	}

	[Fact]
	public void APaidPurchaseThanksOpensThePackUnlockedAndTheBannerGoes() {
		Play.Fresh();
		string output = levels("Pack 2");
		Assert.Contains("[admob] Banner at", output);
		// The success handler is a private static field, so it is read by reflection and called
		// with the product id, just as a paid store answer would call it.
		var succeeded = (Action<string>) typeof(IABAndroidManager).GetField("purchaseSucceededEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		output = Play.Capture(() => succeeded("com.example.trialgame.pack1"));
		Assert.Contains("\"Thank you for your purchase!\"", Play.Run(null, "screen"));
		output = Play.Screen(Play.Run(null, "tap OK", "wait 0.2", "screen"));
		// Once bought, the pack's last level button is 6 and none is shown as locked.
		Assert.EndsWith("[LevelButton(Clone)] 6\n", output);
		Assert.DoesNotContain("locked", output);
		// The banner is only removed after a wait, and five seconds is enough for it to go.
		Assert.Contains("[admob] banner removed", Play.Run(null, "wait 5"));
		Play.Again();
		// After a restart the bought state persists, so no banner is shown on the menu.
		Assert.DoesNotContain("[admob] Banner", Play.Menu());
	}

	[Fact]
	public void TheHouseAdComesEverySecondRunOnceADayWithItsPictureUntilOpenedOrPutOff() {
		foreach (string answer in new[] { "Open", "NoThanks" }) {
			Play.Fresh();
			// A GameCount of 1 makes this start one on which the house ad is due.
			PlayerPrefs.SetInt("GameCount", 1);
			string output = Play.Menu("screen", "tap " + answer);
			Assert.Contains("panel Ad\n  \"Try our racing game!\"\n  <http://ads.example/racing.png>", output);
			Assert.Equal(answer == "Open", output.Contains("[url] market://details?id=com.example.racing"));
			// Even with GameCount and AdLastShow reset, an ad that was opened or declined must not
			// come back.
			PlayerPrefs.SetInt("GameCount", 1);
			PlayerPrefs.SetInt("AdLastShow", 0);
			Play.Again();
			Assert.DoesNotContain("[panel] Ad", Play.Menu());
		}
		Play.Fresh();
		Play.Menu();
		PlayerPrefs.SetInt("GameCount", 1);
		// With WWW_HOST set to this address, half a second on MainMenu must pass with no Ad panel.
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:9");
		Play.Again();
		Assert.DoesNotContain("[panel] Ad", Play.Run("MainMenu", "wait 0.5"));
	}

	[Fact]
	public void TheAdSpaceStaysOnlyWithAdsAndTheMoreGamesScreenOpensTheAdLink() {
		Play.Fresh();
		string output = Play.Menu("screen", "tap More games", "tap More apps");
		Assert.Contains("\"Advertisement\"", output);
		Assert.DoesNotContain("Full version", output);
		Assert.Contains("[revmob] ad link", output);
		// The ad space must disappear when isAd is false. The flag is restored in finally so later
		// tests still see ads.
		ProductInfo.Instance.isAd = false;
		try {
			Play.Fresh();
			Assert.DoesNotContain("Advertisement", Play.Menu("screen"));
		} finally {
			ProductInfo.Instance.isAd = true;
		}
	}

	[Fact]
	public void FacebookSignsInFromTheFirstRunQuestionAndOutFromTheOptions() {
		Play.Fresh();
		Assert.Contains("[facebook] signed in", Play.Run("Loader", "wait 1.5", "tap Buttons", "tap Yes"));
		Assert.Contains("[facebook] signed out", Play.Run(null, "tap Options", "tap Facebook"));
	}

	[Fact]
	public void SignedInARaceTakesAScreenshotWithAFlashAndPostsItOnYes() {
		Play.Fresh();
		Assert.DoesNotContain("[Screenshot]", Play.Race(0, "wait 2.1"));
		Play.Fresh();
		// A facebook value of 1 counts as signed in, and only then does the Screenshot button
		// appear.
		PlayerPrefs.SetInt("facebook", 1);
		Assert.Contains("[Screenshot] Screenshot", Play.Race(0, "wait 2.1"));
		string output = Play.Run(null, "tap Screenshot", "wait 0.1", "screen", "key 0.1 Tab", "tap Yes");
		Assert.Contains("[sound] camera flash\n[panel] ImageQuestion", output);
		Assert.Contains("\"Post this screenshot to Facebook?\"\n  <a 800x480 picture>", output);
		// Splitting on the flash sound shows that exactly one piece holds the post, so one
		// screenshot gives one post.
		Assert.Single(output.Split("[sound] camera flash"), s => s.Contains("[facebook] posted a 800x480 picture: Level 1"));
		Assert.Contains("[panel] ImageQuestion", Play.Run(null, "wait 0.1", "key 0.1 Tab", "wait 0.1"));
	}

	[Fact]
	public void InRussianTheMenusAreTranslatedTheControlChoiceIsSkippedAndTheNotesGo() {
		Play.Fresh(language: "Russian");
		string output = Play.Run("Loader", "wait 1", "screen");
		Assert.Contains("[Play] Играть\n  [Options] Настройки", output);
		Assert.DoesNotContain("ChoiseControl", output);
		Assert.DoesNotContain("Note", Play.Race(0));
	}

	[Fact]
	public void OnAnXperiaPlayTheArrowsMoveTheFocusRoundAndReturnPressesIt() {
		// This device name switches on the key-driven menu focus.
		Play.Fresh(device: "SonyEricsson R800i");
		// One Down and two Ups move the focus round onto Facebook, and Return presses it.
		string output = Play.Menu("wait 0.5", "key 0.1 DownArrow", "key 0.1 UpArrow", "key 0.1 UpArrow", "screen", "key 0.1 Return");
		Assert.Contains("[sound] select", output);
		Assert.Contains("[Play] Play (tinted)", output);
		Assert.Contains("[Facebook] Facebook (red)", output);
		Assert.Contains("[url] http://m.facebook.com/ExampleStudio?v=feed", output);
	}

	[Fact]
	public void AConnectedGamepadHidesTheTouchControls() {
		Play.Fresh();
		Assert.Contains("\"Gas\"", Play.Race(0));
		// One pad input and a 2.1 s wait are enough to take the Gas control off the screen.
		Assert.DoesNotContain("\"Gas\"", Play.Screen(Play.Race(0, "pad 97 0.1", "wait 2.1")));
	}
}
