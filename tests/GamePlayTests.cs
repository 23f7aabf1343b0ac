/*
 * Tests GamePlayManager's level flow: starting a level, completing it, failing, pausing,
 * restarting, leaving it, rewarded ads, rating, fades and quitting. Each test opens a level with
 * Level(n). It then drives the game either by calling manager methods directly or through Run
 * commands such as wait, tap and quit. It checks panels, GameConstants, PlayerPrefs and
 * Time.timeScale, and matches log lines such as the analytics stub's "[analytics]" prints, with ad
 * ordering read straight from Engine.Log.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GamePlayTests : Play {
	/// <summary>
	/// Each row pairs a level with its score target. Lists are zero-based, so level 4 reads
	/// startingPoints[3] and levels[3]. Only level 8 must hide the next button.
	/// </summary>
	[Theory]
	[InlineData(1, 3400)]
	[InlineData(2, 4000)]
	[InlineData(3, 3400)]
	[InlineData(4, 6700)]
	[InlineData(5, 9100)]
	[InlineData(6, 10200)]
	[InlineData(7, 11000)]
	[InlineData(8, 14000)]
	public void ALevelStartsAtItsStartPointWithItsTarget(int level, int target) {
		GamePlayManager gpm = Level(level);
		Transform start = gpm.lm.startingPoints[level - 1].transform;
		Assert.True(gpm.lm.levels[level - 1].activeSelf);
		Assert.Single(gpm.lm.levels, l => l.activeSelf);
		// Position uses Vector3's approximate ==, and rotation allows 0.01 degrees, so float error
		// in the rotation does not fail the check.
		Assert.True(gpm.player.transform.position == start.position && Quaternion.Angle(gpm.player.transform.rotation, start.rotation) < 0.01f);
		Assert.Equal(target, gpm.lm.levelScoreText);
		Assert.True(Active("DialogScript") && !Active("mainCanvas"));
		Assert.Equal(level != 8, gpm.nextBtn.activeSelf);
		Assert.Equal(0.15f, Get<AudioSource>("Music").volume);
		Assert.True(Printed("[analytics] screenName:GamePlay:" + level) && Printed("[analytics] Start:GamePlay:Level:" + level));
		// The two waits bracket one second: the rewarded-video request must be absent after 0.9
		// seconds and present after 1.0.
		Run("wait 0.9");
		Assert.False(Printed("[ads] RequestRewardBasedVideo"));
		Run("wait 0.1");
		Assert.True(Printed("[ads] RequestRewardBasedVideo"));
	}

	[Fact]
	public void ReachingTheScoreTargetCompletesTheLevelThreeSecondsLater() {
		GamePlayManager gpm = Level(2);
		// Setting the score straight to level 2's target of 4000. One short wait is enough for the
		// score text to show "4000/4000".
		GameConstants.score = 4000;
		Run("wait 0.02");
		Assert.Equal("4000/4000", gpm.playerScore.text);
		// A wait of 2.9 then one of 0.2 brackets the three-second delay between reaching the
		// target and the complete panel.
		Run("wait 2.9");
		Assert.False(gpm.levelCompletePanel.activeSelf);
		Run("wait 0.2");
		Assert.True(gpm.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevelAndStopsTime() {
		GamePlayManager gpm = Level(2);
		// The unlock count equals the level being completed, so completion raises it to 3.
		// toggleAdCheck 1 selects the Chartboost ad checked below.
		PlayerPrefs.SetInt("unlockedLevels", 2);
		GameConstants.toggleAdCheck = 1;
		gpm.LevelComplete();
		Assert.True(gpm.levelCompletePanel.activeSelf && !gpm.listener.enabled);
		Assert.Equal((3, 3), (GameConstants.activeLevel, PlayerPrefs.GetInt("unlockedLevels")));
		Assert.True(Printed("[analytics] Complete:GamePlay:Level:2") && Printed("[ads] ShowChartboost"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ReplayingAnOldLevelUnlocksNothing() {
		GamePlayManager gpm = Level(2);
		// With 5 already unlocked, only activeLevel advances; the higher stored count is kept
		// rather than set to 3.
		PlayerPrefs.SetInt("unlockedLevels", 5);
		gpm.nextLevel();
		Assert.Equal((3, 5), (GameConstants.activeLevel, PlayerPrefs.GetInt("unlockedLevels")));
	}

	[Fact]
	public void TheRatePanelShowsOnEveryThirdCompletionUnlessRated() {
		GamePlayManager gpm = Level(1);
		// From a count of zero, the third call with true is the first to show the panel. Once
		// rateUs is 1, three more calls show nothing.
		GameConstants.rateUsCount = 0;
		gpm.toggleRatePanel(true);
		gpm.toggleRatePanel(true);
		Assert.False(gpm.rateUsPanel.activeSelf);
		gpm.toggleRatePanel(true);
		Assert.True(gpm.rateUsPanel.activeSelf);
		gpm.toggleRatePanel(false);
		PlayerPrefs.SetInt("rateUs", 1);
		for (int i = 0; i < 3; i++) gpm.toggleRatePanel(true);
		Assert.False(gpm.rateUsPanel.activeSelf);
	}

	[Fact]
	public void AdsAlternateOnCompletionAndOnFailure() {
		GamePlayManager gpm = Level(1);
		// Starting from 1, two completions give Chartboost then the AdMob interstitial, and two
		// failures give Unity then AdMob, so the choice alternates per call. The log is cleared in
		// between so the second search sees only the failure ads.
		GameConstants.toggleAdCheck = 1;
		gpm.LevelComplete();
		gpm.LevelComplete();
		Assert.Equal(new[] { "[ads] ShowChartboost", "[ads] ShowAdmobInterstitial" }, Engine.Log.FindAll(l => l == "[ads] ShowChartboost" || l == "[ads] ShowAdmobInterstitial"));
		Engine.Log.Clear();
		gpm.GameOver();
		gpm.GameOver();
		Assert.Equal(new[] { "[ads] ShowUnityAd", "[ads] ShowAdmobInterstitial" }, Engine.Log.FindAll(l => l == "[ads] ShowUnityAd" || l == "[ads] ShowAdmobInterstitial"));
	}

	[Fact]
	public void ALevelFailShowsTheFailPanelAndTheConfirmPanelToggles() {
		GamePlayManager gpm = Level(4);
		GameConstants.toggleAdCheck = 1;
		// Setting the flag alone is enough. After a short wait the manager shows the fail panel,
		// shows an ad, logs the fail and stops time.
		GameConstants.isLevelFail = true;
		Run("wait 0.02");
		Assert.True(gpm.levelFailPanel.activeSelf && Printed("[ads] ShowUnityAd") && Printed("[analytics] Fail:GamePlay:Level:4"));
		Assert.Equal(0f, Time.timeScale);
		// The confirm and fail panels swap: each toggle shows one and hides the other.
		Run("tap GamePlayManager toggleConfirmPanel true");
		Assert.True(gpm.confirmPanel.activeSelf && !gpm.levelFailPanel.activeSelf);
		Run("tap GamePlayManager toggleConfirmPanel false");
		Assert.True(!gpm.confirmPanel.activeSelf && gpm.levelFailPanel.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndResumeClearsPauseCheckLater() {
		GamePlayManager gpm = Level(1);
		Run("tap GamePlayManager pauseGame");
		Assert.True(gpm.pausePanel.activeSelf && GameConstants.pauseCheck && !gpm.listener.enabled);
		Assert.Equal(0f, Time.timeScale);
		// Resume restores time at once, but pauseCheck stays set for between 0.3 and 0.4 seconds.
		Run("tap GamePlayManager resumeGame", "wait 0.3");
		Assert.True(!gpm.pausePanel.activeSelf && GameConstants.pauseCheck && Time.timeScale == 1f);
		Run("wait 0.1");
		Assert.False(GameConstants.pauseCheck);
	}

	[Fact]
	public void RestartAfterACompletionPlaysTheSameLevelAgain() {
		GamePlayManager gpm = Level(3);
		// LevelComplete has already advanced activeLevel, yet restart must keep level 3; a second
		// Start event for level 3 shows the level began again.
		gpm.LevelComplete();
		Run("tap GamePlayManager restartGame");
		Assert.Equal(3, GameConstants.activeLevel);
		Assert.Equal(2, Engine.Log.FindAll(l => l == "[analytics] Start:GamePlay:Level:3").Count);
		Run("tap GamePlayManager restartGameWithAd");
		Assert.True(Printed("[ads] ShowAdmobInterstitial"));
		// Three GamePlay loads are expected: the first Level call, restartGame and
		// restartGameWithAd.
		Assert.Equal(3, Engine.Log.FindAll(l => l == "[scene] GamePlay").Count);
	}

	[Fact]
	public void TheMenuAndNextButtonsLeaveTheLevel() {
		Level(1);
		Run("tap GamePlayManager toMainMenuWithAd");
		Assert.True(Printed("[ads] ShowAdmobInterstitial"));
		Assert.Equal("MainMenu", Scene);
		// Level is called again before each tap, because every button here leaves the GamePlay
		// scene.
		Level(1);
		Run("tap GamePlayManager gotoLevelSelection");
		Assert.Equal("LevelSelection", Scene);
		Level(1);
		Run("tap GamePlayManager toMainMenu");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void AWatchedRewardedAdSkipsTheLevel() {
		// The unlock count is set before loading. Watching the rewarded ad on level 2 raises it to
		// 3 and goes to level selection.
		PlayerPrefs.SetInt("unlockedLevels", 2);
		Level(2);
		Run("tap GamePlayManager ShowRewardedAd");
		Assert.True(Printed("[ads] Show rewardedVideo"));
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal("LevelSelection", Scene);
		Level(2);
		Run("tap GamePlayManager showAdmobRewardedVideo");
		Assert.True(Printed("[ads] showAdmobRewardedVideo"));
	}

	[Fact]
	public void WithNoAdReadyThereIsNoReward() {
		GameConstants.activeLevel = 1;
		// Here the scene is loaded with LoadScene rather than through Level. In that state
		// ShowRewardedAd has no ad to show and writes the no-reward text.
		UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
		GamePlayManager gpm = Get<GamePlayManager>("GamePlayManager");
		gpm.ShowRewardedAd();
		Assert.Equal("No Reward At the Moment", gpm.rewardText.text);
	}

	[Fact]
	public void RatingInGameOpensTheLinkAndHidesThePanel() {
		GamePlayManager gpm = Level(1);
		gpm.rateUsPanel.SetActive(true);
		Run("tap GamePlayManager RateUs");
		Assert.True(Printed("[url] " + GameConstants.rateUsLink) && !gpm.rateUsPanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("rateUs"));
	}

	[Fact]
	public void TheCameraFadesInAndOutTwoSecondsLater() {
		Level(1);
		// The fade to 1 comes with the tap, and the fade back to 0 falls between 1.9 and 2.0
		// seconds after it.
		Run("tap GamePlayManager fadeIn 1.5", "wait 1.9");
		Assert.True(Printed("[fade] 1") && !Printed("[fade] 0"));
		Run("wait 0.1");
		Assert.True(Printed("[fade] 0"));
	}

	[Fact]
	public void QuittingLogsTheMinutesPlayedAndSavesThePrefs() {
		string file = Path.GetTempFileName();
		// PLAYERPREFS names the file the prefs are saved to on quit. The finally clears the
		// variable so later tests do not write there.
		Environment.SetEnvironmentVariable("PLAYERPREFS", file);
		try {
			Level(1);
			PlayerPrefs.SetInt("healthPacks", 4);
			// 90 seconds of play gives 90 / 60 = 1.5 in the minutes-played event.
			Run("wait 90", "quit");
			Assert.Contains(Engine.Log, l => l.StartsWith("[analytics] GamePlay:MinutesPlayed:GreaterThanOne:1.5"));
			Assert.Contains("healthPacks=4", File.ReadAllLines(file));
		} finally {
			Environment.SetEnvironmentVariable("PLAYERPREFS", null);
		}
	}
}
