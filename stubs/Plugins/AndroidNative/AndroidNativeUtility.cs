// Stand-in for the Android native plug-in's utilities: the package-check event (nothing checks packages,
// so it is never raised) and the share intent, which is logged.
using System;
using UnityEngine;

public class AN_PackageCheckResult
{
	public bool IsSucceeded;
	public string packageName;
}

public static class AndroidNativeUtility
{
	public static event Action<AN_PackageCheckResult> OnPackageCheckResult = delegate { };
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		Debug.Log("Share intent to " + packageNamePattern + " with an image: " + caption + " / " + message);
	}

	public static void StartShareIntent(string caption, string message, string packageNamePattern)
	{
		Debug.Log("Share intent to " + packageNamePattern + ": " + caption + " / " + message);
	}
}
