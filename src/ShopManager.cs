using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements; // for ad stuff
using System.Collections.Generic;

public class ShopManager : MonoBehaviour {

	[SerializeField] private int maxUpgrades = 5; // number of times you can upgrade every property

	[SerializeField] private Color colorCanAfford, colorCannotAfford; // color of the aircraft image, the buy button and the price label (can afford, cannot afford)

	[SerializeField] private List<BuyableAircraft> availableAircrafts; // list of all aircrafts which are available in the shop

	[SerializeField] private GameObject nextAircraft, prevAircraft; // navigation arrows (visibility is handled in the script)
	[SerializeField] private Image aircraftImg; // image of the currently selected aircraft (shown in the shop)
	[SerializeField] private Button buttonBuy; // Buy/Select button
	[SerializeField] private Text buttonBuyText; // Text of the Buy/Select button ("Play")
	[SerializeField] private Text priceLabel; // Text of the price label
	[SerializeField] private MoneyManager money; // reference to MoneyManager
	[SerializeField] private Text nameLabel;
	[SerializeField] private Text //labels for properties
	maneuveringSpeedLabel, maxFuelLabel, fuelConsumptionLabel, rateOfFireLabel;
	[SerializeField] private Button // Upgrade buttons for properties
	maneuveringSpeedUpgradeButton, maxFuelUpgradeButton, fuelConsumptionUpgradeButton, rateOfFireUpgradeButton;

	private int selectedAircraftID = 0; // ID of the currently selected aircraft
	private string
	nameLabelText, // text of aircraft name label
	priceLabelText, // text of the price label
	maneuveringSpeedText, // text of the maneuvering speed label
	maxFuelText, // text of the max fuel label
	fuelConsumptionText, // text of the fuel consumption label
	rateOfFireText; // text of the rate of fire label
	[SerializeField] private GameObject adOffer; // offer to watch an ad and get money (get visibility when not enough money and ad ready)
	[SerializeField] private Text adOfferLabel; // the label of the ad offer (this is for the button)
	[SerializeField] private AdManager ads; // reference to AdManager
	[SerializeField] private Sprite coinSprite; // sprite of a coin for messageboxes
	[SerializeField] private List<Color32> availableColors; // colors aircrafts can be

	[SerializeField] private float // upgrades for aircrafts
	maneuveringSpeedUpgrade,
	fuelConsumptionUpgrade,
	rateOfFireUpgrade;
	[SerializeField] private int // base prices for upgrading
	maneuveringSpeedPrice,
	maxFuelUpgrade,
	maxFuelPrice,
	fuelConsumptionPrice,
	rateOfFirePrice;

	private bool isShown; // whether the shop is the current shown menu

	private Vector3 touchDirection; // direction of the swipe

	void Start () {

		// set variables and get language strings
		priceLabelText = priceLabel.text;
		nameLabelText = nameLabel.text;
		maneuveringSpeedText = maneuveringSpeedLabel.text;
		maxFuelText = maxFuelLabel.text;
		fuelConsumptionText = fuelConsumptionLabel.text;
		rateOfFireText = rateOfFireLabel.text;

		// attempt to migrate from old savefile:

		// first loop is for converting already bought aircrafts
		for (int i = 0; i < availableAircrafts.Count; i++) { // loop all available aircrafts
			// Old saves keyed ownership by list index, so this is only right while the list order
			// matches the old build; an existing name key is left as it is, never cleared.
			if (PlayerPrefs.GetInt("ownsAC_" + i, 0) == 1) { // if aircraft is stored via old method (int)
				string name = availableAircrafts[i].getName(); // name of the aircraft
				PlayerPrefs.SetInt("ownsAC_" + name, 1); // convert the save to new method (by name)
			}
		}

		// second step just converts the selected aircraft
		int selectedAC = PlayerPrefs.GetString("selectedAircraft", string.Empty) == string.Empty ? PlayerPrefs.GetInt("selectedAircraft", 0) : -1; // get selected aircraft with old method (with PlayerPrefs.GetInt())
		if (selectedAC != -1) { // if selectedAircraft has never been saved with old method
			// An old int index at or beyond the list count throws here, so aircraft must not be
			// removed from the list before old saves have migrated.
			PlayerPrefs.SetString("selectedAircraft", availableAircrafts[selectedAC].getName()); // save selectedAircraft by name
		}

		// find the save aircraft
		selectedAircraftID = 0; // default value
		// A saved name that no longer matches any aircraft falls back to index 0.
		for (int i=0; i<availableAircrafts.Count; i++) { // loop all available aircrafts
			if (availableAircrafts[i].getName() == PlayerPrefs.GetString("selectedAircraft", availableAircrafts[0].getName())) { // if aircraft is saved aircraft
				selectedAircraftID = i; // set it as selected aircraft
				break; // stop looping
			}
		}

		showAircraft(selectedAircraftID); // show the saved aircraft in the beginning

	}

