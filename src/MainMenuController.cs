/*
 * Runs the main menu. Mode and level buttons are unlocked from PP.levelLockPrefs; archers and
 * arrows are bought with cash kept in PlayerPrefs. It also toggles sound and loads the gameplay
 * scene. Choices reach gameplay through static fields. Buttons are told apart by their GameObject
 * name, which is either a command string or a number starting at 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Threading;

public class MainMenuController : MonoBehaviour {
	public static MainMenuController instance;

	public GameObject mainMenupanel;
	public GameObject modeSelectionPanel;
	public GameObject levelSelectionPanel;
	public GameObject settingsPanel;
	public GameObject weaponSelectionPanel;
	public GameObject loadingPanel;
	public GameObject Objects3D;
	public GameObject Arrows3D;
	public GameObject MainObjectGO;
	public GameObject MainObjectGo2;
	/// <summary>
	/// Indexed by both selectedGun and selectedArrow, so it must cover both ranges.
	/// </summary>
	public GameObject[] stoppingPoints;
	public int selectedGun;
	public int selectedArrow;
	public GameObject[] soundOn;
	public static int selectedMode;
	/// <summary>
	/// Level number starting at 1, taken from a button name and read by GameController.Awake in the
	/// next scene.
	/// </summary>
	public static int selectedLevel;
	public GameObject levelsButtonGo;
	public GameObject[] modesButtonsList;
	public GameObject[] levelsButtonList;
	public GameObject ArrowsUI;
	public GameObject ArchersUI;
	public GameObject playButtonGo;
	public GameObject lockGO;
	public GameObject buyButton;
	public GameObject buyButton2;
	public GameObject[] gunProperties;
	public GameObject[] ArrowProperties;
	public int[] gunsPrices;
	public int [] ArrowPrices;
	public GameObject notEnoughCash;
	public Text priceText;
	public Text cashText;
	public GameObject price;
	public static int currentSelectedGun;

	public static int currentSelectedArrow;

	public AudioClip ButtonClick;
	public AudioClip Swipe;
	public GameObject NAC;


	// Advertisements Work
	public GameObject VP;
	public GameObject NVP;
	/// <summary>
	/// 1 brings back the arrow preview and 2 the archer preview once VP and NVP close; Start sets
	/// it to 2.
	/// </summary>
	int AOAIndex = 1;

	public GameObject freecashButton;
	public static int rewardValue;
	void Awake() {
		instance = this;
	}


	// Use this for initialization
	void Start () {
		AOAIndex = 2;
		Time.timeScale = 1;
		customStart ();
		modesLockingUnlocking ();

		if (PlayerPrefs.GetInt (PP.levelLockPrefs) > 2) {
			freecashButton.SetActive (true);
		}
	}

	public void threadingTutorial(){
		// Starts a background thread whose only work is logging a message.
		ThreadStart childRef = new ThreadStart (childThreadFunc);
		Thread childThread = new Thread (childRef);
		childThread.Start ();

	}

	public void childThreadFunc(){
		Debug.Log ("Child Thread Started");
	}

	public void rewardCash(){
		PlayerPrefs.SetInt(PP.CashPrefs, PlayerPrefs.GetInt (PP.CashPrefs) + 100);
		cashTextUpdate ();
	}

	void cashTextUpdate(){
		cashText.text = PlayerPrefs.GetInt (PP.CashPrefs).ToString ();
	}

	public void ShowNVP(bool B){
		if (B == true) {
			NVP.SetActive (true);
		} else {
			VP.SetActive (false);
			NVP.SetActive (false);
			// Brings back whichever 3D preview was hidden when VP was shown.
			if (AOAIndex == 1) {
				Arrows3D.SetActive (true);
			} else if (AOAIndex == 2) {
				Objects3D.SetActive (true);
			}

		}
	}

	void customStart(){
		if (GameController.isReturnedFromGamePlay) {
			// Both flags are cleared, so a later menu load opens the main panel again.
			GameController.isReturnedFromGamePlay = false;
			modeSelectionPanel.SetActive (true);
			GameController.isReturnedFromFreeMode = false;
		}
		cashTextUpdate ();
		if (PlayerPrefs.GetInt (PP.SoundPrefs) == 0) {
			soundOn [0].SetActive (true);
			soundOn [1].SetActive (false);
			AudioListener.volume = 1;
		} else {
			soundOn [0].SetActive (false);
			soundOn [1].SetActive (true);
			AudioListener.volume = 0;
		}
		// Any exception, for example when SoundManager.instance is not set yet, is swallowed so
		// the rest of the setup is unaffected.
		try{
			SoundManager.instance.BGSoundED (true);
		}catch{
		}
	}

	public void showVP(){
		VP.SetActive (true);
		Arrows3D.SetActive (false);
		Objects3D.SetActive (false);
	}

	void Update () {
		// Each frame moves a share of the remaining distance, which eases the movement: at 60 fps,
		// about 8% per frame.
		MainObjectGO.transform.position = Vector3.Lerp (MainObjectGO.transform.position, stoppingPoints [selectedGun].transform.position, Time.deltaTime * 5f);
		MainObjectGo2.transform.position = Vector3.Lerp (MainObjectGo2.transform.position, stoppingPoints [selectedArrow].transform.position, Time.deltaTime * 5f);
	}

	public void modesLockingUnlocking(){
		int level = PlayerPrefs.GetInt (PP.levelLockPrefs);
		// Unlocks mode buttons 0 through level / 4, with at most 3 as the top index. A stored 9
		// unlocks indices 0 to 2.
		int buttonsToUnlock = level / 4;
		if (buttonsToUnlock >= 4) {
			buttonsToUnlock = 3;
		}
		for(int i=0;i<=buttonsToUnlock;i++){
			modesButtonsList [i].GetComponent<Button> ().interactable = true;
		}
	}
	public void levelsLockingUnlocking(int ModeClicked){
		int level = PlayerPrefs.GetInt (PP.levelLockPrefs);
		selectedMode = ModeClicked;
		int buttonsToUnlock = 0;
		// Mode m holds levels 4(m-1)+1 to 4m. With a stored 6 in mode 2, 6 - 4 = 2 unlocks indices
		// 0 to 2, which are levels 5 to 7. A negative result unlocks nothing.
		if (ModeClicked * 4 <= level) {
			buttonsToUnlock = 3;
		} else {
			buttonsToUnlock = level - (ModeClicked - 1) * 4;
		}
		// Everything is locked and cleared first, so buttons from an earlier mode do not stay
		// enabled.
		foreach (GameObject G in levelsButtonList) {
			G.GetComponent<Button> ().interactable = false;
			G.GetComponent<Stars> ().disableStars ();
		}
		// Mode 4 shows only three level buttons.
		if (selectedMode == 4) {
			levelsButtonList [3].SetActive (false);
		} else{
			levelsButtonList [3].SetActive (true);
		}

		for(int i=0;i<=buttonsToUnlock;i++){
			levelsButtonList [i].GetComponent<Button> ().interactable = true;
			// Renames the button to its level number so LevelsButtonClick can parse it: mode 2
			// with i = 1 becomes "6".
			levelsButtonList [i].name = ((ModeClicked - 1) * 4 + i + 1).ToString ();
			// The stars key is PP.StarsPrefs + mode + the zero-based level, so mode 2 with i = 1
			// reads StarsPrefs + "2" + "5".
			levelsButtonList [i].GetComponent<Stars> ().enableStars (PlayerPrefs.GetInt (PP.StarsPrefs + selectedMode + ((ModeClicked - 1) * 4 + i).ToString ()));
		}
	}
	public void ArrowselectionMovement(Button B){
		SoundManager.instance.playSoundEffect (ButtonClick);
		// Arrow 0 is marked owned each time any arrow is picked.
		PlayerPrefs.SetInt (PP.arrowsLockedPrefs + 0, 1);
		selectedArrow = System.Convert.ToInt32 (B.name);
		// Button names start at 1; the array indexes start at 0.
		selectedArrow--;
		updateSelectedArrow (selectedArrow);
		foreach (GameObject G in ArrowProperties) {
			G.SetActive (false);
		}
		ArrowProperties [selectedArrow].SetActive (true);
	}
	public void gunselectionMovement(Button B){
		SoundManager.instance.playSoundEffect (ButtonClick);
		PlayerPrefs.SetInt (PP.gunsUnlockPrefs + 0, 1);
		selectedGun = System.Convert.ToInt32 (B.name);
		selectedGun--;
		updateSelectedWeapon (selectedGun);
		foreach (GameObject G in gunProperties) {
			G.SetActive (false);
		}
		gunProperties [selectedGun].SetActive (true);
	}
	public void updateSelectedArrow(int SG){
		// A stored 1 means owned. Only an owned arrow is passed on to GameController; otherwise
		// the last owned choice stays.
		if (PlayerPrefs.GetInt (PP.arrowsLockedPrefs + SG.ToString ()) == 1) {
			price.SetActive (false);
			buyButton2.SetActive (false);
			lockGO.SetActive (false);
			playButtonGo.SetActive (true);
			currentSelectedArrow = selectedArrow;
			GameController.selectedArrow = currentSelectedArrow;
			Debug.Log (selectedArrow);
		} else {
			price.SetActive (true);
			priceText.text = ArrowPrices [SG].ToString ();
			buyButton2.SetActive (true);
			playButtonGo.SetActive (false);
			lockGO.SetActive (true);
		}
	}
	public void updateSelectedWeapon(int SG){
		if (PlayerPrefs.GetInt (PP.gunsUnlockPrefs + SG.ToString ()) == 1) {
			price.SetActive (false);
			buyButton.SetActive (false);
			lockGO.SetActive (false);
			playButtonGo.SetActive (true);
			// PlayerAutoMovement uses this to pick the archer material.
			currentSelectedGun = selectedGun;
		} else {
			price.SetActive (true);
			priceText.text = gunsPrices [SG].ToString ();
			buyButton.SetActive (true);
			playButtonGo.SetActive (false);
			lockGO.SetActive (true);
		}
	}
	public void ArrowBuyButtonClick(){
		SoundManager.instance.playSoundEffect (ButtonClick);
		// With enough cash, the arrow is marked owned before the price is subtracted. Otherwise
		// the preview is hidden and VP is shown, with AOAIndex noting which preview to bring back.
		if(PlayerPrefs.GetInt(PP.CashPrefs) >= ArrowPrices[selectedArrow]){
			PlayerPrefs.SetInt (PP.arrowsLockedPrefs + selectedArrow, 1);
			updateSelectedArrow (selectedArrow);
			PlayerPrefs.SetInt (PP.CashPrefs, PlayerPrefs.GetInt (PP.CashPrefs) - ArrowPrices [selectedArrow]);
			cashText.text = PlayerPrefs.GetInt (PP.CashPrefs).ToString ();
			price.SetActive (false);
			buyButton2.SetActive (false);
			lockGO.SetActive (false);
			playButtonGo.SetActive (true);

			EnableUIParticles.instance.EnableParticles ();
		}else{
			// showing ads
			AOAIndex = 1;
			Arrows3D.SetActive (false);
			VP.SetActive (true);
		}
	}
	public void weaponBuyButtonClick(){
		SoundManager.instance.playSoundEffect (ButtonClick);
		if(PlayerPrefs.GetInt(PP.CashPrefs) >= gunsPrices[selectedGun]){
			PlayerPrefs.SetInt (PP.gunsUnlockPrefs + selectedGun, 1);
			updateSelectedWeapon (selectedGun);
			PlayerPrefs.SetInt (PP.CashPrefs, PlayerPrefs.GetInt (PP.CashPrefs) - gunsPrices [selectedGun]);
			cashText.text = PlayerPrefs.GetInt (PP.CashPrefs).ToString ();
			price.SetActive (false);
			buyButton.SetActive (false);
			lockGO.SetActive (false);
			playButtonGo.SetActive (true);

			EnableUIParticles.instance.EnableParticles ();
		}else{
			// showing ads
			AOAIndex = 2;
			Objects3D.SetActive (false);
			VP.SetActive (true);
		}
	}

	public void modesButtonClick(Button B){
		SoundManager.instance.playSoundEffect (Swipe);
		levelSelectionPanel.SetActive (true);
		levelsLockingUnlocking (System.Convert.ToInt32 (B.name));
	}
	public void LevelsButtonClick(Button B){
		SoundManager.instance.playSoundEffect (Swipe);
		selectedLevel =  System.Convert.ToInt32 (B.name);
		weaponSelectionPanel.SetActive (true);
		ArrowsUI.SetActive (false);
		ArchersUI.SetActive (true);
		StartCoroutine (showWeapons (true));
		Debug.Log (PP.StarsPrefs + selectedMode + (selectedLevel - 1).ToString ());
	}

	/// <summary>
	/// true shows the archer preview after 0.2 s; false hides both previews after 0.1 s.
	/// </summary>
	IEnumerator showWeapons(bool B){
		if (B == true) {
			yield return new WaitForSeconds (0.2f);
			Objects3D.SetActive (true);
		} else {
			yield return new WaitForSeconds (0.1f);
			Objects3D.SetActive (false);
			Arrows3D.SetActive (false);
		}
	} 
	public void mainMenubuttonClick(Button B){
		SoundManager.instance.playSoundEffect (ButtonClick);
		switch (B.name) {
		case "exit":
			Application.Quit ();
			break;

		case "rateus":
			EssentialLinks.instance.Rate_Us(AccountType.Android);
			break;
		case "more":
			EssentialLinks.instance.More_Games(AccountNames.cybetec,AccountType.Android);
			break;

		case "play":
			SoundManager.instance.playSoundEffect (Swipe);
			modeSelectionPanel.SetActive (true);

			break;

		case"playgame":
			loadingPanel.SetActive (true);
			StartCoroutine (showWeapons (false));
			StartCoroutine (playGame ());
			break;

		case "modesback":
			modeSelectionPanel.SetActive (false);
			break;

		case "levelsback":
			levelSelectionPanel.SetActive (false);
			break;

		case "settings":
			settingsPanel.SetActive (true);
			break;

		case "closesettings":
			settingsPanel.SetActive (false);
			break;

		case "gunsback":
			levelSelectionPanel.SetActive (true);
			weaponSelectionPanel.SetActive (false);
			Objects3D.SetActive (false);
			Arrows3D.SetActive (false);
			break;

		case "time":
			modeSelectionPanel.SetActive (false);
			levelSelectionPanel.SetActive (true);
			break;

		// "soundon" mutes: it stores 1 and sets the volume to 0, and "soundoff" does the reverse.
		case "soundon":
			soundOn [0].SetActive (false);
			soundOn [1].SetActive (true);
			PlayerPrefs.SetInt (PP.SoundPrefs, 1);
			AudioListener.volume = 0;
			break;
		
		case "soundoff":
			soundOn [0].SetActive (true);
			soundOn [1].SetActive (false);
			PlayerPrefs.SetInt (PP.SoundPrefs, 0);
			AudioListener.volume = 1;
			break;
		case "arrows":
			AOAIndex = 1;
			ArchersUI.SetActive (false);
			ArrowsUI.SetActive (true);
			Arrows3D.SetActive (true);
			Objects3D.SetActive (false);
			updateSelectedArrow (selectedArrow);
			break;
		case "archers":
			AOAIndex = 2;
			ArchersUI.SetActive (true);
			ArrowsUI.SetActive (false);
			Arrows3D.SetActive (false);
			Objects3D.SetActive (true);
			updateSelectedWeapon (selectedGun);
			break;
		}
	}

	IEnumerator playGame(){
		// The one-second delay gives the loading panel time to show before the scene changes.
		yield return new WaitForSeconds (1.0f);
		SceneManager.LoadScene ("gameplay");
	}

	IEnumerator HideNotEnoughCash(){
		yield return new WaitForSeconds (2.0f);
		notEnoughCash.SetActive (false);
	}

	public void levelplayButtonClick(Button B){
		selectedLevel = int.Parse (B.name);
		levelSelectionPanel.SetActive (false);
		weaponSelectionPanel.SetActive (true);
	}

	public void showRewardedVideoLevels(){
		AdsManager.instance.RewardedVideo ();
	}

	public void GiveRewardLevels(){
		// Adds 100 cash, then closes VP and NVP, which also brings the preview back.
		rewardCash();
		ShowNVP (false);
		Debug.Log ("Reward Given");
	}
}
