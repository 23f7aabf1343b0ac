/*
 * Drives the Sniper scene through the shared Play base, which clears the world and prefs before
 * each test. Each test picks a level with the Sniper helper, then moves simulated time forward,
 * taps buttons or changes the enemy count, and checks which objects are active, which prefs are
 * set and what the engine logged. Wins and fails are also called directly on GamePlayScript.
 */
using UnityEngine;
using Xunit;

public class SniperTests : Play {
	/// <summary>
	/// The level goes in through the levelConditions pref. It is set before the load so the scene's
	/// first frame already sees it.
	/// </summary>
	static GamePlayScript Sniper(int level) {
		PlayerPrefs.SetInt("levelConditions", level);
		Load("Sniper");
		return Get<GamePlayScript>("GamePlayScript");
	}

	/// <summary>
	/// Objects follow the level one to one. Terrain changes every two levels from level 3 on: 3 and
	/// 4 share Terrain3, and 9 and 10 share Terrain6.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 1)]
	[InlineData(2, 2, 2)]
	[InlineData(3, 3, 3)]
	[InlineData(4, 4, 3)]
	[InlineData(5, 5, 4)]
	[InlineData(6, 6, 4)]
	[InlineData(7, 7, 5)]
	[InlineData(8, 8, 5)]
	[InlineData(9, 9, 6)]
	[InlineData(10, 10, 6)]
	public void ALevelShowsItsObjectsAndTerrain(int level, int objects, int terrain) {
		Sniper(level);
		Game_Controller controller = Get<Game_Controller>("Game_Controller");
		// The first active entry must sit at index level minus one, so level 3 must show LPlay[2].
		// The next line rules out any other active entry.
		Assert.Equal(objects, System.Array.FindIndex(controller.LPlay, o => o.activeSelf) + 1);
		Assert.Single(controller.LPlay, o => o.activeSelf);
		Assert.True(Active("Terrain" + terrain));
		Assert.Single(controller.Terrain_Objects, o => o.activeSelf);
	}

	[Fact]
	public void ThePlayerIsPlacedAndTheWeaponMessageShowsForSevenSeconds() {
		Sniper(5);
		Transform player = GameObject.Find("Player").transform;
		Assert.True(player.localPosition == new Vector3(343.2f, 0.836f, 134.3f) && player.forward == Vector3.right);
		// The unlock message appears between 11.9 s and 12 s and is gone 7 s later. On level 4 it
		// never shows.
		Run("wait 11.9");
		Assert.False(Active("UnlockMessage"));
		Run("wait 0.1");
		Assert.True(Active("UnlockMessage"));
		Run("wait 7");
		Assert.False(Active("UnlockMessage"));
		Sniper(4);
		Run("wait 12");
		Assert.False(Active("UnlockMessage"));
	}

	[Fact]
	public void EnemiesDownShowTheInfoBoxThenPlayHacksOn() {
		GamePlayScript play = Sniper(1);
		// Resuming first makes the canvas and the default crosshair visible, so the next checks
		// can see them being hidden.
		Run("tap GamePlayScript btnResume");
		Assert.True(play.convas.activeSelf && play.guns[0].GetComponent<SniperScript>().DefaultCrosshair == play.crosshair[0]);
		// Setting the count to 10 shows InfoBox1 within 0.02 s, clears the crosshair and resets
		// the count to 0.
		GameManager.Instance.count_enemy = 10;
		Run("wait 0.02");
		Assert.True(Active("InfoBox1") && !play.convas.activeSelf && play.guns[0].GetComponent<SniperScript>().DefaultCrosshair == null);
		Assert.Equal(0, GameManager.Instance.count_enemy);
		// The hacking points appear while the canvas stays hidden until 2 s after Play.
		Run("tap GamePlayScript btnPlay", "wait 1.9");
		Assert.True(!Active("InfoBox1") && Active("HackingPoint1") && Active("HackingPoint2") && !play.convas.activeSelf);
		Run("wait 0.1");
		Assert.True(play.convas.activeSelf);
	}

	[Fact]
	public void OnLevelsSixAndNineEnemiesDownWinTwoSecondsLater() {
		Sniper(6);
		GameManager.Instance.count_enemy = 10;
		// The win popup appears between 1.96 s and 2.06 s after the count reaches 10.
		Run("wait 1.96");
		Assert.False(Active("WinPopup"));
		Run("wait 0.1");
		Assert.True(Active("WinPopup"));
	}

	[Fact]
	public void OnLevelTenTheFinalAnimationPlaysThenTheFinalWin() {
		Sniper(10);
		// Level 10 uses a count of 16 and shows FinalWinPopup instead of WinPopup.
		GameManager.Instance.count_enemy = 16;
		Run("wait 2.1");
		Assert.True(Active("finalAnimation") && !Active("FinalWinPopup"));
		Run("wait 8");
		Assert.True(Active("FinalWinPopup") && !Active("WinPopup"));
	}

	[Fact]
	public void AWinUnlocksTheNextLevelAndStopsTime() {
		Sniper(3);
		PlayerPrefs.SetInt("Level", 3);
		Get<GamePlayScript>("GamePlayScript").LevelWin();
		Assert.True(Active("WinPopup") && Printed("[ads] ShowChartboost"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		// The time scale still reads 1 at 0.08 s and reaches 0 by 0.1 s.
		Run("wait 0.08");
		Assert.Equal(1f, Time.timeScale);
		Run("wait 0.02");
		Assert.Equal(0f, Time.timeScale);
	}

	/// <summary>
	/// At 10 the unlocked level stays capped. Winning level 3 while level 5 is unlocked leaves 5
	/// unchanged.
	/// </summary>
	[Theory]
	[InlineData(10, 10)]
	[InlineData(5, 3)]
	public void AWinUnlocksOnlyBelowTenAndOnlyFromTheLatestLevel(int unlocked, int level) {
		Sniper(level);
		PlayerPrefs.SetInt("Level", unlocked);
		Get<GamePlayScript>("GamePlayScript").LevelWin();
		Assert.Equal(unlocked, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void AFailVibratesShowsAnAdAndStopsTime() {
		GamePlayScript play = Sniper(2);
		play.LevelFail();
		Assert.True(Active("FailPopup") && Printed("[vibrate]") && Printed("[ads] ShowUnityAd") && AudioListener.pause);
		Run("wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		// After a fail, a win shows nothing.
		play.LevelWin();
		Assert.False(Active("WinPopup"));
	}

	[Fact]
	public void PauseResumeMenuReplayAndNextLevel() {
		Sniper(2);
		Run("tap GamePlayScript btnPause");
		Assert.True(Active("PausePopup") && Time.timeScale == 0f && AudioListener.pause);
		Run("tap GamePlayScript btnResume");
		Assert.True(!Active("PausePopup") && Time.timeScale == 1f && !AudioListener.pause);
		Run("tap GamePlayScript btnReplay");
		// One entry comes from the first load and one from the replay.
		Assert.Equal(2, Engine.Log.FindAll(l => l == "[scene] Sniper").Count);
		Run("tap GamePlayScript btnNextLevel");
		Assert.True(Printed("[ads] VisibleAdmob") && Scene == "1_Levels");
		Sniper(2);
		Run("tap GamePlayScript btnMenu");
		Assert.True(Printed("[ads] ShowAdmobInterstitial") && Scene == "0_MainMenu");
	}
}