	void Update () {
		if (Input.touchCount > 0 && isShown) { // check whether one or more fingers are touching the screen and whether the shop menu is the current open menu
			Touch screenTouch = Input.GetTouch(0); // get the first touch
			if (screenTouch.phase == TouchPhase.Began) { // if the finger just touched the screen
				touchDirection = new Vector3(); // reset the touch direction
			}

			if (screenTouch.phase == TouchPhase.Moved) { // if the finger is moved on the screen
				touchDirection = screenTouch.deltaPosition; // set touch direction to the new direction
			} else if (screenTouch.phase == TouchPhase.Ended && Mathf.Abs(touchDirection.y) <= 8) {
				// if Ended phase is reached and there was no significant movement on y-Axis (otherwise the swiping would always be detected even for vertical swiping, because whenever the touch/swipe goes in a certain direction, it will always slightly go in x-Axis and y-Axis)
				print(touchDirection.x);
				// Only the delta of the last Moved frame counts, not the whole swipe, so a slow
				// drag may not register.
				if (touchDirection.x >= 3) { // if swiped to the right
					showNext(-1); // show previous aircraft
				} else if (touchDirection.x <= -3) { // if swiped to the left
					showNext();  // show next aircraft
				}
			}

		}
	}

	public GameObject getAircraft (int index) { // find an aircraft by index
		// A negative index is not caught here and throws.
		if (availableAircrafts.Count >= index + 1 && availableAircrafts[index] != null) { // if index is not out of array
			return availableAircrafts[index].gameObject; // return GameObject (Prefab)
		} else { // aircraft at given index not found
			return null;
		}
	}

	public GameObject getAircraft (string name) { // find aircraft by name
		foreach (BuyableAircraft ac in availableAircrafts) { // loop all available aircrafts
			if (ac.getName() == name) { // if right name
				return ac.gameObject; // return the GameObject
			}
		}
		return null; // aircraft with given name not found
	}

	public List<BuyableAircraft> getAircrafts () { // get a list of all available aircrafts
		return availableAircrafts;
	}

	public void updateNavigationArrows () { // determine whether to show next and prev navigation arrows
		// Arrows show only when a neighbour exists, matching the range check in showAircraft.
		prevAircraft.SetActive (selectedAircraftID >= 1);
		nextAircraft.SetActive (availableAircrafts.Count - 1 > selectedAircraftID);
	}

	public void showNext (int amount = 1) { // show next/prev aircraft (amount is direction, default: next aircraft)
		showAircraft(selectedAircraftID + amount);
	}

