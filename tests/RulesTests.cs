// The rules that the jobs rest on, through the first commit's classes.
using System;
using UnityEngine;
using Xunit;

public class RulesTests {
	[Fact]
	public void APassKeepsTheFastestTimeWithItsPointsAndTheBonusesOfTheRunWithTheMost() {
		Play.Fresh();
		var level = new LevelInfo { name = "Level", openFeintID = "test" };
		// Pass takes time, points, bonus count and taken bonuses. The slower run at 40 keeps time
		// 30 with its 100 points, but raises taken bonuses to 2.
		level.Pass(30, 100, 3, 1);
		level.Pass(40, 200, 3, 2);
		Assert.Equal(Tuple.Create(30f, 100, 3, 2), Tuple.Create(level.Time, level.Points, level.BonusCount, level.TakedBonusCount));
		// The faster run sets time 20 with its points 150. Its fewer bonuses, 2 with 0 taken, do
		// not lower the stored 3 and 2.
		level.Pass(20, 150, 2, 0);
		Assert.Equal(Tuple.Create(20f, 150, 3, 2), Tuple.Create(level.Time, level.Points, level.BonusCount, level.TakedBonusCount));
		level.Pass(50, 50, 3, 1);
		Assert.Equal(2, level.TakedBonusCount);
		level.Clear();
		Assert.False(level.Passed);
	}

	[Fact]
	public void APackIsBoughtOnThisDeviceOnlyAndItsOpenLevelsCountAsPassed() {
		Play.Fresh();
		var pack = new PackageInfo { name = "Pack", androidID = "pack", openLevelCount = 2, levels = new[] { new LevelInfo { openFeintID = "l" } } };
		// A value already saved under the pack's name that this device did not write must not
		// count as a purchase.
		PlayerPrefs.SetString("Pack", "another device12DE");
		Assert.False(pack.Purchased);
		pack.Purchased = true;
		Assert.True(pack.Purchased);
		pack.Purchased = false;
		Assert.False(pack.Purchased);
		// With no progress, PassedLevel is openLevelCount, here 2. Clear returns it to that same
		// 2.
		Assert.Equal(2, pack.PassedLevel);
		pack.PassedLevel = 4;
		Assert.Equal(4, pack.PassedLevel);
		pack.Clear();
		Assert.Equal(2, pack.PassedLevel);
	}

	[Fact]
	public void PointsCountTimeOnlyPastTenSecondsAndNeverBelowZero() {
		Play.Fresh();
		Play.Race(0);
		Controller controller = Controller.sharedController;
		controller.distanceBonus = 2;
		controller.distanceTime = 9;
		// Two bonuses give 50 points, and at 9 s the time adds nothing.
		Assert.Equal(50, controller.Points);
		controller.distanceTime = 40;
		// At 40 s the time adds 160 points.
		Assert.Equal(160 + 50, controller.Points);
		controller.distanceTime = 400;
		// At 400 s the time part stops at zero instead of taking points away.
		Assert.Equal(50, controller.Points);
	}

	[Fact]
	public void EffectsKeepTheSettingTheyReadUntilToldOfAChange() {
		Play.Fresh();
		Assert.True(Effects.GetEnabled());
		UserPrefs.Effects = false;
		// The old setting is still read until NeedUpdate is called.
		Assert.True(Effects.GetEnabled());
		Effects.NeedUpdate();
		Assert.False(Effects.GetEnabled());
		// Run with no scene and no commands prints nothing, so changing the setting printed
		// nothing either.
		Assert.Equal("", Play.Run(null).Trim());
	}

	[Fact]
	public void APackIsFoundByItsStoreIdInAnyCaseOrSpacingAndAnUnknownIdThrows() {
		// The lookup trims spaces and ignores case. An id matching no pack throws UnityException.
		Assert.Equal("Pack 2", ProductInfo.Instance.GetPackageByAndroidID(" COM.Example.TrialGame.Pack2 ").name);
		Assert.Throws<UnityException>(() => ProductInfo.Instance.GetPackageByAndroidID("com.example.other"));
	}

	[Fact]
	public void FinishingALevelKeepsTheResultOpensTheLevelsAfterItAndReportsTheScore() {
		Play.Fresh();
		Play.Menu();
		App.CurrentLevelIndex = 2;
		// FinishCurrentLevel takes points first, then time, the reverse of LevelInfo.Pass.
		string output = Play.Capture(() => App.SharedApp.FinishCurrentLevel(120, 35, 3, 2));
		App.CurrentLevelIndex = 1;
		// Finishing the earlier level 1 afterwards leaves PassedLevel at 2 and leaves level 2's
		// result alone.
		App.SharedApp.FinishCurrentLevel(90, 20, 3, 3);
		LevelInfo level = App.CurrentPackage.levels[2];
		Assert.Equal(Tuple.Create(2, 35f, 120, 2), Tuple.Create(App.CurrentPackage.PassedLevel, level.Time, level.Points, level.TakedBonusCount));
		Assert.Contains("[openfeint] score 120", output);
	}

