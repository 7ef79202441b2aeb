/*
 * Builds the whole game scene in code and returns its canvas. Prefabs come first, then the camera,
 * the managers, the scrolling world and the UI. References between components are set last, once
 * every object they point to exists. The private helpers add(), set() and fieldOf() write
 * serialized fields through reflection from alternating name/value lists, so a field name here
 * must match the component's own field exactly. get() and find() let ConsolePlayer read those
 * fields and locate objects after the scene is built.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene in code, as the scene file would hold it: serialized fields are set
/// as the editor would, buttons are wired as the scene's OnClick lists would be, sprites and sounds
/// are blank placeholders.
/// </summary>
public static class GameScene {
	/// <summary>
	/// Empties the scene, builds it anew and returns the canvas that holds the UI.
	/// </summary>
	public static Transform build() {
		// Emptying the host first means a second build does not stack a new scene on the old one.
		SceneHost.clear();
		Sprite coin = sprite("coin", 1, 1);

		// The Text child must stay the button's first child, because MessageBox.addButton writes
		// the label through GetChild(0).
		GameObject buttonPrefab = obj("MessageButton", null);
		add<Button>(buttonPrefab);
		obj("Label", buttonPrefab.transform).AddComponent<Text>();
		GameObject explosion = obj("Explosion", null);
		add<Animator>(explosion, "clipLength", 1f, "endMessage", "DestroyOnAnimationEnd");
		add<SelfDestructAfterSeconds>(explosion, "secondsUntilDestruction", 3f);
		// Arguments are name, price, maneuvering speed, max fuel, fuel per second and rate of
		// fire. Without saved upgrades, the Sparrow's 100 fuel at 2.5 per second lasts 40 seconds,
		// which is 800 frames of ConsolePlayer.frameSeconds.
		List<BuyableAircraft> aircrafts = new List<BuyableAircraft> {
			aircraft("Sparrow", 0, 2f, 100, 2.5f, 1f),
			aircraft("White Eagle", 100, 2.5f, 110, 2.5f, 1.5f),
			aircraft("A.N.T", 250, 3f, 90, 2f, 2f),
			aircraft("Big Boy", 500, 1.5f, 150, 3f, 1f)
		};

		add<ScreenResolution>(obj("ScreenResolution", null), "width", 720, "height", 1280);
		GameObject cam = obj("Main Camera", null);
		// This tag marks it as the scene's main camera.
		cam.tag = "MainCamera";
		add<Camera>(cam, "orthographicSize", 5f);
		add<AudioSource>(cam, "clip", clip("music"));
		add<FollowPlayer>(cam);
		add<Animator>(cam);
		add<Shake>(cam);

		GameObject gm = obj("GameManager", null);
		GameManager gameManager = add<GameManager>(gm);
		MoneyManager money = add<MoneyManager>(gm);
		ScoreManager score = add<ScoreManager>(gm);
		add<FlagManager>(gm);
		add<DailyBonus>(gm, "coinIcon", coin);
		AdManager ads = add<AdManager>(gm);
		add<AudioSource>(gm);
		add<AudioManager>(gm, "sounds", new List<AudioClip> { clip("coin"), clip("explosion"), clip("click") });

		GameObject background = obj("Background", null);
		add<SpriteRenderer>(background, "sprite", sprite("background", 2, 5));
		add<BoxCollider2D>(background, "size", new Vector2(20, 20));
		add<FitToScreenSize>(background);
		BackgroundDuplication duplication = add<BackgroundDuplication>(background, "height", 20f);
		// Two coins sit inside the background at local heights 0 and 8, so they move with it.
		for (int i = 0; i < 2; i++) {
			GameObject item = obj("Coin", background.transform, 0, i * 8);
			add<AudioSource>(item);
			add<BoxCollider2D>(item);
			add<CollectableCoin>(item, "soundCollect", clip("coin"));
		}
		// Enemies carry the "Enemy" tag that PlayerTiltController checks on trigger before ending
		// the run.
		foreach (Vector3 place in new[] { new Vector3(3, 4), new Vector3(-3, 14) }) {
			GameObject enemy = obj("Enemy", background.transform, place.x, place.y);
			enemy.tag = "Enemy";
			add<BoxCollider2D>(enemy);
		}
		add<BackgroundMovement>(obj("Clouds", null), "ySpeed", -0.5f);

		Transform canvas = obj("Canvas", null).transform;
		MenuManager menu = add<MenuManager>(canvas.gameObject);
		// Only the main menu starts shown; every other panel begins in its fade-out state.
		AnimatedGUIElement mainMenu = panel("MainMenu", canvas, true);
		button("Play", mainMenu.transform, () => gameManager.startGame());
		button("Shop", mainMenu.transform, menu.toggleShop);
		button("Leaderboard", mainMenu.transform, menu.showLeaderboard);
		button("Achievements", mainMenu.transform, menu.showAchievements);
		button("Credits", mainMenu.transform, () => menu.showCredits(true));
		AnimatedGUIElement gameOver = panel("GameOver", canvas, false);
		text("GameOver", gameOver.transform, "Game Over");
		GameObject moneyPanel = obj("MoneyPanel", canvas);
		Text moneyLabel = text("Money", moneyPanel.transform, "");
		GameObject settingsButton = button("Settings", canvas, () => menu.showSettings(true)).gameObject;
		GameObject pause = button("Pause", canvas, gameManager.togglePause).gameObject;
		Sprite pauseIcon = sprite("pause", 1, 1);
		add<Image>(obj("Icon", pause.transform), "sprite", pauseIcon);
		GameObject resurrect = button("Resurrect", canvas, gameManager.showResurrectAd).gameObject;
		GameObject credits = obj("CreditsPanel", canvas);
		text("Credits", credits.transform, "Made by the aircraft team. Thanks for playing!");
		button("CreditsBack", credits.transform, () => menu.showCredits(false));
		Slider fuelBar = add<Slider>(obj("FuelBar", canvas));

		GameObject shopPanel = panel("ShopPanel", canvas, false).gameObject;
		// Buy, AdOffer, Prev and Next get no listener yet, because their targets are methods of a
		// ShopManager that does not exist until the next statement.
		Button buy = button("Buy", shopPanel.transform, null);
		add<Image>(buy.gameObject);
		GameObject adOffer = button("AdOffer", shopPanel.transform, null).gameObject;
		Button prev = button("Prev", shopPanel.transform, null), next = button("Next", shopPanel.transform, null);
		// The shop's serialized fields are filled in one call, with names and values alternating.
		ShopManager shop = add<ShopManager>(shopPanel, "maxUpgrades", 5, "colorCanAfford", new Color(0, 1, 0), "colorCannotAfford", new Color(1, 0, 0),
			"availableAircrafts", aircrafts, "money", money, "ads", ads, "coinSprite", coin,
			"maneuveringSpeedUpgrade", 0.5f, "fuelConsumptionUpgrade", 0.25f, "rateOfFireUpgrade", 0.5f,
			"maneuveringSpeedPrice", 3, "maxFuelUpgrade", 10, "maxFuelPrice", 3, "fuelConsumptionPrice", 4, "rateOfFirePrice", 2,
			"prevAircraft", prev.gameObject, "nextAircraft", next.gameObject,
			"aircraftImg", add<Image>(obj("AircraftImage", shopPanel.transform)), "buttonBuy", buy, "buttonBuyText", text("Label", buy.transform, "Buy"),
			"priceLabel", text("Price", shopPanel.transform, "%price% coins"), "nameLabel", text("Aircraft", shopPanel.transform, "%name%"),
			"maneuveringSpeedLabel", text("ManeuveringSpeed", shopPanel.transform, "%maneuveringSpeed%"),
			"maxFuelLabel", text("MaxFuel", shopPanel.transform, "%maxFuel%"),
			"fuelConsumptionLabel", text("FuelConsumption", shopPanel.transform, "%fuelConsumption%"),
			"rateOfFireLabel", text("RateOfFire", shopPanel.transform, "%rateOfFire%"),
			"adOffer", adOffer, "adOfferLabel", text("Label", adOffer.transform, "Watch an ad for coins"));
		// Listeners are wired now that shop is not null; binding shop.Select earlier would have
		// failed on a null target.
		buy.onClick.AddListener(shop.Select);
		adOffer.GetComponent<Button>().onClick.AddListener(shop.showAd);
		prev.onClick.AddListener(() => shop.showNext(-1));
		next.onClick.AddListener(() => shop.showNext(1));
		set(shop, "maneuveringSpeedUpgradeButton", button("UpgradeManeuveringSpeed", shopPanel.transform, () => shop.askForUpgrade("maneuvering speed")),
			"maxFuelUpgradeButton", button("UpgradeMaxFuel", shopPanel.transform, () => shop.askForUpgrade("max fuel capacity")),
			"fuelConsumptionUpgradeButton", button("UpgradeFuelConsumption", shopPanel.transform, () => shop.askForUpgrade("fuel consumption")),
			"rateOfFireUpgradeButton", button("UpgradeRateOfFire", shopPanel.transform, () => shop.askForUpgrade("rate of fire")));

		GameObject settings = panel("SettingsPanel", canvas, false).gameObject;
		add<SettingsManager>(settings, "useGPToggle", toggle("PlayGames", settings), "useVibrationToggle", toggle("Vibration", settings),
			"useMusicToggle", toggle("Music", settings), "useSoundEffectsToggle", toggle("SoundEffects", settings));
		// Save is bound as a method group, so the SettingsManager added just above must already be
		// on the panel.
		button("Save", settings.transform, settings.GetComponent<SettingsManager>().Save);
		button("Reset", settings.transform, gameManager.OnResetButtonPressed);
		button("SettingsBack", settings.transform, () => menu.showSettings(false));

		set(menu, "mainMenu", mainMenu, "gameOverLabel", gameOver, "fuelLabel", text("Fuel", canvas, "%fuel%%"), "fuelBar", fuelBar,
			"scoreLabel", text("Score", canvas, "%score%"), "distanceLabel", text("Distance", canvas, "%distance% m"),
			"gameOverScoreLabel", text("GameOverScore", canvas, ""), "gameOverDistanceLabel", text("GameOverDistance", canvas, ""),
			"earnedScoreCoinsLabel", text("CoinsForScore", canvas, ""), "earnedDistanceCoinsLabel", text("CoinsForDistance", canvas, ""),
			"money", moneyPanel, "shop", shopPanel.GetComponent<AnimatedGUIElement>(), "settingsButton", settingsButton,
			"pauseButton", pause, "pauseIcon", pauseIcon, "playIcon", sprite("play", 1, 1), "pausedLabel", text("Paused", canvas, "paused"),
			"settings", settings.GetComponent<AnimatedGUIElement>(), "gameManager", gameManager, "resurrectButton", resurrect,
			"credits", credits, "tutorial", text("Tutorial", canvas, "Tilt your device to steer"), "countdown", text("Countdown", canvas, ""));
		// These HUD items stay hidden until a run starts. find returns the first depth-first
		// match, so each name must be unique under the canvas.
		foreach (string hidden in new[] { "Fuel", "FuelBar", "Score", "Distance", "GameOverScore", "GameOverDistance", "CoinsForScore", "CoinsForDistance", "Paused" }) {
			find(canvas, hidden).SetActive(false);
		}
		pause.SetActive(false);
		resurrect.SetActive(false);
		credits.SetActive(false);
		// Tutorial and Countdown stay active with their Text disabled, so ConsolePlayer.describe
		// prints no line for them.
		find(canvas, "Tutorial").GetComponent<Text>().enabled = false;
		find(canvas, "Countdown").GetComponent<Text>().enabled = false;

		GameObject messageBox = obj("MessageBox", canvas);
		GameObject box = obj("Box", messageBox.transform);
		add<MessageBox>(messageBox, "box", box, "messageLabel", text("Message", box.transform, ""), "icon", add<Image>(obj("Icon", box.transform)),
			"buttonPrefab", buttonPrefab.GetComponent<Button>(), "buttonParent", obj("Buttons", box.transform).transform);
		// The box starts hidden until MessageBox.Create activates it.
		box.SetActive(false);

		set(money, "moneyLabel", moneyLabel);
		set(score, "menu", menu);
		set(ads, "shop", shop);
		set(gameManager, "menu", menu, "money", money, "shop", shop, "cam", cam, "background", duplication, "lightBulbSprite", sprite("light bulb", 1, 1),
			"resurrectButton", resurrect, "explosion", add<Explosion>(explosion));
		// The button template, the explosion and the aircraft were built without a parent and are
		// handed to SceneHost as prefabs.
		SceneHost.prefab(buttonPrefab);
		SceneHost.prefab(explosion);
		aircrafts.ForEach(a => SceneHost.prefab(a.gameObject));
		return canvas;
	}

	/// <summary>
	/// Reads a serialized field, private ones too.
	/// </summary>
	public static object get(object target, string field) {
		// Private fields and fields declared in a base class are found too, through fieldOf.
		return fieldOf(target.GetType(), field).GetValue(target);
	}

	/// <summary>
	/// Finds a shown or hidden object by name below the given one.
	/// </summary>
	public static GameObject find(Transform parent, string name) {
		// The search is depth-first and includes inactive objects. A child's own name is checked
		// before its subtree. It returns null when nothing under parent matches.
		foreach (Transform child in parent.children) {
			GameObject found = child.gameObject.name == name ? child.gameObject : find(child, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	private static FieldInfo fieldOf(Type type, string field) {
		// Each miss moves up one base type. A name that no class in the chain declares ends in an
		// exception once BaseType runs out.
		return type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? fieldOf(type.BaseType, field);
	}

	private static void set(object target, params object[] fieldsAndValues) {
		// The array must hold a name followed by its value for each field; an odd count reads past
		// the end.
		for (int i = 0; i < fieldsAndValues.Length; i += 2) {
			fieldOf(target.GetType(), (string)fieldsAndValues[i]).SetValue(target, fieldsAndValues[i + 1]);
		}
	}

	/// <summary>
	/// Fields are set right after AddComponent, before the component is returned to the caller.
	/// </summary>
	private static T add<T>(GameObject owner, params object[] fieldsAndValues) where T : Component, new() {
		T component = owner.AddComponent<T>();
		set(component, fieldsAndValues);
		return component;
	}

	/// <summary>
	/// A null parent leaves the object at the scene root. The position is local to the parent and
	/// set after parenting.
	/// </summary>
	private static GameObject obj(string name, Transform parent, float x = 0, float y = 0) {
		GameObject created = new GameObject(name);
		created.transform.parent = parent;
		created.transform.localPosition = new Vector3(x, y);
		return created;
	}

	/// <summary>
	/// Only a name and a size are given. The console shows the name wherever a sprite appears.
	/// </summary>
	private static Sprite sprite(string name, float width, float height) {
		return new Sprite { name = name, bounds = new Bounds { size = new Vector3(width, height) } };
	}

	private static AudioClip clip(string name) {
		return new AudioClip { name = name };
	}

	private static Text text(string name, Transform parent, string content) {
		// Labels start white, the one colour ConsolePlayer.describe leaves out of a text's line.
		return add<Text>(obj(name, parent), "text", content, "color", new Color(1, 1, 1));
	}

	private static Button button(string name, Transform parent, UnityAction onClick) {
		// No Image is added here, so describe prints such a button without a colour unless one is
		// added later, as for Buy.
		Button created = add<Button>(obj(name, parent));
		if (onClick != null) {
			created.onClick.AddListener(onClick);
		}
		return created;
	}

	private static Toggle toggle(string name, GameObject parent) {
		return add<Toggle>(obj(name, parent.transform));
	}

	private static AnimatedGUIElement panel(string name, Transform parent, bool shown) {
		GameObject created = obj(name, parent);
		// The Animator state starts as the name plus FadeIn or FadeOut. For example, a hidden
		// "ShopPanel" starts in "ShopPanelFadeOut", which equals its animFadeout, so
		// ConsolePlayer.shownObjects skips it.
		add<Animator>(created, "state", name + (shown ? "FadeIn" : "FadeOut"));
		return add<AnimatedGUIElement>(created, "animFadein", name + "FadeIn", "animFadeout", name + "FadeOut", "isShown", shown);
	}

	private static BuyableAircraft aircraft(string name, int price, float maneuveringSpeed, int maxFuel, float fuelConsumption, float rateOfFire) {
		GameObject created = obj(name, null);
		add<SpriteRenderer>(created, "sprite", sprite(name, 1, 1));
		add<BoxCollider2D>(created);
		add<PlayerTiltController>(created, "maneuveringSpeed", maneuveringSpeed);
		add<FuelControl>(created, "maxFuel", maxFuel, "fuelConsumption", fuelConsumption);
		add<WeaponSystem>(created, "rateOfFire", rateOfFire);
		// The aircraft's components are added before BuyableAircraft, whose name FuelControl and
		// PlayerTiltController read in Start as the prefix of saved upgrade keys.
		return add<BuyableAircraft>(created, "name", name, "price", price, "standardColor", new Color32(255, 255, 255, 255));
	}
}
