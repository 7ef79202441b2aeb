/*
 * Drives the game's scene through console commands to check its edge rules: how the daily bonus
 * streak restarts and pays, how upgrade prices and their cap show in the shop, that a skipped or
 * failed ad pays or respawns nothing and an ad that isn't ready hides its offer, and that sign-in
 * errors show a message only outside a run. Each test begins from the base class's empty prefs,
 * ready ad and working sign-in, and then changes one of them.
 */
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest {
	[Fact]
	public void dailyBonusStreakRestartsAndStopsAtTheCap() {
		start();
		Assert.DoesNotContain("Message:", screen());
		// More than 48 hours have passed since the last start, so the streak of 5 is not continued
		// and the test expects a bonus of 10 coins. The next start comes exactly a day later at
		// streak 7 and expects 70.
		PlayerPrefs.SetInt("lastStartup", Epoch.Current() - 49 * 60 * 60);
		PlayerPrefs.SetInt("ConsecutivePlayingDays", 5);
		start();
		Assert.Contains("Message: You got 10 Coins", screen());
		PlayerPrefs.SetInt("lastStartup", Epoch.Current() - 24 * 60 * 60);
		PlayerPrefs.SetInt("ConsecutivePlayingDays", 7);
		start();
		Assert.Contains("Message: You got 70 Coins", screen());
		// The base class empties the prefs, so the money is the two bonuses alone: 10 + 70 = 80.
		Assert.Equal(80, money());
	}

	[Fact]
	public void upgradePriceGrowsAndStopsAtTheCap() {
		PlayerPrefs.SetFloat("Sparrow_maneuverSpeed", 3f);
		PlayerPrefs.SetInt("money", 20);
		start();
		Assert.Contains("for 27 coins?", run("click Shop", "click UpgradeManeuveringSpeed", "screen"));
		// 27 coins is more than the 20 held, so the purchase is refused and the money stays at 20.
		// The cheaper fuel upgrade then goes through and leaves 16.
		Assert.Contains("Message: Sorry, you don't have enough money to buy this upgrade :(", run("click Yes", "screen"));
		Assert.Equal(20, money());
		Assert.Contains("FuelConsumption: 2.25", run("click OK", "click UpgradeFuelConsumption", "click Yes", "screen"));
		Assert.Equal(16, money());
		// The value is raised after the page was drawn. Paging away and back redraws the page, and
		// at 4.5 the test expects the button to be disabled.
		PlayerPrefs.SetFloat("Sparrow_maneuverSpeed", 4.5f);
		Assert.Contains("[UpgradeManeuveringSpeed] (can't press)", run("click Next", "click Prev", "screen"));
	}

	[Fact]
	public void shopAdSkippedOrFailedPaysNothing() {
		startWith(50);
		run("click Shop", "click Next");
		Advertisement.result = ShowResult.Skipped;
		Assert.Contains("Message: You skipped the video. You only get a reward for watching the whole ad.", run("click AdOffer", "screen"));
		Advertisement.result = ShowResult.Failed;
		Assert.Contains("Message: An error occured. Please try again.", run("click OK", "click AdOffer", "screen"));
		Assert.Equal(50, money());
		Advertisement.ready = false;
		Assert.DoesNotContain("Watch an ad", run("click OK", "click Prev", "click Next", "screen"));
	}

	[Fact]
	public void resurrectNeedsAFinishedAd() {
		startWith(0);
		Advertisement.result = ShowResult.Skipped;
		// Eight seconds outlast the 4 seconds of fuel that startWith gives, so the run has ended
		// and the resurrect offer is on screen.
		run("click Play", "wait 8");
		Assert.Contains("Message: You skipped the video. You are only respawned if you watch the whole ad.", run("click Resurrect", "screen"));
		Advertisement.result = ShowResult.Failed;
		run("click OK", "click Play", "wait 8");
		Assert.Contains("Message: An error occured. Please try again.", run("click Resurrect", "wait 4", "screen"));
		Assert.Null(aircraft());
		Advertisement.ready = false;
		Assert.DoesNotContain("[Resurrect]", run("click OK", "click Play", "wait 8", "screen"));
	}

	[Fact]
	public void failedSignInHintsOnlyOutsideARun() {
		DummyClient.signInFails = true;
		start();
		Assert.Contains("Message: Google Play Services can be disabled in the settings.", screen());
		Assert.Contains("Message: There was an error logging in to Google Play. Please check your internet connection.", run("click OK", "click Leaderboard", "click Yes", "screen"));
		run("click OK", "click Play", "wait 3.1");
		GameManager.Instance().connectToGooglePlay(MenuManager.Instance().handleGPLoginResult);
		GameManager.Instance().connectToGooglePlay(GameManager.Instance().OnGPLogin);
		Assert.DoesNotContain("Message:", screen());
		run("wait 5");
		// Reachability is a static shared by every test, so it is set back right after this call.
		Application.internetReachability = NetworkReachability.NotReachable;
		GameManager.Instance().connectToGooglePlay(GameManager.Instance().OnGPLogin);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Assert.DoesNotContain("Message:", screen());
	}
}
