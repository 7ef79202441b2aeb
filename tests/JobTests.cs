/*
 * Plays the game end to end: each test seeds PlayerPrefs, launches with start() or startWith(n)
 * (the money checks show n is the starting coin count), then feeds run() text commands such as
 * click, wait, tilt, swipe, key and toggle, and gets back what the game printed. Assertions read
 * that output and the screen dump, whose lines look like "Label: text" and "[Button]", or query
 * scene objects, Time, PlayerPrefs and the managers directly. Positions, fuel and distances are
 * checked against the seconds waited, usually with a tolerance.
 */
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, run through the example's scene and commands.
/// </summary>
public class JobTests : GameTest {
	[Fact]
	public void launchShowsTheSavedState() {
		// The ownership and selection saved here are keyed by index, while the last asserts expect
		// name keys after launch, so index 2 must map to A.N.T.
		PlayerPrefs.SetInt("money", 42);
		PlayerPrefs.SetInt("ownsAC_2", 1);
		PlayerPrefs.SetInt("selectedAircraft", 2);
		PlayerPrefs.SetInt("useVibration", 0);
		PlayerPrefs.SetInt("ownsAC_Big Boy", 1);
		string started = start();
		Assert.Contains("(Play Games: signed in)", started);
		Assert.Contains("achievement ACHIEVEMENT_BIG_BOY_ID", started);
		string shown = run("screen", "click Shop", "click Settings", "screen");
		Assert.Contains("Money: 42", shown);
		Assert.Contains("[ ] Vibration", shown);
		Assert.Contains("[x] Music", shown);
		Assert.Contains("Aircraft: A.N.T", run("click Shop", "screen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ownsAC_A.N.T"));
		Assert.Equal("A.N.T", PlayerPrefs.GetString("selectedAircraft"));
	}

	[Fact]
	public void dailyBonusPaysTheStreak() {
		// The last launch is set 30 hours back; with 2 streak days saved, the expected bonus is 30
		// coins, and money() equals it because no money is seeded.
		PlayerPrefs.SetInt("lastStartup", Epoch.Current() - 30 * 60 * 60);
		PlayerPrefs.SetInt("ConsecutivePlayingDays", 2);
		start();
		Assert.Contains("Message: You got 30 Coins for playing today.", screen());
		Assert.Equal(30, money());
	}

	[Fact]
	public void runCountsDownThenFliesAndSteers() {
		startWith(0);
		Assert.Contains("Countdown: 3", run("click Play", "screen"));
		Assert.Null(aircraft());
		run("wait 3.1");
		// About 3.1 seconds in, the aircraft has spawned 3 units below the camera.
		Assert.Equal(-3f, aircraft().transform.position.y - Camera.main.transform.position.y, 0.6f);
		float cameraStart = Camera.main.transform.position.y;
		string shown = run("tilt 0.5", "wait 1", "screen");
		// Sideways travel is tilt times maneuvering speed per second: 0.5 for 1 second gives 1,
		// consistent with a default speed of 2 (the upgrade test gets 1 × 2.5 = 2.5).
		Assert.Equal(1f, aircraft().transform.position.x, 0.1f);
		// The camera climbs 10 units a second and the distance label counts the same 10 m; the
		// fuel bar is the fuel over 10, so 7 shows as 0.7.
		Assert.Equal(cameraStart + 10, Camera.main.transform.position.y, 0.6f);
		Assert.Contains("Distance: 10 m", shown);
		Assert.Contains("Fuel: 7", shown);
		Assert.Contains("FuelBar: 0.7", shown);
		Assert.Equal(2, Object.FindObjectsOfType<BackgroundDuplication>().Length);
		run("tilt 0", "wait 2.5");
		BackgroundDuplication[] pieces = Object.FindObjectsOfType<BackgroundDuplication>();
		// After 2.5 more seconds, three background pieces stand 20 units apart, while the cloud
		// layer has drifted below 0.
		Assert.Equal(new[] { 20f, 40f, 60f }, System.Array.ConvertAll(pieces, p => p.transform.position.y));
		Assert.True(Object.FindObjectOfType<BackgroundMovement>().transform.position.y < 0);
	}

	[Fact]
	public void coinRaisesMoneyWithItsSound() {
		startWith(5);
		string shown = run("click Play", "wait 3.5");
		Assert.Contains("(sound: coin)", shown);
		Assert.Equal(6, money());
		// The collected coin is gone, so no coin is left at y 0.
		Assert.DoesNotContain(Object.FindObjectsOfType<CollectableCoin>(), c => c.transform.position.y == 0);
	}

