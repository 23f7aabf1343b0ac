/*
 * Drives the level select scene. The count of unlocked levels is stored in PlayerPrefs under
 * GameConstants.unlockedLevels, with a default of 1. It decides which lock overlays are hidden and
 * whether a chosen level is accepted into GameConstants.activeLevel or opens the store dialog
 * instead. The navigation methods play the button sound and then load a scene by name. The
 * purchase callback writes the remove-ads and unlocked-level flags to PlayerPrefs and refreshes
 * the locks so the screen matches at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
	public AudioSource btnSound;
	public GameObject loading;
	public GameObject[] locks;
	public GameObject selectionBtn;
	public DialogScript dg;
	public GameObject storeDialog;
	public GameObject storePanel;
	public Slider loadslider;
	/// <summary>
	/// Held in a field so the loading coroutine can poll its progress each frame.
	/// </summary>
	private AsyncOperation async = null;
	// Use this for initialization
	void Start ()
	{
		checkLevelsAreLocked ();
		Time.timeScale = 1f;
		Analytics.LogScreen("LevelSelection");
	}

	public void checkLevelsAreLocked ()
	{
		for (int i = 0; i < locks.Length; i++) {

			// Lock i is hidden when i is below the stored count, so a count of 3 hides locks 0, 1
			// and 2. Locks are never shown again here.
			if (i < PlayerPrefs.GetInt (GameConstants.unlockedLevels, 1)) {
				locks [i].SetActive (false);
			}
		}
	}

	public void storeActive () {
		storePanel.SetActive (true);
	}

	public void storeDeactive () {
		storePanel.SetActive (false);
		storeDialog.SetActive (false);
	}

	public void LoadScreen()
	{
		StartCoroutine(loadedScreen());
	}

	IEnumerator loadedScreen()
	{   
		loading.SetActive(true);
		async = SceneManager.LoadSceneAsync ("GamePlay");
		async.allowSceneActivation = true;
		// Each frame copies progress into the slider, and reaching 0.9 snaps it to full.
		while (!async.isDone)
		{
			loadslider.value = async.progress;

			Debug.Log("slider: "+async.progress);
			if (async.progress==0.9f) {
				loadslider.value = 1;
				Debug.Log("slider1: "+loadslider.value);
				async.allowSceneActivation = true;
			}
			yield return null;
		}  
	}

	void Update(){
		// Forces landscape orientation every frame.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void toGamePlay ()
	{
		btnSound.Play ();
		loading.SetActive (true);

		Application.LoadLevel ("GamePlay");
	}


	public void toCharacterSelection ()
	{
		btnSound.Play ();
		// The ad is skipped only when the remove-ads flag is exactly 1.
		if (PlayerPrefs.GetInt (GameConstants.removeAds, 0) != 1)
			Advertisement.Show ();
		Application.LoadLevel ("CharacterSelection");
	}

	public void toVehicleSelection ()
	{
		btnSound.Play ();

		Application.LoadLevel ("VehicleSelection");
	}

	public void toModeSelection ()
	{
		btnSound.Play ();

		Application.LoadLevel ("ModeSelection");
	}

	public void toMainMenu ()
	{
		btnSound.Play ();

		Application.LoadLevel ("MainMenu");
	}

	public bool checkIfLocked (int leveltoCheck)
	{
		// With a stored count of 3, levels 1 to 3 pass, and level 4 opens the store and hides the
		// selection button.
		if (leveltoCheck > PlayerPrefs.GetInt (GameConstants.unlockedLevels, 1)) {
			storeDialog.SetActive (true);
			selectionBtn.SetActive (false);
			return false;
		}
		selectionBtn.SetActive (true);
		return true;
	}

	public void selectLevel (int num)
	{
		btnSound.Play ();
		if (checkIfLocked (num)) {
			GameConstants.activeLevel = num;
		}
	}

	/// <summary>
	/// Handles a completed purchase by product id. Unlock products set the count to 8, which hides
	/// locks 0 to 7, and then close the store.
	/// </summary>
	public void onSuccess(Sdkbox.Product product){
		
		Debug.Log("onSuccess: " + product.name);
		switch (product.id) {
		
		// The test id grants both remove-ads and all levels.
		case "android.test.purchased":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			Debug.Log("removeAd Complete: ");

			PlayerPrefs.SetInt(GameConstants.unlockedLevels,8);
			PlayerPrefs.Save();
			//This is for Ads to go off and unlock all levels
			checkLevelsAreLocked();
			storeDeactive();
			Debug.Log("removeAd Complete: ");
			Analytics.LogEvent("InAppPurchase","test",1);
			break;
		case "calvavex.dto.removeads":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			Debug.Log("removeAd Complete: ");
			Analytics.LogEvent("InAppPurchase","removeAds",1);
			break;
		case "calvavex.dto.unlocklevels":
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,8);
			PlayerPrefs.Save();
			checkLevelsAreLocked();
			storeDeactive();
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
			checkLevelsAreLocked();
			storeDeactive();
			break;
		// Any unrecognised id still sets the remove-ads flag.
		default:
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			Debug.Log("default removeAds");

			break;
		}	
			
	}
}
