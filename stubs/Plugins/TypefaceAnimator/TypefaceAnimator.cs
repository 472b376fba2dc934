// Stand-in for the TypefaceAnimator text-animation plug-in: Play animates for a short game time, shown by
// isPlaying.
using UnityEngine;

public class TypefaceAnimator : MonoBehaviour
{
	/// <summary>Game seconds an animation lasts.</summary>
	public float duration = 1f;

	float endTime = -1f;

	public bool isPlaying { get { return endTime >= 0f && Time.time < endTime; } }

	public void Play() { endTime = Time.time + duration; }
}