	[Fact]
	public void runEndsWhenTheFuelIsEmpty() {
		startWith(0);
		run("click Play", "wait 3.2");
		Object.FindObjectOfType<ScoreManager>().increaseScore(250);
		string shown = run("wait 5", "screen");
		Assert.Null(aircraft());
		Assert.Contains("GameOver: Game Over", shown);
		Assert.Contains("GameOverScore: 250", shown);
		Assert.Contains("GameOverDistance: 39 m", shown);
		// A score of 250 pays 2 coins, and 300 pays 3 in the resurrect test; the other 4 coins are
		// counted in money but get no CoinsForDistance line.
		Assert.Contains("CoinsForScore: + 2", shown);
		Assert.DoesNotContain("CoinsForDistance", shown);
		Assert.Equal(4 + 2, money());
		Assert.Contains("(analytics score: score=250)", shown);
		Assert.Contains("(Play Games: score 250 sent to YOUR_LEADERBOARD_ID)", shown);
		Transform clouds = Object.FindObjectOfType<BackgroundMovement>().transform;
		float stoppedAt = clouds.position.y;
		run("wait 1");
		// Once the run is over the clouds stay put, and a new Play puts them back at 0.
		Assert.Equal(stoppedAt, clouds.position.y);
		run("click Play");
		Assert.Equal(0, clouds.position.y, 0.1f);
	}

