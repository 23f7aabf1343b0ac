/*
 * Runs one gameplay scene's session: it resets the shared GameConstants flags on start, watches
 * them every frame, and opens the fail or complete panel once per scene. Update compares
 * GameConstants.score with a goal fixed for each level and schedules LevelComplete. A raised
 * isLevelFail flag sends it to GameOver instead. Both end states freeze time, advance or record
 * progress in PlayerPrefs, and alternate between two interstitial ad calls through
 * GameConstants.toggleAdCheck. Button handlers for pause, restart, menu, rating, the rewarded-ad
 * skip and store purchases set Time.timeScale back to 1 before leaving, or freeze it again, so the
 * next scene starts unpaused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Sdkbox;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class GamePlayManager : MonoBehaviour
{
    public GameObject player;
    public Text playerScore;
    public Slider healthBar;
    
    public GameObject mainCanvas;
    public GameObject pausePanel,levelFailPanel,levelCompletePanel,confirmPanel,rateUsPanel;
    public GameObject unlockPanel,loadingPanel;

    public LevelManager lm;

    public Timer time;
    public DialogScript dialogScript;
    public Text rewardText;
    public GameObject nextBtn;
    
    public AudioSource BtnSound,explosion;
    public AudioListener listener;

    /// <summary>
    /// Cleared on pause and when the confirm panel opens, set again on resume; this class itself
    /// never reads it.
    /// </summary>
    public bool updateCheck = true;
    public int startCount = 1, camCount = 1;
    public bool oneTimeDeathCheck = false;

    private RewardedVideo rewardBasedVideoAd;
    public bool gameOverOneTime = false;
    private bool oneTimeRocketCheck = false;
    /// <summary>
    /// oneTimeCheck is shared by the fail branch and every score branch in Update, so whichever end
    /// state fires first blocks the other for the rest of this scene.
    /// </summary>
    private bool oneTimeCheck = false,twoTimeCheck = false,adCheck = false;

    private bool sirenCheck = false;
    public bool reverseCheck = false;
    private bool steeringCheck = false,handBrakeCheck = false;
    
   
    void Start()
    {
        // Static fields outlive scene loads, so every load and restart clears them here; otherwise
        // a previous run's fail or complete flag would end the new run on its first frame.
        GameConstants.isLevelComplete = false;
        GameConstants.isLevelFail = false;
        GameConstants.firstObjectiveCleared = false;
        GameConstants.secondObjectiveCleared = false;
        GameConstants.thirdObjectiveCleared = false;
        GameConstants.isAlert = false;
        GameConstants.enemyDeadCount =0;
        GameConstants.hitCount = 0;
        GameConstants.lastEnemyCheck = false;
        GameConstants.isGun = false;
        GameConstants.score = 0;

		loadingPanel.SetActive (false);
        // Level 8 has the highest score goal in Update, so the next button is hidden there.
        if (GameConstants.activeLevel == 8) { 
            nextBtn.SetActive(false);
        }
      rewardBasedVideoAd = FindObjectOfType<RewardedVideo>(); 
      // The rewarded-video request is delayed one second after Start rather than made at once.
      Invoke("RequestRewardedVideo", 1);
        // GameOver, LevelComplete and pause leave timeScale at 0, and it carries into the next
        // scene, so the scene resumes normal time here.
        Time.timeScale = 1;
        Advertisement.Initialize(GameConstants.UnityAndroidAdID);
        Analytics.LogScreen("GamePlay:"+ GameConstants.activeLevel);
		Analytics.LogLevelStart (GameConstants.activeLevel);
	}

    void OnApplicationQuit()
    {
        logGameTime();
        PlayerPrefs.Save();
    }
    public void logGameTime()
    {
        // Time.time counts seconds since the app started, so this is minutes of the whole session;
        // for example 250 s gives 4.17, which logs the GreaterThanFour event.
        float currentTime = Time.time / 60;
        print("min: " + currentTime);
        // The else-if chain logs only the highest bucket reached, and nothing at all when exactly
        // zero time has passed.
        if (currentTime > 5)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFive", currentTime);
        }
        else if (currentTime > 4)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFour", currentTime);
        }
        else if (currentTime > 3)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanThree", currentTime);
        }
        else if (currentTime > 2)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanTwo", currentTime);
        }
        else if (currentTime > 1)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanOne", currentTime);
        }
        else if (currentTime > 0)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanZero", currentTime);
        }
    }
    void RequestRewardedVideo()
    {
        rewardBasedVideoAd.RequestRewardBasedVideo();
    }
    public void showAdmobRewardedVideo()
    {
        rewardBasedVideoAd.showAdmobRewardedVideo();
    }
    
    void Awake()
    {
        GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume = 0.15f;
    }

    void Update()
    {
        // The orientation is forced again every frame rather than set once.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        
        // Checked first in the frame, so a fail in the same frame as a reached goal wins and sets
        // oneTimeCheck before any score branch runs.
        if (GameConstants.isLevelFail && !oneTimeCheck)
        {
            GameOver();
            oneTimeCheck = true;
        }
        // Each level shows score over the level's target text and, once its fixed goal is met,
        // schedules LevelComplete 3 s later; Invoke counts scaled time, so a pause delays it.
        if (GameConstants.activeLevel == 1)
        {
            playerScore.text = GameConstants.score +"/"+ lm.levelScoreText;
            if (GameConstants.score >= 3400 && !oneTimeCheck)
            {
                // Example: on level 1 a score of 3450 passes 3400, the completion is scheduled
                // once, and oneTimeCheck stops the next frames from scheduling it again.
                Invoke("LevelComplete", 3);
                oneTimeCheck = true;
            }
        }
        if (GameConstants.activeLevel == 2)
        {
            playerScore.text = GameConstants.score + "/" + lm.levelScoreText;
            if (GameConstants.score >= 4000 && !oneTimeCheck)
            {
                Invoke("LevelComplete", 3);
                oneTimeCheck = true;
            }
        }
        if (GameConstants.activeLevel == 3)
        {
            playerScore.text = GameConstants.score + "/" + lm.levelScoreText;
            if (GameConstants.score >= 3400 && !oneTimeCheck)
            {
                Invoke("LevelComplete", 3);
                oneTimeCheck = true;
            }
        }
        if (GameConstants.activeLevel == 4)
        {
            playerScore.text = GameConstants.score + "/" + lm.levelScoreText;
            if (GameConstants.score >= 6700 && !oneTimeCheck)
            {
                Invoke("LevelComplete", 3);
                oneTimeCheck = true;
            }
        }
        if (GameConstants.activeLevel == 5)
        {
            playerScore.text = GameConstants.score + "/" + lm.levelScoreText;
            if (GameConstants.score >= 9100 && !oneTimeCheck)
            {
                Invoke("LevelComplete", 3);
                oneTimeCheck = true;
            }
        }
        if (GameConstants.activeLevel == 6)
        {
            playerScore.text = GameConstants.score + "/" + lm.levelScoreText;
            if (GameConstants.score >= 10200 && !oneTimeCheck)
            {
                Invoke("LevelComplete", 3);
                oneTimeCheck = true;
            }
        }
        if (GameConstants.activeLevel == 7)
        {
            playerScore.text = GameConstants.score + "/" + lm.levelScoreText;
            if (GameConstants.score >= 11000 && !oneTimeCheck)
            {
                Invoke("LevelComplete", 3);
                oneTimeCheck = true;
            }
        }
        if (GameConstants.activeLevel == 8)
        {
            playerScore.text = GameConstants.score + "/" + lm.levelScoreText;
            if (GameConstants.score >= 14000 && !oneTimeCheck)
            {
                Invoke("LevelComplete", 3);
                oneTimeCheck = true;
            }
        }
    }

    public void ShowRewardedAd()
    {
        BtnSound.Play();
        // When no rewarded video is ready nothing is shown, and the player only sees the message
        // text.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            rewardText.text = "No Reward At the Moment";
        }
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // A fully watched video skips the level: the level counter advances and may unlock the
            // next level, then level selection loads.
            case ShowResult.Finished:
               
                Analytics.LogEvent("RewardedVideo", "UnitySkipLevel",GameConstants.activeLevel);
                nextLevel();
                gotoLevelSelection();

                break;
            case ShowResult.Skipped:
                // Skipped and failed videos grant nothing and both show the same message.
                rewardText.text = "No Reward At the Moment Or No Internet!";
                break;
            case ShowResult.Failed:
                rewardText.text = "No Reward At the Moment Or No Internet!";
                break;
        }
    }
    public void pauseGame()
    {
        GameConstants.pauseCheck = true;

        // Turning off the listener mutes the scene while paused; resumeGame turns it back on.
        listener.enabled = false;
        BtnSound.Play();
        Time.timeScale = 0;
        updateCheck = false;
        pausePanel.SetActive(true);
    }
    public void resumeGame()
    {

        // Scheduled while timeScale is still 0, but it is set to 1 a few lines later, so
        // pauseCheck stays true for 0.4 s of game time after the panel closes.
        Invoke("endPauseCheck",0.4f);
        
        listener.enabled = true;
        BtnSound.Play();
        Time.timeScale = 1;
        updateCheck = true;
        pausePanel.SetActive(false); 
    }
    public void endPauseCheck()
    {
        GameConstants.pauseCheck = false;
    }
    public void toMainMenuWithAd()
    {
        BtnSound.Play();
        // Each interstitial show here, in restartGameWithAd, GameOver and LevelComplete is
        // followed straight away by InitializeAdmobInterstitial.
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        // timeScale is reset before the load so the menu scene does not open frozen.
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    public void restartGameWithAd()
    {
        BtnSound.Play();
		loadingPanel.SetActive (true);
        Time.timeScale = 1;
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void toMainMenu()
    {
        BtnSound.Play();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    public void restartGame()
    {
		loadingPanel.SetActive (true);
        BtnSound.Play();
        Time.timeScale = 1;
        loadingPanel.SetActive(true);
        // LevelComplete has already advanced activeLevel through nextLevel, so a restart after a
        // win steps back to replay the same level; for example finishing level 3 leaves 4, and
        // restart sets it to 3 again.
        if (GameConstants.isLevelComplete)
        {
            GameConstants.activeLevel--;
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        loadingPanel.SetActive(true);
    }
    public void nextLevel()
    {
        
        // Only a level at or past the stored unlock count raises it: with activeLevel 3 and 3
        // stored, both become 4; with activeLevel 2 and 5 stored, only activeLevel moves, to 3.
        if (GameConstants.activeLevel >= PlayerPrefs.GetInt(GameConstants.unlockedLevels, 0))
        {
            GameConstants.activeLevel++;
            PlayerPrefs.SetInt(GameConstants.unlockedLevels, GameConstants.activeLevel);
            PlayerPrefs.Save();
        }
        else
        {
            GameConstants.activeLevel++;
        }
    }
   
    public void gotoLevelSelection()
    {
        BtnSound.Play();
        Application.LoadLevel("LevelSelection");
    }
    public void toggleRatePanel(bool val)
    {
        if (val)
        {
            // The counter runs 0, 1, 2, so counting from 0 every third completion offers the
            // prompt, and never again once RateUs has stored the rated flag.
            if (GameConstants.rateUsCount == 2)
            {
                if(PlayerPrefs.GetInt(GameConstants.rateUs) != 1)
                {
                    rateUsPanel.SetActive(true);
                }
                GameConstants.rateUsCount = 0;
            }
            else
                GameConstants.rateUsCount++;
        }
        else
            rateUsPanel.SetActive(false);
        // Time is frozen on both open and close, so dismissing the rate panel does not resume play
        // by itself.
        Time.timeScale = 0;
    }
    public void toggleConfirmPanel(bool val)
    {
        if (val)
        {
            // The confirm panel replaces the fail panel in place, and closing it brings the fail
            // panel back.
            levelFailPanel.SetActive(false);
            confirmPanel.SetActive(true);
            updateCheck = false;
        }
        else
        {
            confirmPanel.SetActive(false);
            levelFailPanel.SetActive(true);
        }
    }
    public void toggleComplatePanel(bool val)
    {
        if (val)
        {
            levelCompletePanel.SetActive(true);
        }
        else
        {
            // Closing the complete panel is the one path here that restores normal time without
            // loading a scene.
            Time.timeScale = 1;
            levelCompletePanel.SetActive(false);
        }
    }
   

    public void GameOver()
    {
        listener.enabled = false;
        adCheck = true;
        // toggleAdCheck flips between 1 and 2, and LevelComplete shares it, so failures and wins
        // together alternate between the two ad calls.
        if (GameConstants.toggleAdCheck == 1)
        {
            TsAdsManager.ShowUnityAd();
            GameConstants.toggleAdCheck = 2;
        }
        else
        {
            TsAdsManager.ShowAdmobInterstitial();
            TsAdsManager.InitializeAdmobInterstitial();
            GameConstants.toggleAdCheck = 1;
        }
       
        listener.enabled = false;
        Analytics.LogLevelFail(GameConstants.activeLevel);
        levelFailPanel.SetActive(true);
        // privacyCount rises at most once per scene from failures, while every LevelComplete
        // raises it.
        if (!gameOverOneTime)
        {
            GameConstants.privacyCount++;
            gameOverOneTime = true;
        }
        Time.timeScale = 0;
    }

    public void LevelComplete()
    {
        // This toggle is the same one GameOver flips, so the choice depends on which end state
        // came last, not only on completions.
        if (GameConstants.toggleAdCheck == 1)
        {
            TsAdsManager.ShowChartboost();
            GameConstants.toggleAdCheck = 2;
        }
        else
        {
            TsAdsManager.ShowAdmobInterstitial();
            TsAdsManager.InitializeAdmobInterstitial();
            GameConstants.toggleAdCheck = 1;
        }

        listener.enabled = false;
        Analytics.LogLevelComplete(GameConstants.activeLevel);
        levelCompletePanel.SetActive(true);
        // Set before nextLevel so restartGame can tell the level counter has already moved past
        // the finished level.
        GameConstants.isLevelComplete = true;
        nextLevel();
        // Every completion counts toward the rate prompt, and toggleRatePanel also freezes time.
        toggleRatePanel(true);
        GameConstants.privacyCount++;
        Time.timeScale = 0;
    }
    
    public void RateUs()
    {
        BtnSound.Play();
        Application.OpenURL(GameConstants.rateUsLink);

        // Storing 1 keeps toggleRatePanel from ever showing the panel again on this device.
        PlayerPrefs.SetInt(GameConstants.rateUs, 1);
        PlayerPrefs.Save();
        toggleRatePanel(false);
    }
    public void fadeIn(float time)
    {
        // Fades the camera to full cover over the given time, then fadeOut clears it over 0.8 s,
        // starting 2 s after this call.
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", time));
        Invoke("fadeOut",2);
    }
    public void fadeOut()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", 0.8));
    }
    

    /// <summary>
    /// Store purchase callback: each listed product adds a fixed amount to a count kept in
    /// PlayerPrefs and saves at once, so the grant persists even if the app closes right after.
    /// </summary>
    public void onSuccess(Product product)
    {
        Debug.Log("onSuccess: " + product.name);
        switch (product.id)
        {
            case "android.test.purchased":
                // The stored value is read with a default of 0, so a first purchase stores exactly
                // the granted amount.
                PlayerPrefs.SetInt(GameConstants.healthPacks, PlayerPrefs.GetInt(GameConstants.healthPacks, 0) + 50);
                PlayerPrefs.Save();
                Analytics.LogEvent("InAppPurchase", "test", 1);
                break;
            case "tas.ngb.removeads":
                // The remove-ads flag is saved before the banner is hidden through
                // TsAdsManager.HideAdmob.
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                Debug.Log("removeAd Complete: ");
                Analytics.LogEvent("InAppPurchase", "removeAds", 1);
                break;
            case "tas.ngb.missile":
                // The three missile products add 10, 20 and 50 to the same rocketCount key.
                PlayerPrefs.SetInt(GameConstants.rocketCount, PlayerPrefs.GetInt(GameConstants.rocketCount, 0) + 10);
                PlayerPrefs.Save();
                Debug.Log("Purchased 10 Missiles: ");
                Analytics.LogEvent("InAppPurchase", "missile", 1);
                break;
            case "tas.ngb.missile1":
                PlayerPrefs.SetInt(GameConstants.rocketCount, PlayerPrefs.GetInt(GameConstants.rocketCount, 0) + 20);
                PlayerPrefs.Save();
                Debug.Log("Purchased 20 Missiles: ");
                Analytics.LogEvent("InAppPurchase", "missile1", 1);
                break;
            case "tas.ngb.missile2":
                PlayerPrefs.SetInt(GameConstants.rocketCount, PlayerPrefs.GetInt(GameConstants.rocketCount, 0) + 50);
                PlayerPrefs.Save();
                Debug.Log("Purchased 50 Missiles: ");
                Analytics.LogEvent("InAppPurchase", "missile2", 1);
                break;
            case "tas.ngb.medi":
                // The three medi products add 10, 20 and 50 to the same healthPacks key.
                PlayerPrefs.SetInt(GameConstants.healthPacks, PlayerPrefs.GetInt(GameConstants.healthPacks, 0) + 10);
                PlayerPrefs.Save();
                Debug.Log("unlock ALll Complete: ");
                Analytics.LogEvent("InAppPurchase", "medi", 1);
                break;
            case "tas.ngb.medi1":
                PlayerPrefs.SetInt(GameConstants.healthPacks, PlayerPrefs.GetInt(GameConstants.healthPacks, 0) + 20);
                PlayerPrefs.Save();
                Debug.Log("unlock ALll Complete: ");
                Analytics.LogEvent("InAppPurchase", "medi1", 1);
                break;
            case "tas.ngb.medi2":
                PlayerPrefs.SetInt(GameConstants.healthPacks, PlayerPrefs.GetInt(GameConstants.healthPacks, 0) + 50);
                PlayerPrefs.Save();
                Analytics.LogEvent("InAppPurchase", "medi2", 1);
                break;
            default:
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                Debug.Log("default removeAds");
                break;
        }
    }
}
