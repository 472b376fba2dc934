using UnityEngine;

namespace AssetBundles
{
	public class Utility
	{
		/// <summary>
		/// The folder of the bundles built for the running platform; null on other platforms.
		/// </summary>
		public static string GetPlatformName()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					return "Android";
				case RuntimePlatform.IPhonePlayer:
					return "iOS";
				default:
					return null;
			}
		}
	}
}