	[Fact]
	public void enemyEndsTheRunWithAnExplosion() {
		startWith(0);
		string shown = run("click Play", "wait 3.1", "tilt 3", "wait 1", "screen");
		Assert.Null(aircraft());
		// Tilt 3 steers into an enemy; three Enemy-tagged colliders remain after the crash.
		Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType<BoxCollider2D>(), c => c.tag == "Enemy").Length);
		Assert.NotNull(Object.FindObjectOfType<Explosion>());
		Assert.Equal("CamShake", Camera.main.GetComponent<Animator>().state);
		Assert.Contains("(the device vibrates)", shown);
		Assert.Contains("GameOver: Game Over", shown);
	}

	[Fact]
	public void resurrectGoesOnWhereTheRunEnded() {
		startWith(0);
		run("click Play", "wait 3.1");
		Object.FindObjectOfType<ScoreManager>().increaseScore(300);
		Assert.Contains("[Resurrect]", run("wait 5", "screen"));
		// Money is the 4 plus 3 score coins; resurrecting takes those 3 back (7 to 4).
		Assert.Equal(4 + 3, money());
		string shown = run("click Resurrect", "screen");
		Assert.Contains("(ad rewardedVideo plays: Finished)", shown);
		Assert.Contains("Countdown: 3", shown);
		run("wait 3");
		// The resumed flight starts near y 37, where the crash happened, after a new 3-second
		// countdown.
		Assert.Equal(37f, aircraft().transform.position.y, 1.5f);
		Assert.Equal(4, money());
		shown = run("wait 4.2", "screen");
		Assert.Contains("GameOverDistance: 79 m", shown);
		// A second crash at 79 m offers no Resurrect, so each run gets only one.
		Assert.DoesNotContain("[Resurrect]", shown);
	}

	[Fact]
	public void pauseStopsAndResumesTime() {
		startWith(0);
		string shown = run("click Play", "wait 3.1", "click Pause", "screen");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[play]", shown);
		Assert.Contains("Paused: paused", shown);
		float y = aircraft().transform.position.y;
		run("wait 1");
		// With timeScale 0, a wait of 1 second leaves the aircraft where it was.
		Assert.Equal(y, aircraft().transform.position.y);
		shown = run("click play", "screen");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("[pause]", shown);
		Assert.DoesNotContain("Paused", shown);
	}

	[Fact]
	public void shopShowsEachAircraft() {
		PlayerPrefs.SetFloat("White Eagle_maneuverSpeed", 3.5f);
		startWith(120);
		string shown = run("click Shop", "screen");
		Assert.Contains("Aircraft: Sparrow", shown);
		// The order is Sparrow, White Eagle, A.N.T, Big Boy; the first has no Prev and the last no
		// Next.
		Assert.DoesNotContain("[Prev]", shown);
		shown = run("click Next", "screen");
		Assert.Contains("Aircraft: White Eagle", shown);
		Assert.Contains("AircraftImage: White Eagle #FFFFFFFF", shown);
		// With 120 coins, White Eagle at 100 is affordable and Big Boy at 500 is not; the tint,
		// the price colour, Buy and the ad offer all change with that.
		Assert.Contains("Price: 100 coins #00FF00FF", shown);
		// The saved speed of 3.5 is shown with two decimals.
		Assert.Contains("ManeuveringSpeed: 3.50", shown);
		Assert.Contains("[Prev]", shown);
		Assert.DoesNotContain("Watch an ad", shown);
		// A left swipe moves forward like Next and a right swipe moves back.
		shown = run("swipe left", "swipe left", "screen");
		Assert.Contains("Aircraft: Big Boy", shown);
		Assert.Contains("AircraftImage: Big Boy #28282896", shown);
		Assert.Contains("Price: 500 coins #FF0000FF", shown);
		Assert.Contains("[Buy] (can't press)", shown);
		Assert.Contains("[Watch an ad for coins]", shown);
		Assert.DoesNotContain("[Next]", shown);
		Assert.Contains("Aircraft: A.N.T", run("swipe right", "screen"));
	}

	[Fact]
	public void buyingPaysAndSelects() {
		startWith(150);
		string shown = run("click Shop", "click Next", "click Buy", "screen");
		Assert.Equal(50, money());
		Assert.Contains("[Currently selected]", shown);
		Assert.Equal("White Eagle", PlayerPrefs.GetString("selectedAircraft"));
		Assert.Contains("(analytics aircraft: aircraft_id=1, aircraft_name=White Eagle)", shown);
		Assert.Contains("achievement ACHIEVEMENT_FIRST_AIRCRAFT_ID", shown);
		Assert.Contains("achievement ACHIEVEMENT_WHITE_EAGLE_ID", shown);
		run("click Prev", "click Select", "click Next", "click Select", "click Shop", "click Play", "wait 3.1");
		// Going back to an aircraft already owned and selecting it again charges nothing.
		Assert.Equal(50, money());
		Assert.Equal("White Eagle", aircraft().GetComponent<BuyableAircraft>().getName());
	}

	[Fact]
	public void upgradeIsPaidAndFlown() {
		startWith(10);
		Assert.Contains("Message: Would you like to upgrade the maneuvering speed of this aircraft for 3 coins?", run("click Shop", "click UpgradeManeuveringSpeed", "screen"));
		string shown = run("click Yes", "screen");
		// The upgrade costs 3 coins (10 to 7) and raises the speed from 2 to 2.5.
		Assert.Equal(7, money());
		Assert.Contains("ManeuveringSpeed: 2.50", shown);
		Assert.DoesNotContain("Message:", shown);
		run("click Shop", "click Play", "wait 3.1", "tilt 1", "wait 1");
		Assert.Equal(2.5f, aircraft().transform.position.x, 0.2f);
	}

	[Fact]
	public void shopAdPaysAPercentage() {
		startWith(95);
		string shown = run("click Shop", "click Next", "click AdOffer", "screen");
		// With 95 coins White Eagle is out of reach, so the ad is offered; it pays 10 coins
		// against the price of 100, and at 105 the price turns green and the offer is gone.
		Assert.Equal(105, money());
		Assert.Contains("Message: Thank you for watching this short ad!\n\n+10 coins", shown);
		Assert.Contains("Icon: coin", shown);
		Assert.Contains("Price: 100 coins #00FF00FF", shown);
		Assert.DoesNotContain("Watch an ad", shown);
	}

	[Fact]
	public void settingsAreSavedAndApplied() {
		start();
		string shown = run("click Settings", "toggle Music", "toggle SoundEffects", "toggle PlayGames", "click Save");
		Assert.Equal(0, PlayerPrefs.GetInt("useMusic", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("useSoundEffects", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("useGP", 1));
		// Vibration was not toggled but is saved as 1, so its default is on, and Save writes all
		// four settings.
		Assert.Equal(1, PlayerPrefs.GetInt("useVibration", 0));
		Assert.False(Camera.main.GetComponent<AudioSource>().enabled);
		Assert.False(AudioManager.Instance().GetComponent<AudioSource>().enabled);
		Assert.Contains("(Play Games: signed out)", shown);
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void resetWipesTheSave() {
		PlayerPrefs.SetInt("ownsAC_Big Boy", 1);
		startWith(100);
		Assert.Contains("Message: Are you sure", run("click Settings", "click Reset", "screen"));
		Assert.Contains("Message: All your save data has been deleted.", run("click Yes", "screen"));
		Assert.Equal(0, money());
		// Reset clears the owned aircraft as well as the money.
		Assert.Equal(0, PlayerPrefs.GetInt("ownsAC_Big Boy"));
		Assert.Contains("Money: 0", run("click OK", "screen"));
	}

	[Fact]
	public void playGamesScreensAskForSignIn() {
		PlayerPrefs.SetInt("useGP", 0);
		Assert.DoesNotContain("Play Games", start());
		Assert.Contains("Message: You need to activate Google Play and sign in to it in order to show achievements.", run("click Achievements", "screen"));
		string shown = run("click Yes", "screen");
		Assert.Contains("(Play Games achievements:", shown);
		Assert.DoesNotContain("Message:", shown);
		// Answering Yes turns Play Games on, saves useGP as 1 and opens the achievements, so the
		// leaderboard then opens without asking.
		Assert.Equal(1, PlayerPrefs.GetInt("useGP"));
		Assert.Contains("(Play Games leaderboard YOUR_LEADERBOARD_ID", run("click Leaderboard"));
	}

	[Fact]
	public void creditsShowUntilAnotherMenu() {
		start();
		Assert.Contains("Credits: Made by", run("click Credits", "screen"));
		Assert.DoesNotContain("Credits: Made by", run("click Shop", "screen"));
	}

	[Fact]
	public void debugKeysChangeMoney() {
		startWith(150);
		string shown = run("key F1", "screen");
		// Each press of F1 adds 100 and each press of F2 takes 100: 150 + 100 = 250, then 250 −
		// 200 = 50.
		Assert.Contains("Money: 250", shown);
		Assert.Contains("(analytics moneyGained: amount=100)", shown);
		shown = run("key F2", "key F2", "screen");
		Assert.Contains("Money: 50", shown);
		Assert.Contains("(analytics moneySpent: amount=100)", shown);
	}

	[Fact]
	public void achievementsForMoneyAndFuelStreak() {
		PlayerPrefs.SetInt("moneyAltogether", 4850);
		start();
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_MONEY", run("key F1"));
		// The money achievement needs a total over 4950: 4850 + 100 does not reach it, and a
		// further 100 (5050) does.
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_MONEY", run("key F1"));
		FlagManager flags = FlagManager.Instance();
		flags.increaseFlag("shotFuelInARow");
		flags.increaseFlag("shotFuelInARow");
		Assert.DoesNotContain("FUEL_STREAK", run());
		flags.increaseFlag("shotFuelInARow");
		// The fuel streak achievement comes at 3 in a row, not at 2.
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_FUEL_STREAK", run());
	}

	[Fact]
	public void flagsAreKeptForTheGame() {
		start();
		FlagManager flags = FlagManager.Instance();
		flags.setFlag("enemiesShot", 2);
		flags.setFlag("enemiesShot", 5);
		flags.increaseFlag("enemiesShot", 1.5f);
		flags.increaseFlag("coinsInARow");
		// setFlag overwrites (2 then 5), increaseFlag adds 1 by default or the given amount (5 +
		// 1.5 = 6.5), and an unknown flag reads 0.
		Assert.Equal(6.5f, flags.getFlag("enemiesShot"));
		Assert.Equal(1, flags.getFlag("coinsInARow"));
		Assert.Equal(0, flags.getFlag("neverSet"));
	}

	[Fact]
	public void scoreUpdatesItsLabel() {
		startWith(0);
		run("click Play");
		ScoreManager score = Object.FindObjectOfType<ScoreManager>();
		score.setScore(40);
		score.increaseScore(2);
		Assert.Contains("Score: 42", screen());
	}

	[Fact]
	public void soundsPlayByName() {
		start();
		AudioManager.Instance().Play("explosion");
		AudioManager.Instance().Play("laser");
		// Only explosion prints a sound, so no sound called laser is played.
		Assert.Equal("(sound: explosion)\n", run().Replace("\r", ""));
		PlayerPrefs.SetInt("useSoundEffects", 0);
		// With sound effects off, the second launch plays no sound at all.
		start();
		AudioManager.Instance().Play("explosion");
		Assert.Equal("", run());
	}

	[Fact]
	public void backgroundFitsTheScreen() {
		start();
		Assert.Equal(720, Screen.width);
		Vector3 scale = Object.FindObjectOfType<FitToScreenSize>().transform.localScale;
		// The expected x scale uses 1080 by 1920, not the 720 width after start: 10 / 1920 × 1080
		// / 2 = 2.8125.
		Assert.Equal(10f / 1920 * 1080 / 2, scale.x, 0.001f);
		Assert.Equal(4, scale.y);
	}

	[Fact]
	public void explosionIsRemovedAtItsEnd() {
		startWith(0);
		run("click Play", "wait 3.1", "tilt 3", "wait 1");
		Assert.NotNull(Object.FindObjectOfType<Explosion>());
		run("wait 0.6");
		// The explosion is gone 0.6 seconds later.
		Assert.Null(Object.FindObjectOfType<Explosion>());
		((Explosion)GameScene.get(GameManager.Instance(), "explosion")).GetComponent<Animator>().endMessage = null;
		// With the animator's end message cleared, the next crash's removal is checked through
		// SelfDestructAfterSeconds: one exists 5.5 seconds into the next run and none 3 seconds
		// later.
		run("tilt 0.8", "click Play", "wait 5.5");
		Assert.NotNull(Object.FindObjectOfType<SelfDestructAfterSeconds>());
		run("wait 3");
		Assert.Null(Object.FindObjectOfType<SelfDestructAfterSeconds>());
	}
}
