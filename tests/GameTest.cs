using System;
using System.IO;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs (and today's daily bonus already given), a ready ad,
/// a Play Games sign-in that works, and the example's own scene; the console output is captured.
/// </summary>
public abstract class GameTest {
	private readonly StringWriter output = new StringWriter();
	protected ConsolePlayer player;

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "aircraft-test-prefs"));
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("lastStartup", Epoch.Current());
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		DummyClient.signInFails = false;
		Console.SetOut(output);
	}

	/// <summary>Starts the example's scene and returns what it printed.</summary>
	protected string start() {
		player = new ConsolePlayer();
		return take();
	}

	/// <summary>Runs the example's commands and returns what they printed.</summary>
	protected string run(params string[] commands) {
		foreach (string command in commands) {
			player.run(command);
		}
		return take();
	}

	protected string screen() {
		return run("screen");
	}

	protected static int money() {
		return UnityEngine.Object.FindObjectOfType<MoneyManager>().getMoney();
	}

	protected static GameObject aircraft() {
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>Starts the scene with the given money and a Sparrow that runs dry after 4 seconds.</summary>
	protected string startWith(int coins) {
		PlayerPrefs.SetInt("money", coins);
		PlayerPrefs.SetInt("Sparrow_maxFuel", 10);
		return start();
	}

	private string take() {
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}
}
