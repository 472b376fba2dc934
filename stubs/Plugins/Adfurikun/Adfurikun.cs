// Stand-in for the Adfurikun ad plug-in: banners and interstitials are logged; a movie reward is always
// ready, "plays" for a few seconds of game time, then reports FinishedPlaying by sending
// MovieRewardCallback with an ArrayList (vars[0] = the status) to the object set with setMovieRewardSrcObject.
using System.Collections;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	public void showBannerAd(int index) { Debug.Log("Adfurikun: show banner " + index); }

	public void hideBannerAd(int index) { Debug.Log("Adfurikun: hide banner " + index); }

	public void showIntersAd(GameObject srcObject, int index) { Debug.Log("Adfurikun: show interstitial " + index); }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { NotPrepared, FinishedPlaying }

	/// <summary>Game seconds a movie lasts.</summary>
	public const float MovieSeconds = 3f;

	GameObject srcObject;
	float endTime = -1f;

	public void setMovieRewardSrcObject(GameObject srcObject) { this.srcObject = srcObject; }

	public bool isPreparedMovieReward() { return true; }

	public void playMovieReward()
	{
		Debug.Log("Adfurikun: play movie reward");
		endTime = Time.time + MovieSeconds;
	}

	void Update()
	{
		if (endTime < 0f || Time.time < endTime) return;
		endTime = -1f;
		if (srcObject != null) srcObject.SendMessage("MovieRewardCallback", new ArrayList { ADF_MovieStatus.FinishedPlaying });
	}
}
