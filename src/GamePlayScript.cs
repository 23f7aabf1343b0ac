/*
 * Runs the in-level HUD and the end-of-level flow. It resets the shared GameManager flags on start
 * and shows or hides the canvas, map, crosshairs and pause button as one group. A win, a failure
 * or a timeout each becomes a popup, an ad call and a frozen timescale. The three GameManager
 * flags act as a first-come latch: each end path sets its own flag but opens its popup only when
 * neither of the other two is set. The onetime flag ties the countdown to the HUD, since
 * ColorChangeToOne clears it and ColorChangeToZero sets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayScript : MonoBehaviour
{

	/// <summary>
	/// While true, Update does not decrement Count, so hiding the HUD also halts the countdown.
	/// </summary>
	[HideInInspector]
	public bool onetime;
		
	public GameObject[] popups;
	public GameObject[] guns;
	public GameObject player;		
	public GameObject convas;		
	public GameObject pause;
	public GameObject map;
	public Texture[] crosshair;
	/// <summary>
	/// Latches the timeout branch in Update so it runs once, even though Count stays below 1
	/// afterwards.
	/// </summary>
	private bool twotime;
	private bool once;
	private bool time_bool;
    /// <summary>
    /// Assigned in Start, so other scripts can reach this instance only after its Start has run.
    /// </summary>
    public static GamePlayScript Static;
	/// <summary>
	/// Seconds remaining. The timeout fires once this drops below 1, so starting from 10 that is
	/// about nine seconds of running countdown.
	/// </summary>
	private float Count = 10f;

	void Awake()
	{
		AudioListener.pause = false;
		once = false;
		Time.timeScale = 1f;
		// Requires an active object named AudioSource in the scene, whose volume is set to 0.1.
		GameObject.Find ("AudioSource").GetComponent<AudioSource> ().volume = 0.1f;
	}

	void Start ()
	{ 
        Static = this;
		AudioListener.pause = false;
		GameManager.Instance.gameover = false;
		GameManager.Instance.win = false;
		GameManager.Instance.timeover = false;
		GameManager.Instance.first_time = true;

		onetime = true;
		twotime = false;
		time_bool = true;
		// The level starts with the HUD hidden and onetime set, so the countdown waits until
		// ColorChangeToOne is called.
		ColorChangeToZero ();
		TsAdsManager.InitializeAdmobInterstitial ();
		TsAdsManager.HideAdmob ();

	}

	void Update ()
	{
		// Orientation is reasserted every frame, not only once.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Count < 1 && !twotime) {
			GameManager.Instance.timeover = true;
			AudioListener.pause = true;
			if (!GameManager.Instance.gameover && !GameManager.Instance.win) {
				ColorChangeToZero ();
				popups [4].SetActive (true);
				showUnityAd ();
			}
			// TimeZero runs even when a win or fail popup is already showing, so time ends up
			// frozen either way.
			StartCoroutine (TimeZero ());
			onetime = true;
			twotime = true;
		}
		if (!onetime && !time_bool) {	
			Count -= Time.deltaTime;
			float minutes = Mathf.FloorToInt (Count / 60);
			float seconds = Mathf.FloorToInt (Count % 60);
		}
			
		if (GameManager.Instance.timeover || GameManager.Instance.gameover || GameManager.Instance.win) {
			ColorChangeToZero ();
		}
	}

	void btnNextLevel ()
	{
		TsAdsManager.VisibleAdmob ();
		Application.LoadLevel ("1_Levels");
	}

	void btnPause ()
	{ 
		AudioListener.pause = true;
		if (!GameManager.Instance.gameover && !GameManager.Instance.timeover && !GameManager.Instance.win) {
			ColorChangeToZero ();
			popups [0].SetActive (true);
		}
		// The timescale drops to zero whether or not the pause popup opens.
		Time.timeScale = 0.0f;
	}

	IEnumerator TimeZero ()
	{
		// WaitForSeconds counts scaled time, so the freeze lands 0.1 s of game time after the end
		// event.
		yield return new WaitForSeconds (0.1f);
		Time.timeScale = 0.0F;
	}

	void btnMenu ()
	{
		Time.timeScale = 1;
		TsAdsManager.VisibleAdmob ();
		TsAdsManager.ShowAdmobInterstitial ();
		Application.LoadLevel ("0_MainMenu");
	}

	void btnReplay ()
	{
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}

	void btnResume ()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		ColorChangeToOne ();
		popups [0].SetActive (false);
	}



	public void ColorChangeToOne ()
	{
		AudioListener.pause = false;
		onetime = false;
		convas.SetActive (true);
		map.SetActive (true);

		setAim ();
		// Slides the pause button to local y 1.9 over 0.3 s; ColorChangeToZero sends it back to y
		// 4.
		iTween.MoveTo (pause, iTween.Hash ("y", 1.9f, "time", 0.3F, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	public void ColorChangeToZero ()
	{
		onetime = true;
		convas.SetActive (false);
		map.SetActive (false);
		aimNull ();
		iTween.MoveTo (GameObject.Find ("TimerBg"), iTween.Hash ("y", 4f, "time", 0.3F, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));
		iTween.MoveTo (pause, iTween.Hash ("y", 4f, "time", 0.3F, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));
	}

	public void LevelFail ()
	{
		GameManager.Instance.gameover = true;
		Handheld.Vibrate ();
		if (!GameManager.Instance.win && !GameManager.Instance.timeover) {
			ColorChangeToZero ();
			popups [1].SetActive (true);
			showUnityAd ();
		}
		StartCoroutine (TimeZero ());
	}

	void showUnityAd ()
	{
		AudioListener.pause = true;
		TsAdsManager.ShowUnityAd ();
	}

	public void LevelWin ()
	{
		GameManager.Instance.win = true;		
		if (!GameManager.Instance.gameover && !GameManager.Instance.timeover) {
			ColorChangeToZero ();
			// A stored levelConditions of 10 opens popups[3]; any other value opens popups[2].
			if (PlayerPrefs.GetInt ("levelConditions") == 10) {
				popups [3].SetActive (true);
			} else { 
				popups [2].SetActive (true);
			}
			aimNull ();
			openLock ();
			showChart ();
		}
		StartCoroutine (TimeZero ());
	}

	void setAim ()
	{
		foreach (var item in guns) {
			item.GetComponent<SniperScript> ().DefaultCrosshair = crosshair [0];
		}
	}

	void aimNull ()
	{
		foreach (var item in guns) {
			item.GetComponent<SniperScript> ().DefaultCrosshair = null;
		}			
	}

	void openLock ()
	{
		// Unlocks the next level only when the level just won is the highest one unlocked. For
		// example, Level 4 with levelConditions 4 becomes 5, levelConditions 3 leaves it at 4, and
		// Level 10 never grows.
		if (PlayerPrefs.GetInt ("Level") < 10 && PlayerPrefs.GetInt ("levelConditions") == PlayerPrefs.GetInt ("Level"))
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
	}

	void showChart ()
	{		
		AudioListener.pause = true;
		TsAdsManager.ShowChartboost ();
	}

    void btnPlay()
    {
        Time.timeScale = 1;
        Game_Controller.Static.afterGettingInfo();
    }
}