	public void showAircraft (int index) { // show shop scremm for aircraft

		// Out-of-range indexes are ignored silently, so swiping past either end does nothing.
		if (availableAircrafts.Count > index && index >= 0) { // if the index exists

			selectedAircraftID = index; // set selected aircraft
			BuyableAircraft ac = availableAircrafts[index]; // get aircraft
			aircraftImg.sprite = ac.GetComponent<SpriteRenderer>().sprite; // set aircraft image
			updateNavigationArrows (); // update navigation

			// now: buy/select button things
			bool canAfford = ac.getPrice () <= money.getMoney(); // can the user afford this aircraft?

			// set color of button depending on whether the user can afford this aircraft and whether he already has bought it
			if (!canAfford && PlayerPrefs.GetInt("ownsAC_" + availableAircrafts[selectedAircraftID].getName(), 0) == 0) { // if he cannot afford the aircraft and has not bought it
				aircraftImg.color = new Color32(40, 40, 40, 150); // make the aircraft image darker
			} else {
				aircraftImg.color = new Color32(255, 255, 255, 255); // default color
			}

			// second thing: make buttons interactable/uninteractable
			bool hasBought = selectedAircraftID == 0 || PlayerPrefs.GetInt("ownsAC_" + availableAircrafts[index].getName(), 0) == 1; // has the user already bought the aircraft?
			bool currentlySelected = PlayerPrefs.GetString ("selectedAircraft") == availableAircrafts[selectedAircraftID].getName(); // is this the aircraft the user currently has selected?
			// Owned aircraft stay selectable even when the player is short of money.
			buttonBuy.interactable = canAfford || hasBought; 
			buttonBuy.GetComponent<Image>().color = currentlySelected ? 
				new Color32(199, 199, 199, 255) : (!hasBought && canAfford ? new Color32(0, 255, 0, 128) : new Color32(255, 255, 255, 255));
			
			buttonBuyText.text = hasBought ? (currentlySelected ? "Currently selected" : "Select") : "Buy"; // set the label of the button accordingly (with respect to language)

			// price label stuff (show how much this aircraft costs and color label depending on whether the user can afford or not)
			priceLabel.text = hasBought ? string.Empty : priceLabelText.Replace ("%price%", ac.getPrice().ToString()); // set price label accordingly (with respect to language)
			if (!hasBought) {
				priceLabel.color = canAfford ? colorCanAfford : colorCannotAfford; // set label color accordingly (can/cannot afford)
			}

			// upgrade buttons (whether they are intareactable depends on whether the maximum number of upgrades has been exceeded)
			maneuveringSpeedUpgradeButton.interactable = getCanUpgrade("maneuvering speed");
			maxFuelUpgradeButton.interactable = getCanUpgrade("max fuel capacity");
			fuelConsumptionUpgradeButton.interactable = getCanUpgrade("fuel consumption");
			rateOfFireUpgradeButton.interactable = getCanUpgrade("rate of fire");

			// labels with aircraft properties(with respect to language)
			nameLabel.text = nameLabelText.Replace("%name%", ac.getName());
			// Shows the upgraded value from prefs when one exists, otherwise the prefab default,
			// with two decimals.
			maneuveringSpeedLabel.text = maneuveringSpeedText.Replace("%maneuveringSpeed%", PlayerPrefs.GetFloat(ac.getName() + "_maneuverSpeed", ac.GetComponent<PlayerTiltController>().getManeuveringSpeed()).ToString("F2"));
			maxFuelLabel.text = maxFuelText.Replace("%maxFuel%", PlayerPrefs.GetInt(ac.getName() + "_maxFuel", ac.GetComponent<FuelControl>().getMaxFuel()).ToString("F2"));
			fuelConsumptionLabel.text = fuelConsumptionText.Replace("%fuelConsumption%", PlayerPrefs.GetFloat(ac.getName() + "_fuelConsumption", ac.GetComponent<FuelControl>().getFuelConsumption()).ToString("F2"));
			rateOfFireLabel.text = rateOfFireText.Replace ("%rateOfFire%", PlayerPrefs.GetFloat(ac.getName() + "_rateOfFire", ac.GetComponent<WeaponSystem>().getRateOfFire()).ToString("F2"));

			// Depends on hasBought and canAfford above, so earning money or buying hides the offer
			// on the next refresh.
			adOffer.SetActive ( // set adOffer's visibility
			                   !hasBought // only visible when aircraft is not owned
			                   && !canAfford // only visible when the user cannot afford this aircraft
			                   && AdManager.getAdIsReady() // only visible when ad is ready
			                   ); 
		}
	}

