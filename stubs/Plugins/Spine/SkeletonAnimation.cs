// Stand-in for the Spine runtime: a SkeletonAnimation component whose AnimationState plays named animations
// over game time. Every animation lasts one second; Complete fires when a non-looping one ends.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public Spine.AnimationState state { get; } = new Spine.AnimationState();

		void Update() { state.Update(Time.deltaTime); }
	}
}

namespace Spine
{
	public class AnimationState
	{
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		/// <summary>Game seconds every animation lasts.</summary>
		public const float AnimationSeconds = 1f;

		class Track
		{
			public bool loop, completed;
			public float time;
		}

		readonly Dictionary<int, Track> tracks = new Dictionary<int, Track>();

		public event CompleteDelegate Complete;

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			tracks[trackIndex] = new Track { loop = loop };
		}

		internal void Update(float deltaTime)
		{
			foreach (var pair in tracks.ToList())
			{
				var track = pair.Value;
				track.time += deltaTime;
				if (track.loop || track.completed || track.time < AnimationSeconds) continue;
				track.completed = true;
				if (Complete != null) Complete(this, pair.Key, 1);
			}
		}
	}
}
