// Stand-ins for the analytics, ad, leaderboard and Facebook plug-ins and their services, which
// are not here: each call prints one line of what the service would do.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleAnaylitcs {
	public static void pageView(string page) { Console.WriteLine("[analytics] page " + page); }
	public static void trackEvent(string name, string value) { Console.WriteLine("[analytics] event " + name + " " + value); }
	public static void trackButtonEvent(string name, string value) { Console.WriteLine("[analytics] button " + name + " " + value); }
}

public enum AdMobAndroidAd { Banner }

public static class AdMobAndroid {
	public static void init(string publisherId) { Console.WriteLine("[admob] init"); }
	public static void setTestDevices(string[] devices) { }
	public static float getScreenDensity() { return Screen.dpi; }
	public static void createBanner(AdMobAndroidAd type, float x, float y) { Console.WriteLine("[admob] " + type + " at " + x + ", " + y); }
	public static void refreshAd() { Console.WriteLine("[admob] refresh"); }
	public static void destroyBanner() { Console.WriteLine("[admob] banner removed"); }
	public static void requestInterstital(string unitId) { Console.WriteLine("[admob] full-page ad"); }
}

public class RevMob {
	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName) {
		Console.WriteLine("[revmob] start");
		return new RevMob();
	}
	public void OpenAdLink() { Console.WriteLine("[revmob] ad link"); }
}

public static class Swarm {
	public static void showLeaderBoard() { Console.WriteLine("[swarm] leaderboard"); }
}

public static class FacebookBinding {
	static bool loggedIn;
	public static void init(string appId) { Console.WriteLine("[facebook] init"); }
	/// <summary>
	/// Sign-in succeeds here at once, with no login dialog and no way to fail, so isLoggedIn is
	/// true from this call on.
	/// </summary>
	public static void login() {
		loggedIn = true;
		Console.WriteLine("[facebook] signed in");
	}
	public static void logout() {
		loggedIn = false;
		Console.WriteLine("[facebook] signed out");
	}
	public static bool isLoggedIn() { return loggedIn; }
	public static void postImage(Texture2D image, string caption) {
		if (loggedIn) Console.WriteLine("[facebook] posted a " + image.width + "x" + image.height + " picture: " + caption);
		else Console.WriteLine("[facebook] nothing posted: not signed in");
	}
}

namespace Openfeint {
	public enum OFOrientation { OFO_Landscape }

	public class OpenFeintFacade {
		bool initialized;
		public bool isInitialized() { return initialized; }
		public bool isUserLoggedIn() { return initialized; }
		/// <summary>
		/// Init is the whole sign-in in this stub and cannot fail, so isUserLoggedIn turns true as
		/// soon as it has run, where the real service signs the user in separately.
		/// </summary>
		public void Init(string appName, string key, string secret, string id, OFOrientation orientation) {
			initialized = true;
			Console.WriteLine("[openfeint] signed in");
		}
		public void SubmitScore(string leaderboardId, long score) { Console.WriteLine("[openfeint] score " + score + " on " + leaderboardId); }
		public void LaunchDashboardWithLeaderboardID(string leaderboardId) { Console.WriteLine("[openfeint] dashboard " + leaderboardId); }
	}
}
