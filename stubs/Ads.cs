// Stand-in for the ad services: Unity Ads (UnityEngine.Advertisements), TsAdsManager (AdMob, Chartboost
// and Unity ads) and RewardedVideo (AdMob rewarded video). No ad network: each call prints what it asks.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		internal static bool initialized;

		public static void Initialize(string gameId) {
			initialized = true;
			Engine.Print("[ads] Initialize " + gameId);
		}
		public static bool IsReady(string placementId) => initialized;
		public static void Show() => Engine.Print("[ads] Show");
		/// <summary>The ad counts as watched: the callback gets Finished.</summary>
		public static void Show(string placementId, ShowOptions options) {
			Engine.Print("[ads] Show " + placementId);
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

public static class TsAdsManager {
	public static void ShowChartboost() => UnityEngine.Engine.Print("[ads] ShowChartboost");
	public static void ShowAdmobInterstitial() => UnityEngine.Engine.Print("[ads] ShowAdmobInterstitial");
	public static void InitializeAdmobInterstitial() => UnityEngine.Engine.Print("[ads] InitializeAdmobInterstitial");
	public static void HideAdmob() => UnityEngine.Engine.Print("[ads] HideAdmob");
	public static void VisibleAdmob() => UnityEngine.Engine.Print("[ads] VisibleAdmob");
	public static void ShowUnityAd() => UnityEngine.Engine.Print("[ads] ShowUnityAd");
}

public class RewardedVideo : UnityEngine.MonoBehaviour {
	public void RequestRewardBasedVideo() => UnityEngine.Engine.Print("[ads] RequestRewardBasedVideo");
	public void showAdmobRewardedVideo() => UnityEngine.Engine.Print("[ads] showAdmobRewardedVideo");
}
