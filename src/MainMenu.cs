/*
 * Runs the main menu: it seeds saved-progress defaults on first launch, handles the back key and
 * store panels, and plays a click sound and shows an interstitial ad before loading the next scene
 * by name. Purchase results arrive in onSuccess, which writes remove-ads and unlocked-level flags
 * to PlayerPrefs for this menu's Start and other scenes to read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {
	public AudioSource btnSound;
	public GameObject exitPanel;
	public GameObject loading;
	public GameObject storePanel;
	public GameObject mediKitPack;
	public GameObject missilePack;
	public GameObject removeAdsBtn;
	/// <summary>
	/// Copied into GameConstants.policyPanelOn in Start; while it is false, the back key does
	/// nothing here.
	/// </summary>
	public bool policyPanelOn;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		GameConstants.policyPanelOn = policyPanelOn;
		// Each default is written only when its key is absent, so a returning player keeps saved
		// values. A new install gets 1 unlocked level, 3 rockets and 2 health packs.
		if (PlayerPrefs.HasKey (GameConstants.unlockedLevels)) {
		} else {
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, 1);
		}
		if (PlayerPrefs.HasKey (GameConstants.rocketCount)) {
		} else {
			PlayerPrefs.SetInt (GameConstants.rocketCount, 3);
		}
		if (PlayerPrefs.HasKey (GameConstants.healthPacks)) {
		} else {
			PlayerPrefs.SetInt (GameConstants.healthPacks, 2);
		}
		// A missing key reads as 0, so the button stays visible until a purchase stores 1.
		if(PlayerPrefs.GetInt (GameConstants.removeAds,0) == 1){
			removeAdsBtn.SetActive (false);
		}
		Analytics.init();
		Analytics.LogScreen("MainMenu");
	}

	void Update(){
		if(Input.GetKeyUp (KeyCode.Escape)){
			if(GameConstants.policyPanelOn){
				// The back key shows an ad and then the exit panel; leaving the app needs YesExit.
				TsAdsManager.ShowChartboost();
				toggleExitScreen (true);
			}
		}
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void toCharacterSelection(){
		btnSound.Play ();
		// The interstitial is shown and then initialized again, so one is prepared for the next
		// button press; the scene load follows in the same call.
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.InitializeAdmobInterstitial ();
		Application.LoadLevel ("CharacterSelection");
	}

	public void toLevelSelection(){
		btnSound.Play ();
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.InitializeAdmobInterstitial ();
		Application.LoadLevel ("LevelSelection");
	}

	public void toVehicleSelection(){
		btnSound.Play ();
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.InitializeAdmobInterstitial ();
		Application.LoadLevel ("VehicleSelection");
	}

	public void toModeSelection(){
		btnSound.Play ();
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.InitializeAdmobInterstitial ();
		Application.LoadLevel ("ModeSelection");
	}

	public void RateUs(){
		btnSound.Play ();
		Application.OpenURL (GameConstants.rateUsLink);
	}

	public void Marketing(){
		btnSound.Play ();
		Application.OpenURL (GameConstants.marketingLink);
	}

	public void MoreApps(){
		btnSound.Play ();
		Application.OpenURL (GameConstants.moreAppsLink);
	}

	public void toggleExitScreen(bool val){
		if (val) {
			exitPanel.SetActive (true);
		} else {
			exitPanel.SetActive (false);
		}
	}
			
	public void YesExit(){
		Application.Quit();
	}

	public void NoResumePlay(){
		toggleExitScreen (false);
	}
	public void storeActive () {
		btnSound.Play ();
		storePanel.SetActive (true);
	}

	public void storeDeactive () {
		btnSound.Play ();
		storePanel.SetActive (false);
	}

	public void mediKitActive () {
		btnSound.Play ();
		missilePack.SetActive (false);
		mediKitPack.SetActive (true);
	}

	public void missileActive () {
		btnSound.Play ();
		mediKitPack.SetActive (false);
		missilePack.SetActive (true);
	}

	/// <summary>
	/// Receives the bought product, and its id decides which flags are stored. Each write is
	/// followed by Save so it lands on disk right away.
	/// </summary>
	public void onSuccess(Sdkbox.Product product){
		Debug.Log("onSuccess: " + product.name);
		switch (product.id) {
		case "android.test.purchased":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			Debug.Log("removeAd Complete: ");

			// Eight unlocked levels matches the eight level numbers LevelManager can load.
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,8);
			PlayerPrefs.Save();
			//This is for Ads to go off and unlock all levels
			Debug.Log("removeAd Complete: ");
			Analytics.LogEvent("InAppPurchase","test",1);
			break;
		case "calvavex.dto.removeads":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			Debug.Log("removeAd Complete: ");
			// Only this case hides the remove-ads button at once; in other cases Start hides it on
			// the next menu load.
			removeAdsBtn.SetActive(false);
			Analytics.LogEvent("InAppPurchase","removeAds",1);
			break;
		case "calvavex.dto.unlocklevels":
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,8);
			PlayerPrefs.Save();
			Debug.Log("Unlock All Levels: ");
			Analytics.LogEvent("InAppPurchase","missile",1);
			break;
		case "calvavex.dto.unlockall":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();

			TsAdsManager.HideAdmob();
			Debug.Log("removeAd Complete: ");

			PlayerPrefs.SetInt(GameConstants.unlockedLevels,8);
			PlayerPrefs.Save();
			break;
		// Any id not listed still stores the remove-ads flag.
		default:
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			Debug.Log("default removeAds");

			break;
		}	
			
	}
}
