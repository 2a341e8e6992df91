// Runs the game as the start does: a fresh run, a scene and typed commands, and what it printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
	static Process server;
	static string serverHost;

	/// <summary>
	/// A new run on a new device: no objects, no saved data, the game's static state as at start.
	/// </summary>
	public static void Fresh(bool serverUp = true, string language = null, string device = null) {
		Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs);
		Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", language);
		Environment.SetEnvironmentVariable("DEVICE_MODEL", device);
		Environment.SetEnvironmentVariable("WWW_HOST", serverUp ? Server : "127.0.0.1:9");
		PlayerPrefs.DeleteAll();
		Again();
	}

	/// <summary>
	/// The next run: what was saved stays.
	/// </summary>
	public static void Again() {
		Player.Reset();
		Game.Register();
		App.CurrentPackageIndex = App.CurrentLevelIndex = 0;
		App.showPurchase = App.showCallForAction = false;
		Controller.checkpointInfo = null;
		Controller.anyKeyPressed = false;
		Effects.NeedUpdate();
		FacebookBinding.logout();
		typeof(OpenFeintController).GetField("facade", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>
	/// Loads the scene (none: goes on in the one loaded), types the commands, and returns what was
	/// printed.
	/// </summary>
	public static string Run(string scene, params string[] commands) {
		return Capture(() => {
			if (scene != null) {
				Application.LoadLevel(scene);
				Player.Frame();
			}
			foreach (string command in commands) Player.Command(command);
		});
	}

	public static string Capture(Action action) {
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// The main menu after the first run's questions, answered with buttons and no Facebook.
	/// </summary>
	public static string Menu(params string[] commands) {
		if (PlayerPrefs.GetInt("choiseControl") == 0) {
			PlayerPrefs.SetInt("choiseControl", 1);
			PlayerPrefs.SetInt("Buttons", 1);
		}
		return Run("Loader", new[] { "wait 0.5" }.Concat(commands).ToArray());
	}

	/// <summary>
	/// A level of the first pack, loaded from the main menu, with the screen after the commands.
	/// </summary>
	public static string Race(int level, params string[] commands) {
		Menu();
		App.LoadLevel(level);
		return Run(null, new[] { "wait 0.5" }.Concat(commands).Concat(new[] { "screen" }).ToArray());
	}

	/// <summary>
	/// The lines printed by the last screen command.
	/// </summary>
	public static string Screen(string output) {
		return output.Substring(output.LastIndexOf("[screen]"));
	}

	/// <summary>
	/// The stand-in servers of stubs/server, on this machine.
	/// </summary>
	static string Server {
		get {
			if (server == null) {
				string root = AppContext.BaseDirectory;
				while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
				var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
				listener.Start();
				int port = ((System.Net.IPEndPoint) listener.LocalEndpoint).Port;
				listener.Stop();
				server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 " + port) {
					WorkingDirectory = Path.Combine(root, "stubs", "server"), RedirectStandardError = true, RedirectStandardOutput = true
				});
				server.BeginErrorReadLine();
				server.BeginOutputReadLine();
				AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
				serverHost = "127.0.0.1:" + port;
				for (int i = 0; i < 100; i++) {
					try {
						new TcpClient("127.0.0.1", port).Dispose();
						break;
					} catch (SocketException) {
						System.Threading.Thread.Sleep(100);
					}
				}
			}
			return serverHost;
		}
	}
}
