/*
 * Runs one gameplay scene. Awake reads the chosen level from MainMenuController and points the
 * player's spline at that level's path. Start registers the static instance, spawns the level
 * prefab, and freezes time until the Okay button is pressed. Every per-level array is read at
 * levelToLoad - 1, so level numbers start at 1. Win and lose both pass through isGameCompleted, so
 * only the first outcome counts, and each shows its panel two seconds later. Static fields carry
 * state to LevelController and back to the menu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Assigned in Start rather than Awake, so other scripts can only use it from their own Start
	/// or later.
	/// </summary>
	public static GameController instance;
	public static bool isReturnedFromFreeMode;
	/// <summary>
	/// Read and cleared by MainMenuController.customStart, which then opens the mode selection
	/// panel instead of the main panel.
	/// </summary>
	public static bool isReturnedFromGamePlay;
	/// <summary>
	/// Level number starting at 1, copied from MainMenuController.selectedLevel in Awake.
	/// </summary>
	public static int levelToLoad;

	/// <summary>
	/// Set by whichever of showWinPanelBefore or showLosePanelBefore runs first; after that, both
	/// calls do nothing.
	/// </summary>
	public bool isGameCompleted;
	public GameObject winPanel;
	public GameObject loseBeforePanel;
	public GameObject losePanel;
	public GameObject pausePanel;
	public GameObject levelPanel;
	public GameObject hurtPanel;
	public GameObject objectivePanel;
	public GameObject objectiveOKButton;
	public GameObject loadingPanel;
	public int currentLevelIndex;
	public GameObject player;
	/// <summary>
	/// Each per-level array below is read at levelToLoad - 1, so it needs an entry for every
	/// playable level.
	/// </summary>
	public float[] playerHealths;
	public float[] LevelTimer;
	public int[] LevelTargets;
	public GameObject[] levelsPrefabs;
	public GameObject[] PlayerPositions;
	public int[] reward;
	public int[] Gold;
	public string[] ObjectivesText;
	public AudioClip[] audioClips;
	public AudioClip[] audioClips_Levels;
	public int remainingEnemies;
	/// <summary>
	/// Becomes true only when Okay is pressed in a level with isTimerEnabled set, and turns false
	/// again when the countdown reaches zero.
	/// </summary>
	bool isTimerActive;
	[SerializeField]
	bool isTimerEnabled;


	// UI Elements
	public static float playerHealthTotal;
	public static float playerHealth;
	public static bool showDeathScene;
	public static bool showArrowSlowMotion;
	public GameObject healthGO;
	public GameObject timerGO;
	public Text timerText;
	float remainingTime;
	public Text objectiveText;
	/// <summary>
	/// Counts kills upward for the "kills/total" label, while remainingEnemies keeps the total read
	/// once at spawn.
	/// </summary>
	int remainingEnemiesCounter;
	public Text remainingEnemiesText;
	int headShotCounter;
	public Text headShots_Text;
	public Text KilledZombies_Text;
	public GameObject popupTextGo;
	public float currentLevelHealth;
	public Image healthImage;
	public float levelCompletionTime;
	public Text levelCompletionTimeText;
	public GameObject AimObject;
	public GameObject[] UI;
	public AudioClip GameWinSound;

	public GameObject currentLevelObject;

	public static int selectedArrow;
	public int arrowCounter;
	public GameObject[] arrowButtons;
	public GameObject[] ArcherArrows;
	public GameObject explosiveObject;
	public GameObject explosiveObjectBlast;
	public AudioClip HeadShotSound;
	public GameObject VP;
	public GameObject NVP;


	// Use this for initialization
	void Awake() {
		levelToLoad = MainMenuController.selectedLevel;
		// Must run after levelToLoad is set, because it indexes levelsPrefabs with it.
		SettingPlayerPosition ();
		// checking if the level is Time  attack
		if (levelToLoad % 4 == 0) {
			Debug.Log ("TA");
			isTimerEnabled = true;
			healthGO.SetActive (false);
			timerGO.SetActive (true);
	
		}
	}
	void Start () {
		instance = this;
		InitializingGame ();
		selectArrow ();
	}

	void InitializingGame(){
		StartCoroutine (showBanner());
		InitializinglevelPrefab ();
	}

	IEnumerator showBanner(){
		yield return new WaitForSeconds(1.0f);
	}

	void SettingPlayerPosition(){
			// Reads the path from the prefab asset, because the level instance is only created
			// later in LevelCo.
			player.GetComponent<SWS.splineMove> ().pathContainer = levelsPrefabs [levelToLoad - 1].GetComponent<LevelController> ().playerPath.GetComponent<SWS.PathManager> ();
	}
	void DisplayTextsHandler(){
		remainingTime = LevelTimer [levelToLoad - 1];
		objectiveText.text = ObjectivesText [levelToLoad - 1];
		// Needs currentLevelObject, so it can only run after LevelCo has instantiated the prefab.
		remainingEnemies = currentLevelObject.GetComponent<LevelController> ().TotalEnemies;
		remainingEnemiesText.text = remainingEnemiesCounter.ToString() + "/" + remainingEnemies.ToString();
	}

	void gameSoundHandler(){
		// A sound preference of 0 plays audio; any other value mutes it, matching the soundon and
		// soundoff buttons in the menu.
		if (PlayerPrefs.GetInt (PP.SoundPrefs) == 0) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
	}

	public void calculatingHealth(){
		// Health as a 0 to 1 fraction: 40 hit points out of 100 gives a fill of 0.4.
		healthImage.fillAmount = player.GetComponent<FPSPlayer> ().hitPoints / player.GetComponent<FPSPlayer> ().maximumHitPoints;
	}

	void InitializinglevelPrefab(){
		StartCoroutine (LevelCo());
		StartCoroutine (TimeScaleOff());
	}

	public void playHeadShotSound(){
		SoundManager.instance.playSoundEffect (HeadShotSound);
	}

	IEnumerator LevelCo(){
		yield return new WaitForSeconds (0f);
		currentLevelObject = Instantiate (levelsPrefabs [levelToLoad - 1]);
		DisplayTextsHandler ();
	}

	IEnumerator TimeScaleOff(){
		// WaitForSeconds runs on scaled time, so the 1.5 s pass before the freeze; Okay later sets
		// timeScale back to 1.
		yield return new WaitForSeconds (1.5f);
		Time.timeScale = 0;
		objectiveOKButton.SetActive (true);
	}

	public void DisableUI(){
		foreach (GameObject G in UI) {
			G.SetActive (false);
		}
		// Hiding the UI also turns off player damage; EnableUI turns both back on.
		PlayerHealth.isDamageActive = false;
	}
	public void EnableUI(){
		foreach (GameObject G in UI) {
			G.SetActive (true);
		}
		PlayerHealth.isDamageActive = true;
	}
	public void makeExplosion(Vector3 Point){
		Instantiate (explosiveObject,Point,Quaternion.identity);
	}
	public void makeExplosionBlast(Vector3 Point){
		Instantiate (explosiveObjectBlast,Point,Quaternion.identity);
	}
	public void selectArrow(){
		foreach (GameObject G in ArcherArrows) {
			G.SetActive (false);
		}
		// selectedArrow is set by MainMenuController.updateSelectedArrow and must be a valid
		// ArcherArrows index.
		ArcherArrows [selectedArrow].SetActive (true);
	}
	public void enableAimObject(){
		// Turning the object off and on again re-runs its OnDisable and OnEnable, so anything
		// started on enable begins again.
		AimObject.SetActive (false);
		AimObject.SetActive (true);
	}

	void Update () {
		if (isTimerActive) {
			timer ();
		}
	}
	void timer(){
		remainingTime -= Time.deltaTime;
		// The cast truncates, so 12.7 seconds shows as "12"; at zero or below, the lose path runs
		// once because the timer is switched off.
		timerText.text = ((int)remainingTime).ToString();
		if (remainingTime <= 0) {
			isTimerActive = false;
			showLosePanelBefore();
		}
	}
	public void UpdatingRemainingEnemies(){
		remainingEnemiesCounter++;
		remainingEnemiesText.text = remainingEnemiesCounter.ToString() + "/" + remainingEnemies.ToString();
	}

	public void gamePlayButtonClick(Button B){
		// Dispatches on the button's GameObject name, so the scene's button names must match these
		// strings exactly.
		switch (B.name) {
		case "Okay":
			objectivePanel.SetActive (false);
			Time.timeScale = 1;
			if (isTimerEnabled) {
				isTimerActive = true;
			}
			break;

		case "pause":
			Time.timeScale = 0;
			// Pause always mutes; resume brings the volume back through gameSoundHandler,
			// following the stored preference.
			AudioListener.volume = 0;
			pausePanel.SetActive (true);
			break;

		case "resume":
			Time.timeScale = 1;
			pausePanel.SetActive (false);
			gameSoundHandler ();
			break;

		case "next":
			// Ads are shown only once PP.levelLockPrefs is above 2.
			if (PlayerPrefs.GetInt (PP.levelLockPrefs) > 2) {
				AdsManager.instance.ShowAd ();
			}
			Time.timeScale = 1;
			// next, restart and levels set this flag so the menu opens on mode selection; home
			// leaves it alone.
			isReturnedFromGamePlay = true;
			loadingPanel.SetActive (true);
			SceneManager.LoadScene ("mainmenu");
			break;

		case "restart":
			if (PlayerPrefs.GetInt (PP.levelLockPrefs) > 2) {
				AdsManager.instance.ShowAd ();
			}
			isReturnedFromGamePlay = true;
			loadingPanel.SetActive (true);
			SceneManager.LoadScene("mainmenu");
			break;

		case "home":
			if (PlayerPrefs.GetInt (PP.levelLockPrefs) > 2) {
				AdsManager.instance.ShowAd ();
			}
			Time.timeScale = 1;
			loadingPanel.SetActive (true);
			SceneManager.LoadScene ("mainmenu");
			break;

		case "levels":
			if (PlayerPrefs.GetInt (PP.levelLockPrefs) > 2) {
				AdsManager.instance.ShowAd ();
			}
			isReturnedFromGamePlay = true;
			Time.timeScale = 1;
			loadingPanel.SetActive (true);
			SceneManager.LoadScene ("mainmenu");
			break;
		}
	}

	public void PopUpTextDisplay(string Message){
		popupTextGo.GetComponent<Text> ().text = Message;
		popupTextGo.SetActive (true);
		// Each call starts its own hide timer, so an earlier timer can hide a newer message early.
		StartCoroutine (HidePopUpText (2.5f));
	}

	public void showWinPanelBefore(){
		if (isGameCompleted == false) {
			SoundManager.instance.playSoundEffect (GameWinSound);
			SoundManager.instance.BGSoundED (false);
			isGameCompleted = true;
			gameWinFunction ();
			StartCoroutine (showWinPanelAfter (2.0f));
		}
	}

	void gameWinFunction(){
		// Progress unlocks only when the highest unlocked level is won. For example, with a stored
		// 4, winning level 5 stores 5, while winning level 3 leaves 4. Cash is added on every win.
		if (PlayerPrefs.GetInt (PP.levelLockPrefs) == levelToLoad-1 && PlayerPrefs.GetInt (PP.levelLockPrefs) < 14) {
			PlayerPrefs.SetInt (PP.levelLockPrefs, PlayerPrefs.GetInt (PP.levelLockPrefs) + 1);
		}
		PlayerPrefs.SetInt (PP.CashPrefs, PlayerPrefs.GetInt (PP.CashPrefs) + reward [levelToLoad - 1]);
		PlayerHealth.instance.savingStars ();
	}
	public void showLosePanelBefore(){
		if (isGameCompleted == false) {
			if (PlayerPrefs.GetInt (PP.levelLockPrefs) > 2) {
				VP.SetActive (true);
			}
			isGameCompleted = true;
			StartCoroutine (showLosePanelAfter (2.0f));
		}
	}

	public void startnewlevel(Button B){
		// The button name is the level number; reloading the scene makes Awake read the new
		// selectedLevel.
		MainMenuController.selectedLevel = int.Parse (B.name);
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}

	IEnumerator showWinPanelAfter(float sec){
		yield return new WaitForSeconds (sec);
		winPanel.SetActive (true);
	}
	IEnumerator showLosePanelAfter(float sec){
		yield return new WaitForSeconds (sec);
		// Unlike the win panel, the lose panel freezes time and mutes audio.
		Time.timeScale = 0;
		AudioListener.volume = 0;
		losePanel.SetActive (true);
	}
	IEnumerator HidePopUpText(float sec){
		yield return new WaitForSeconds (sec);
		popupTextGo.SetActive (false);
	}

	string PopUpTextContainer(int MessageIndex){
		string Message = string.Empty;
		// Index 0 also counts a headshot; any index other than 0 or 1 returns an empty string.
		switch (MessageIndex) {
		case 0:
			Message = "HeadShots+";
			headShotCounter++;
			break;
		case 1:
			Message = "Health++";
			break;
		}
		return Message;
	}
	void playAudioClip(AudioClip A){
		// Needs an AudioSource on the same GameObject.
		GetComponent<AudioSource> ().clip = A;
		GetComponent<AudioSource> ().Play ();
	}

	public void showRewardedVideoLevels(){
		AdsManager.instance.RewardedVideo ();
	}

	public void GiveRewardLevels(){
		// Raises the unlock value by one, up to 15 (a win stops at 14), then returns to the menu
		// on mode selection.
		if (PlayerPrefs.GetInt (PP.levelLockPrefs) < 15) {
			PlayerPrefs.SetInt (PP.levelLockPrefs, PlayerPrefs.GetInt (PP.levelLockPrefs) + 1);
		}
		ShowNVP (false);
		isReturnedFromGamePlay = true;
		SceneManager.LoadScene ("mainmenu");
		Debug.Log ("Reward Given");
	}

	/// <summary>
	/// true only shows NVP; false hides both VP and NVP.
	/// </summary>
	public void ShowNVP(bool B){
		if (B == true) {
			NVP.SetActive (true);
		} else {
			VP.SetActive (false);
			NVP.SetActive (false);
		}
	}
}