	public void Select () { // Buy/Select button has been hit
		string selectedAircraftName = availableAircrafts[selectedAircraftID].getName(); // get name of aircraft
		// Money is only checked by the button state in showAircraft; this method does not re-check
		// it before subtracting.
		if (selectedAircraftID != 0 && PlayerPrefs.GetInt ("ownsAC_" + selectedAircraftName, 0) == 0) { // if the aircraft is not the base aircraft and the user doesn't own it already
			PlayerPrefs.SetInt ("ownsAC_" + selectedAircraftName, 1); // unlock this aircraft for user
			money.addMoney (-availableAircrafts[selectedAircraftID].getPrice ()); // subtract aircraft price from the user's money

			// Roboadvertising
			RACustomEvents.aircraftBought(selectedAircraftID, selectedAircraftName);

			// GPlay
			if (Social.localUser.authenticated) {
				Social.ReportProgress ("ACHIEVEMENT_FIRST_AIRCRAFT_ID", 100f, success => {}); // Mc Doof
				if (selectedAircraftName == "White Eagle") {
					Social.ReportProgress("ACHIEVEMENT_WHITE_EAGLE_ID", 100f, success => {}); // White Eagle
				} else if (selectedAircraftName == "A.N.T") {
					Social.ReportProgress("ACHIEVEMENT_ANT_ID", 100f, success => {}); // A.N.T
				} else if (selectedAircraftName == "Big Boy") {
					Social.ReportProgress("ACHIEVEMENT_BIG_BOY_ID", 100f, success => {}); // Big Boy
				}
			}
		}
		// select the aircraft by the user
		PlayerPrefs.SetString ("selectedAircraft", availableAircrafts [selectedAircraftID].getName ());
		refresh ();  // refresh the shop
	}

	public void refresh () { // reload content (money, ...?)
		showAircraft (selectedAircraftID);
	}

	public void OnAdFinished () { // user gets a reward for watching an ad
		// Integer maths with a +1 floor, so the reward is never below one coin; e.g. 20 percent of
		// 1234 coins gives 246 + 1 = 247.
		int reward = (ads.getRewardPercentage () * money.getMoney ()) / 100 + 1; // reward: x percent of total amount of money
		money.addMoney (reward); // add the money
		MessageBox box = MessageBox.Instance(); // create messagebox
		box.Create ("Thank you for watching this short ad!\n\n+" + reward + " coins", coinSprite); // show the user what he got
		box.addButton ("OK", MessageBoxAction.CLOSE); // add a button to close MessageBox
	}

	public void OnAdFailure () { // ad could not be displayed
		MessageBox box = MessageBox.Instance (); // create messagebox
		box.Create ("An error occured. Please try again."); // explain what happened to the user
		box.addButton ("OK", MessageBoxAction.CLOSE); // add a button to close messageBox
	}

	public void OnAdSkipped () { // user skipped the ad
		MessageBox box = MessageBox.Instance (); // create messagebox
		box.Create ("You skipped the video. You only get a reward for watching the whole ad."); // explain what came to the user
		box.addButton ("OK", MessageBoxAction.CLOSE); // add a button to close messageBox
	}

	public void OnAdOver () { // refresh shop when an ad is over
		refresh ();
	}

	public bool getIsShown () { // whether the user has this menu opened at the moment
		return isShown;
	}

	public void setIsShown (bool isShown) { // set the isShowm property
		this.isShown = isShown;
	}

