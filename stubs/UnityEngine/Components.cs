// Stand-in for Unity's engine: built-in components. Animation, Animator and ParticleSystem record what is
// asked of them; AudioSource plays for its clip's length in game time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class AudioListener : Behaviour { }

    public sealed class AudioSource : Behaviour
    {
        float endTime = -1f;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        /// <summary>From Play until the clip's length has passed in game time (for ever when looping), or Stop.</summary>
        public bool isPlaying { get { return endTime >= 0f && (loop || Time.time < endTime); } }

        public void Play()
        {
            if (clip != null) endTime = Time.time + clip.length;
        }

        public void Stop() { endTime = -1f; }
    }

    public sealed class Animation : Behaviour
    {
        /// <summary>The names asked for, in order.</summary>
        public readonly List<string> played = new List<string>();

        public bool isPlaying { get; private set; }

        public bool Play() { return Play(string.Empty); }

        public bool Play(string animation)
        {
            played.Add(animation);
            isPlaying = true;
            return true;
        }

        public object PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            Play(animation);
            return null;
        }

        public void Stop() { isPlaying = false; }
    }

    public sealed class Animator : Behaviour
    {
        /// <summary>Triggers set, in order, and the bools' last values.</summary>
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) { triggers.Add(name); }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out var value) && value; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public sealed class Canvas : Behaviour { }

    public class Collider : Component { }

    public class BoxCollider : Collider { }

    public class CapsuleCollider : Collider { }

    public class SphereCollider : Collider { }

    public class MeshCollider : Collider { }
}