	[Fact]
	public void TheNextLevelLoadsUnlessItIsPastTheDemoLevelsOfAPackNotBoughtOrPastTheLast() {
		Play.Fresh();
		Play.Menu();
		App.CurrentLevelIndex = 1;
		// Scene names count from 1, so the next level after index 1 is Pack1Level3.
		Assert.Contains("[scene] Pack1Level3", Play.Capture(() => { App.LoadNextLevel(); Player.Frame(); }));
		// Past the demo levels of an unbought pack, a yes/no question shows instead of the next
		// level.
		Assert.Contains("[panel] YesNo", Play.Capture(() => { App.LoadNextLevel(); Player.Frame(); }));
		App.CurrentPackage.Purchased = true;
		Assert.Contains("[scene] Pack1Level4", Play.Capture(() => { App.LoadNextLevel(); Player.Frame(); }));
		// Index 5 is the last level, so next goes to the main menu without asking to buy.
		App.CurrentLevelIndex = 5;
		string output = Play.Capture(() => { App.LoadNextLevel(); Player.Frame(); });
		Assert.Contains("[scene] MainMenu", output);
		Assert.DoesNotContain("[panel] YesNo", output);
		ProductInfo product = ProductInfo.Instance;
		// Without billing and with a full-version link, running past the demo levels shows the
		// call-for-action panel instead.
		product.isBilling = false;
		product.fullVersionLink = "market://details?id=com.example.trialgame.full";
		try {
			App.CurrentPackageIndex = 1;
			App.CurrentLevelIndex = 0;
			Assert.Contains("[scene] Pack2Level2", Play.Capture(() => { App.LoadNextLevel(); Player.Frame(); }));
			Assert.Contains("[panel] CallForAction", Play.Capture(() => { App.LoadNextLevel(); Player.Frame(); }));
		} finally {
			// ProductInfo is shared between tests, so its fields are set back even when an assert
			// fails.
			product.isBilling = true;
			product.fullVersionLink = "";
		}
	}

	[Fact]
	public void TheHouseAdIsAskedForOnceADayAndAnAdClickedIsNotShownAgain() {
		Play.Fresh();
		AdItem shown = null;
		// The item arrives through the callback only after a frame, hence the wait.
		Ad.Instance.Get(item => shown = item);
		Play.Run(null, "wait 0.1");
		Assert.Equal("Try our racing game!", shown.title);
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("AdLastShow"));
		shown.Clicked = true;
		shown = null;
		Ad.Instance.Get(item => shown = item);
		// Setting AdLastShow to 0 makes the ad due again. The clicked item must still not be
		// delivered.
		PlayerPrefs.SetInt("AdLastShow", 0);
		Ad.Instance.Get(item => shown = item);
		Play.Run(null, "wait 0.1");
		Assert.Null(shown);
	}

	[Fact]
	public void TheThirdCancelOfTheHouseAdMarksItAsClicked() {
		Play.Fresh();
		Play.Menu();
		var item = new AdItem { id = "racing", title = "Try our racing game!" };
		// Each cancel returns to the main menu. Only the third one marks the item as clicked.
		for (int i = 1; i <= 3; i++) {
			Assert.False(item.Clicked);
			Gui.instance.ad.Show(item);
			Assert.Contains("[panel] MainMenu", Play.Run(null, "tap Cancel"));
		}
		Assert.True(item.Clicked);
	}

	[Fact]
	public void ABezierIsSampledFromItsFirstToItsLastPointAtStepsOverTheLengthAsked() {
		var curve = new GameObject("Curve").AddComponent<Bezier>();
		curve.points = new[] { new Vector3(0, 0, 0), new Vector3(0, 1, 1), new Vector3(0, 1, 2), new Vector3(0, 0, 3) };
		// At 0.5 the cubic weights are 1/8, 3/8, 3/8 and 1/8. That gives y = 3/8 + 3/8 = 0.75 and
		// z = 3/8 + 6/8 + 3/8 = 1.5.
		Assert.Equal(new Vector3(0, 0.75f, 1.5f), curve.Evaluate(0, 0.5f));
		Vector3[] points = curve.GetPoints(0.5f);
		Assert.Equal(curve.points[0], points[0]);
		Assert.Equal(curve.points[3], points[points.Length - 1]);
		// The first and last steps are skipped, so only the inner steps must be 0.6 apart along z.
		for (int i = 2; i < points.Length - 1; i++) Assert.Equal(0.6f, points[i].z - points[i - 1].z, 3);
		curve.Clean();
		Assert.Equal(new Vector3(0, 0, 1), curve.points[1]);
	}
}
