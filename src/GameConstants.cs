/*
 * Holds process-wide game state as static fields that any code can read or change without an
 * instance. The fields include counters, flags, fixed key strings, ad identifiers and store links.
 * None of the fields is readonly, so values persist until reassigned and nothing resets them
 * automatically between levels or scenes.
 */
using UnityEngine;

public static class GameConstants {
    /// <summary>
    /// Stays null until some code assigns an array.
    /// </summary>
    public static GameObject[] position;
    public static int activeLevel = 1;
    public static int parkingCount = 0;
    public static int bombCount = 0;
    public static int rateUsCount = 0;
    public static int toggleAdCheck = 1;
    /// <summary>
    /// Holds 15 entries, so any index outside 0 to 14 throws IndexOutOfRangeException.
    /// </summary>
    public static int[] riderCount = { 5,5,5,10,7,10,3,2,3,2,3,1,4,5,5};
    public static int hitCount = 0;
    public static bool hitonetime = false;

    public static int score = 0;
    public static int privacyCount = 0;
    public static int activeMode = 1;
    public static int activeCharacter = 1;

    /// <summary>
    /// Each string in this group holds text equal to its field name; editing the text changes the
    /// value every reader gets.
    /// </summary>
    public static string unlockedLevels = "unlockedLevels";
    public static string rateUs = "rateUs";
    public static string rocketCount = "rocketCount";
    public static string healthPacks = "healthPacks";
    public static string privacy = "privacy";
    public static string removeAds = "removeAds";
    public static string car1 = "car1";
    public static string car2 = "car2";
    public static string car3 = "car3";
    public static string startCheck = "startCheck";

    public static string AdmobRewardedVideoID = "ADMOB_REWARDED_VIDEO_ID"; 
    public static string AdmobIOSRewardedVideoID = "ADMOB_IOS_REWARDED_VIDEO_ID";

    public static string UnityAndroidAdID = "UNITY_ANDROID_GAME_ID";
	public static string UnityIOSAdID = "UNITY_IOS_GAME_ID";

    public static string packageName = "com.example.office.shooter";
    public static string marketingPackageName = "com.example.parking.simulator";
    public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Example+Studio";
    /// <summary>
    /// Static initializers run in textual order, so packageName must be declared above this line.
    /// The concatenation runs once when the class initializes, so later changes to packageName do
    /// not update this link.
    /// </summary>
    public static string rateUsLink = "https://play.google.com/store/apps/details?id="+packageName;
    public static string marketingLink = "https://play.google.com/store/apps/details?id=" + marketingPackageName;

    public static bool isLevelComplete = false;
    public static bool isLevelFail = false;
    public static int enemyDeadCount = 0;
    public static int rocketFired = 0;

    public static bool isAlert = false;
    public static bool policyPanelOn = false;

    public static bool isRoboActive = false;

    public static bool firstObjectiveCleared = false;
    public static bool secondObjectiveCleared = false;
    public static bool thirdObjectiveCleared = false;
    public static bool fourthObjectiveCleared = false;

    public static bool pauseCheck = false;
   
    public static bool lastEnemyCheck = false;
    public static bool entryCheck = false;

    /// <summary>
    /// Has no initializer, so it starts at 0f.
    /// </summary>
    public static float throttle;

    public static bool drillerCheck = false;
    public static bool snowCheck = false;
    public static bool basketCheck = false;
    public static bool timeCheck = false;
    public static bool isGun = false;
}
