using UnityEngine;
using UnityEngine.Advertisements;

using System;

public class AdManager : MonoBehaviour {
	[SerializeField]
	private ShopManager shop = null;
	/// <summary>
	/// The percentage of reward for the player, default ist 10%
	/// </summary>
	[SerializeField]
	private int rewardPercentage = 10;

	/// <summary>
	/// Gets whether an ad is ready fur use.
	/// </summary>
	/// <returns><c>true</c>, if ad is ready, <c>false</c> otherwise.</returns>
	public static bool getAdIsReady() {
		// The placement id must match the one used in showAd.
		return Advertisement.IsReady("rewardedVideo");
	}

	/// <summary>
	/// Shows an ad if available, calling a callback on finish.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void showAd(Action<ShowResult> callback) {
		// If no ad is ready, nothing is shown and the callback is never called.
		if (getAdIsReady()) {
			ShowOptions options = new ShowOptions();
			if (callback != null) {
				options.resultCallback = callback;
			}
			Advertisement.Show("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Returns how many percent of the player's earned coins will be granted in case the ad gets watched.
	/// </summary>
	/// <returns>The reward percentage.</returns>
	public int getRewardPercentage() {
		// E.g. 10 means 10 of every 100 earned coins.
		return rewardPercentage;
	}
}