	public void showAd () { // show an ad
		AdManager.showAd (handleShowResult); // call AdManager to show an ad and set the callback function to handleShowResult
	}

	public void handleShowResult (ShowResult result) { // callback function to catch the result from a video ad (Skipped, Failed, Finished)
		switch (result) {
		case ShowResult.Finished: // ad has ended
			OnAdFinished();
			break;
		case ShowResult.Failed: // an error occured
			OnAdFailure();
			break;
		case ShowResult.Skipped: // ad has been skipped
			OnAdSkipped();
			break;
		default: break;
		}

		// Runs for every result, including failure and skip, so the shop always shows fresh money
		// and ad readiness.
		OnAdOver(); // generic callback
	}

	public void askForUpgrade (string property) { // ask the user whether he/she really wants to purchase an aircraft (with MessageBox)
		MessageBox msgBox = MessageBox.Instance();

		int price = 0;
		BuyableAircraft ac = availableAircrafts [selectedAircraftID];
		switch (property) { // get the price for the corresponding upgrade depending on the selected aircraft and the selected upgrade
		case "maneuvering speed":
			float oldMS = ac.GetComponent<PlayerTiltController> ().getManeuveringSpeed ();
			float newMS = PlayerPrefs.GetFloat (ac.getName () + "_maneuverSpeed", oldMS);
			// The exponent is the upgrade count so far plus one; e.g. base 3 after two upgrades
			// costs 3^3 = 27 coins. The count is rounded, as stored float steps drift slightly.
			price = (int)Mathf.Pow (maneuveringSpeedPrice, Mathf.Round ((newMS - oldMS) / maneuveringSpeedUpgrade) + 1);
			break;
		case "max fuel capacity":
			int oldMF = ac.GetComponent<FuelControl> ().getMaxFuel ();
			int newMF = PlayerPrefs.GetInt (ac.getName () + "_maxFuel", oldMF);
			// Integer division here, so a partial fuel step rounds down in the exponent.
			price = (int)Mathf.Pow (maxFuelPrice, (newMF - oldMF) / maxFuelUpgrade + 1);
			break;
		case "fuel consumption":
			float oldFC = ac.GetComponent<FuelControl> ().getFuelConsumption ();
			float newFC = PlayerPrefs.GetFloat (ac.getName () + "_fuelConsumption", oldFC);
			// Consumption upgrades lower the value, so the difference is taken the other way round
			// to keep the count positive.
			price = (int)Mathf.Pow (fuelConsumptionPrice, Mathf.Round ((oldFC - newFC) / fuelConsumptionUpgrade) + 1);
			break;
		case "rate of fire":
			float oldROF = ac.GetComponent<WeaponSystem> ().getRateOfFire ();
			float newROF = PlayerPrefs.GetFloat (ac.getName () + "_rateOfFire", oldROF);
			price = (int)Mathf.Pow (rateOfFirePrice, Mathf.Round ((newROF - oldROF) / rateOfFireUpgrade) + 1);
			break;
		// An unknown property leaves price at 0, and Upgrade then does nothing because
		// getCanUpgrade returns false.
		default:
			break;
		}

		msgBox.Create("Would you like to upgrade the " + property + " of this aircraft for " + price + " coins?"); // create messagebox

		// add callback ("Yes" button)
		msgBox.addButton("Yes", delegate {
			// Money is re-checked on confirm because it may have changed while the box was open.
			if (money.getMoney() >= price) { // if the user has enough money
				money.addMoney(-price); 	// buy the aircraft
				// Money is taken before the upgrade limit is checked inside Upgrade.
				Upgrade(property);			// upgrade the aircraft
				msgBox.Close();				// close messagebox
			} else { // user has not enough money
				// show a messagebox
				msgBox.Create("Sorry, you don't have enough money to buy this upgrade :(");
				msgBox.addButton("OK", MessageBoxAction.CLOSE);
			}
		});
		msgBox.addButton("No", MessageBoxAction.CLOSE); // close messagebox
	}

