using UnityEngine;
using UnityEngine.SceneManagement;
using StartApp;

/// <summary>
/// Shows interstitials and rewarded videos, and hands a watched video's reward to the open scene.
/// </summary>
public class AdsManager : MonoBehaviour {

	public static AdsManager instance;

	void Start () {
		// Kept across scene loads like SoundManager; later copies destroy themselves.
		if (instance == null) {
			instance = this;
		} else {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	public void ShowAd(){
		StartAppWrapper.showAd ("interstitial");
	}

	public void RewardedVideo(){
		bool inGameplay = SceneManager.GetActiveScene ().name == "gameplay";
		if (StartAppWrapper.showAd ("rewarded video")) {
			if (inGameplay) {
				GameController.instance.GiveRewardLevels ();
			} else {
				MainMenuController.instance.GiveRewardLevels ();
			}
		} else if (inGameplay) {
			GameController.instance.ShowNVP (true);
		} else {
			MainMenuController.instance.ShowNVP (true);
		}
	}
}
