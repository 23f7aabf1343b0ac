// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): no analytics service; each event is printed.
namespace GameAnalyticsSDK {
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics {
		public static void Initialize() => UnityEngine.Engine.Print("[analytics] Initialize");
		public static void NewDesignEvent(string eventName) => UnityEngine.Engine.Print("[analytics] " + eventName);
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score) =>
			UnityEngine.Engine.Print("[analytics] " + progressionStatus + ":" + progression01 + ":" + progression02 + ":" + score);
	}
}