	public void Upgrade (string property) { // upgrade an aircraft's property
		// The limit is checked against stored values, so the prefab defaults must stay the same
		// for old saves to keep counting correctly.
		if (getCanUpgrade(property)) { // if user is allowed to upgrade this property (there is a max upgrade amount per property!)
			BuyableAircraft ac = availableAircrafts[selectedAircraftID];
			switch (property) {						// increment/decrement current value and save it
			case "maneuvering speed":
				float oldMS = ac.GetComponent<PlayerTiltController>().getManeuveringSpeed();
				float newMS = PlayerPrefs.GetFloat(ac.getName() + "_maneuverSpeed", oldMS) + maneuveringSpeedUpgrade;
				PlayerPrefs.SetFloat(ac.getName() + "_maneuverSpeed", newMS);
				break;
			case "max fuel capacity":
				int oldMF = ac.GetComponent<FuelControl>().getMaxFuel();
				int newMF = PlayerPrefs.GetInt(ac.getName() + "_maxFuel", oldMF) + maxFuelUpgrade;
				PlayerPrefs.SetInt(ac.getName() + "_maxFuel", newMF);
				break;
			case "fuel consumption":
				float oldFC = ac.GetComponent<FuelControl>().getFuelConsumption();
				float newFC = PlayerPrefs.GetFloat(ac.getName() + "_fuelConsumption", oldFC) - fuelConsumptionUpgrade;
				PlayerPrefs.SetFloat(ac.getName() + "_fuelConsumption", newFC);
				break;
			case "rate of fire":
				float oldROF = ac.GetComponent<WeaponSystem>().getRateOfFire();
				float newROF = PlayerPrefs.GetFloat(ac.getName() + "_rateOfFire", oldROF) + rateOfFireUpgrade;
				PlayerPrefs.SetFloat(ac.getName() + "_rateOfFire", newROF);
				break;
			default:
				break;
			}
			refresh(); // refresh the shop to continually show the new settings
		}
	}

	private bool getCanUpgrade (string property) { // determine whether an upgrade for a given property is possible (max amount) e.g. getCanUpgrade("maneuvering speed");
		BuyableAircraft ac = availableAircrafts[selectedAircraftID];
		switch (property) {
		case "maneuvering speed":
			float oldMS = ac.GetComponent<PlayerTiltController>().getManeuveringSpeed();
			float newMS = PlayerPrefs.GetFloat(ac.getName() + "_maneuverSpeed", oldMS);
			// The stored steps are counted, rounded as float steps drift slightly: the cap is reached
			// after maxUpgrades steps, e.g. 5 steps of 0.5 from 2 stop at 4.5.
			return Mathf.Round((newMS - oldMS) / maneuveringSpeedUpgrade) < maxUpgrades;
		case "max fuel capacity":
			int oldMF = ac.GetComponent<FuelControl>().getMaxFuel();
			int newMF = PlayerPrefs.GetInt(ac.getName() + "_maxFuel", oldMF);
			return newMF < oldMF + maxUpgrades * maxFuelUpgrade;
		case "fuel consumption":
			float oldFC = ac.GetComponent<FuelControl>().getFuelConsumption();
			float newFC = PlayerPrefs.GetFloat(ac.getName() + "_fuelConsumption", oldFC);
			// Consumption goes down, so the steps are counted the other way round here.
			return Mathf.Round((oldFC - newFC) / fuelConsumptionUpgrade) < maxUpgrades;
		case "rate of fire":
			float oldROF = ac.GetComponent<WeaponSystem>().getRateOfFire();
			float newROF = PlayerPrefs.GetFloat(ac.getName() + "_rateOfFire", oldROF);
			return Mathf.Round((newROF - oldROF) / rateOfFireUpgrade) < maxUpgrades;
		default:
			return false;
		}
	}


}
