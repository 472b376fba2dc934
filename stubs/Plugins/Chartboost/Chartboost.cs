// Stand-in for the Chartboost ad plug-in: nothing is ever cached, so every show becomes a cache request;
// both are logged.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public static CBLocation locationFromName(string name) { return new CBLocation(name ?? "Default"); }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static void setAutoCacheAds(bool autoCacheAds) { Debug.Log("Chartboost: auto cache " + autoCacheAds); }

		/// <summary>
		/// Gives false for every location, so callers always see nothing cached. The Chartboost SDK
		/// answers true once an ad for that location has been cached.
		/// </summary>
		public static bool hasInterstitial(CBLocation location) { return false; }

		public static void showInterstitial(CBLocation location) { Log("show interstitial", location); }

		public static void cacheInterstitial(CBLocation location) { Log("cache interstitial", location); }

		public static bool hasRewardedVideo(CBLocation location) { return false; }

		public static void showRewardedVideo(CBLocation location) { Log("show rewarded video", location); }

		public static void cacheRewardedVideo(CBLocation location) { Log("cache rewarded video", location); }

		public static bool hasMoreApps(CBLocation location) { return false; }

		public static void showMoreApps(CBLocation location) { Log("show more apps", location); }

		public static void cacheMoreApps(CBLocation location) { Log("cache more apps", location); }

		public static bool hasInPlay(CBLocation location) { return false; }

		public static void getInPlay(CBLocation location) { Log("get in-play", location); }

		public static void cacheInPlay(CBLocation location) { Log("cache in-play", location); }

		static void Log(string call, CBLocation location) { Debug.Log("Chartboost: " + call + " at " + location); }
	}
}
