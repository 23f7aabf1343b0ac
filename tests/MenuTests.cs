/*
 * Tests drive the MainMenu, LevelSelection and GamePlay scenes through the Play helpers. Each test
 * seeds shared state (PlayerPrefs keys and static GameConstants fields) before or after Load,
 * issues taps or keys through Run, and then checks prefs, active objects, printed log lines and
 * the current Scene. Because that state is static and persistent, the order of setting it against
 * Load decides the outcome.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void FirstStartSetsTheDefaultsKeepsSavedOnesAndLogsTheMenu() {
		// The saved unlockedLevels of 5 survives the first start, while rocketCount and
		// healthPacks receive 3 and 2. So only the missing keys get defaults.
		PlayerPrefs.SetInt("unlockedLevels", 5);
		PlayerPrefs.SetInt("removeAds", 1);
		Load("MainMenu");
		Assert.Equal((5, 3, 2), (PlayerPrefs.GetInt("unlockedLevels"), PlayerPrefs.GetInt("rocketCount"), PlayerPrefs.GetInt("healthPacks")));
		Assert.False(Active("removeAdsBtn"));
		Assert.True(Printed("[analytics] Initialize") && Printed("[analytics] screenName:MainMenu"));
	}

	[Fact]
	public void ASelectionButtonPlaysItsSoundShowsAnAdAndLoadsTheScene() {
		Load("MainMenu");
		AudioSource sound = Get<MainMenu>("Menu").btnSound;
		// One tap produces three effects: the button sound, an interstitial log and the
		// LevelSelection scene.
		Run("tap Menu toLevelSelection");
		Assert.True(sound.isPlaying);
		Assert.True(Printed("[ads] ShowAdmobInterstitial"));
		Assert.Equal("LevelSelection", Scene);
	}

	[Fact]
	public void TheLinkButtonsOpenTheStorePages() {
		Load("MainMenu");
		Run("tap Menu RateUs", "tap Menu Marketing", "tap Menu MoreApps");
		Assert.True(Printed("[url] " + GameConstants.rateUsLink) && Printed("[url] " + GameConstants.marketingLink) && Printed("[url] " + GameConstants.moreAppsLink));
	}

	[Fact]
	public void TheBackKeyShowsTheExitPanelWhereNoClosesAndYesQuits() {
		// Here the flag is cleared before Load and Escape still opens the exit panel. The next
		// test clears it after Load and Escape does nothing, so the order against Load matters.
		GameConstants.policyPanelOn = false;
		Load("MainMenu");
		Run("key Escape");
		Assert.True(Active("exitPanel") && Printed("[ads] ShowChartboost"));
		Run("tap Menu NoResumePlay");
		Assert.False(Active("exitPanel"));
		Run("tap Menu YesExit");
		Assert.True(Printed("[quit]"));
	}

	[Fact]
	public void WithoutThePolicyFlagTheBackKeyDoesNothing() {
		Load("MainMenu");
		GameConstants.policyPanelOn = false;
		Run("key Escape");
		Assert.False(Active("exitPanel") || Printed("[ads] ShowChartboost"));
	}

	[Fact]
	public void TheStoreOpensSwitchesPacksAndCloses() {
		Load("MainMenu");
		Run("tap Menu storeActive");
		Assert.True(Active("mediKitPack") && !Active("missilePack"));
		Run("tap Menu missileActive");
		Assert.True(Active("missilePack") && !Active("mediKitPack"));
		Run("tap Menu mediKitActive");
		Assert.True(Active("mediKitPack") && !Active("missilePack"));
		Run("tap Menu storeDeactive");
		Assert.False(Active("storePanel"));
	}

	[Fact]
	public void PurchasesGrantWhatTheirProductSays() {
		Load("MainMenu");
		// onSuccess is called directly with the remove-ads id. This stores removeAds = 1 and hides
		// the button at once.
		Get<MainMenu>("Menu").onSuccess(new Sdkbox.Product { id = "calvavex.dto.removeads", name = "Remove ads" });
		Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
		Assert.False(Active("removeAdsBtn"));
		// The store is opened first so that the assertion below can show the unlock purchase
		// closes it again.
		Run("load LevelSelection", "tap LevelSelection storeActive");
		Get<LevelSelection>("LevelSelection").onSuccess(new Sdkbox.Product { id = "calvavex.dto.unlocklevels" });
		// Unlocking sets the count to 8, which clears Lock8.
		Assert.Equal(8, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.False(Active("Lock8") || Active("storePanel"));
	}

	[Theory]
	[InlineData("tas.ngb.missile", "rocketCount", 10)]
	[InlineData("tas.ngb.missile1", "rocketCount", 20)]
	[InlineData("tas.ngb.missile2", "rocketCount", 50)]
	[InlineData("tas.ngb.medi", "healthPacks", 10)]
	[InlineData("tas.ngb.medi1", "healthPacks", 20)]
	[InlineData("tas.ngb.medi2", "healthPacks", 50)]
	[InlineData("tas.ngb.removeads", "removeAds", 1)]
	[InlineData("unknown", "removeAds", 1)]
	public void GamePlayPurchasesAddTheirPacks(string product, string pref, int added) {
		GamePlayManager gpm = Level(1);
		// The pref is zeroed first, so the stored value equals the amount added, for example 0 +
		// 20 for missile1.
		PlayerPrefs.SetInt(pref, 0);
		gpm.onSuccess(new Sdkbox.Product { id = product });
		Assert.Equal(added, PlayerPrefs.GetInt(pref));
	}

	[Fact]
	public void LevelsUpToTheUnlockedOneShowUnlocked() {
		PlayerPrefs.SetInt("unlockedLevels", 3);
		Load("LevelSelection");
		// With 3 unlocked, Lock1 through Lock3 are hidden and Lock4 onward stay shown. Only the
		// endpoints are checked.
		Assert.False(Active("Lock1") || Active("Lock3"));
		Assert.True(Active("Lock4") && Active("Lock8"));
	}

	[Fact]
	public void SelectingAnUnlockedLevelActivatesItAndALockedOneOpensTheStore() {
		PlayerPrefs.SetInt("unlockedLevels", 2);
		GameConstants.activeLevel = 1;
		Load("LevelSelection");
		// Level 3 is past the 2 unlocked, so the store dialog opens and activeLevel stays at 1.
		Run("tap LevelSelection selectLevel 3");
		Assert.True(Active("storeDialog") && !Active("selectionBtn"));
		Assert.Equal(1, GameConstants.activeLevel);
		Run("tap LevelSelection selectLevel 2");
		Assert.True(Active("selectionBtn"));
		Assert.Equal(2, GameConstants.activeLevel);
	}

	[Fact]
	public void PlayShowsLoadingAndLoadsGamePlay() {
		Load("LevelSelection");
		GameObject loading = Get<LevelSelection>("LevelSelection").loading;
		Run("tap LevelSelection toGamePlay");
		Assert.True(loading.activeSelf);
		Assert.Equal("GamePlay", Scene);
		Load("LevelSelection");
		Run("tap LevelSelection LoadScreen");
		// The LoadScreen path logs its slider reaching 1 before GamePlay loads.
		Assert.True(Printed("slider1: 1"));
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void TheOtherButtonsLeaveForTheirScenes() {
		PlayerPrefs.SetInt("removeAds", 1);
		Load("LevelSelection");
		Run("tap LevelSelection toCharacterSelection");
		// With removeAds at 1 no line starting "[ads] Show" is printed. At 0 one is printed.
		Assert.False(Printed("[ads] Show"));
		Assert.Equal("CharacterSelection", Scene);
		PlayerPrefs.SetInt("removeAds", 0);
		Load("LevelSelection");
		Run("tap LevelSelection toCharacterSelection");
		Assert.True(Printed("[ads] Show"));
		Assert.Equal("CharacterSelection", Scene);
		Load("LevelSelection");
		Run("tap LevelSelection toMainMenu");
		Assert.Equal("MainMenu", Scene);
	}
}
