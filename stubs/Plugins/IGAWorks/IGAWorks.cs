// Stand-in for the IGAWorks / AdBrix analytics plug-in (Android and iOS parts): logs what it is asked.
using UnityEngine;

namespace IgaworksUnityAOS
{
	/// <summary>
	/// Every call only writes to the Unity log. The IGAWorks SDK would send these events to its
	/// analytics service, so nothing is recorded from this stub.
	/// </summary>
	public static class IgaworksUnityPluginAOS
	{
		public static void InitPlugin() { Debug.Log("IGAWorks: InitPlugin"); }

		public static class Common
		{
			public static void startApplication() { Debug.Log("IGAWorks: startApplication"); }

			public static void startSession() { Debug.Log("IGAWorks: startSession"); }

			public static void endSession() { Debug.Log("IGAWorks: endSession"); }
		}

		public static class Adbrix
		{
			public static void retention(string activity, string subActivity = null) { Log("retention", activity, subActivity); }

			public static void firstTimeExperience(string activity, string subActivity = null) { Log("firstTimeExperience", activity, subActivity); }

			public static void buy(string productId) { Log("buy", productId, null); }

			static void Log(string call, string activity, string subActivity)
			{
				Debug.Log("AdBrix: " + call + " " + activity + (subActivity == null ? string.Empty : " " + subActivity));
			}
		}
	}
}

public static class AdBrixPluginIOS
{
	public static void Retention(string activity) { Debug.Log("AdBrix iOS: Retention " + activity); }

	public static void RetentionWithParam(string activity, string param) { Debug.Log("AdBrix iOS: Retention " + activity + " " + param); }

	public static void FirstTimeExperience(string activity) { Debug.Log("AdBrix iOS: FirstTimeExperience " + activity); }

	public static void FirstTimeExperienceWithParam(string activity, string param) { Debug.Log("AdBrix iOS: FirstTimeExperience " + activity + " " + param); }

	public static void Buy(string productId) { Debug.Log("AdBrix iOS: Buy " + productId); }
}
