// Stand-in for the EMTransition screen-transition plug-in: Play runs the transition for a short game time,
// raising onTransitionStart at once and onTransitionComplete at its end (the scene wires them, e.g. to
// UIManager.OnTransitionStart / OnTransitionComplete).
using UnityEngine;
using UnityEngine.Events;

public class EMTransition : MonoBehaviour
{
	/// <summary>Game seconds a transition lasts.</summary>
	public float duration = 0.5f;

	public UnityEvent onTransitionStart = new UnityEvent();

	public UnityEvent onTransitionComplete = new UnityEvent();

	float endTime = -1f;

	public void Play()
	{
		endTime = Time.time + duration;
		onTransitionStart.Invoke();
	}

	void Update()
	{
		if (endTime < 0f || Time.time < endTime) return;
		endTime = -1f;
		onTransitionComplete.Invoke();
	}
}
