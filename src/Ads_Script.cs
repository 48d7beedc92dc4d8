using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Lives on the persistent "Ads" object that the Home scene spawns once. Reached through current.
/// </summary>
public class Ads_Script : MonoBehaviour {

	public static Ads_Script current;
	public string gameId = "1234567";

	void Awake () {
		current = this;
		Advertisement.Initialize (gameId);
	}

	/// <summary>
	/// Interstitial, only while ads are on and one is ready.
	/// </summary>
	public void ShowFullScreenAd () {
		if (GlobalValues.isAdsOn && Advertisement.IsReady ("video")) {
			Advertisement.Show ("video");
		}
	}

	/// <summary>
	/// Returns whether a rewarded video could be shown.
	/// </summary>
	public bool ShowRewardedVideoAd () {
		if (Advertisement.IsReady ("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo");
			return true;
		}
		return false;
	}
}
