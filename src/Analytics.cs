/*
 * Static wrapper over GameAnalytics that builds design events from colon-joined strings and sends
 * level progression events under the fixed tiers "GamePlay" and "Level" with the level number.
 */
using UnityEngine;
using GameAnalyticsSDK;

public static class Analytics
{
	
	public static void init() {
		GameAnalytics.Initialize();
	}
	
	public static void LogScreen(string screenName) {
		GameAnalytics.NewDesignEvent("screenName:" + screenName);
	}
	
	/// <summary>
	/// Example: category "ui", name "tap" and value 2 send the design event "ui:tap:2".
	/// </summary>
	public static void LogEvent(string eventCategory, string eventName, float value) {
		GameAnalytics.NewDesignEvent(eventCategory + ":" + eventName + ":" + value);
	}
	
	public static void LogLevelStart(int levelNo) {
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,"GamePlay","Level",levelNo);
	}
	
	public static void LogLevelComplete(int levelNo) {
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,"GamePlay","Level",levelNo);
	}
	
	public static void LogLevelFail(int levelNo) {
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail,"GamePlay","Level",levelNo);
	}
}
