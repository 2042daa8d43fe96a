// Stand-in for spine-unity (Spine.Unity): SkeletonRenderer, SkeletonAnimation, SkeletonUtility and WaitForSpineAnimationComplete.
// Animation durations come from a per-prefab table (animationNames/animationDurations) with defaultDuration for the rest.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public string initialSkinName = "default";
        [NonSerialized] private Skeleton skeleton;

        // Created on first use (normally Awake) with initialSkinName.
        public Skeleton Skeleton { get { return skeleton ?? (skeleton = new Skeleton(initialSkinName)); } }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        [SerializeField] private string _animationName;
        public bool loop;
        public float timeScale = 1f;
        // Per-animation durations in seconds; any other animation lasts defaultDuration.
        public float defaultDuration = 1f;
        public string[] animationNames = new string[0];
        public float[] animationDurations = new float[0];

        [NonSerialized] private AnimationState animationState;

        public AnimationState state { get { Initialize(); return animationState; } }
        public AnimationState AnimationState { get { return state; } }

        private void Awake() { Initialize(); }

        private void Initialize()
        {
            if (animationState != null) return;
            animationState = new AnimationState();
            if (!string.IsNullOrEmpty(_animationName)) animationState.SetAnimation(0, FindAnimation(_animationName), loop);
        }

        // Setting starts that animation on track 0 with the current loop flag, unless it is already playing with that flag (as Spine does).
        public string AnimationName
        {
            get { TrackEntry e = state.GetCurrent(0); return e == null ? null : e.animation.name; }
            set
            {
                AnimationState s = state;
                if (_animationName == value)
                {
                    TrackEntry current = s.GetCurrent(0);
                    if (current != null && current.loop == loop) return;
                }
                _animationName = value;
                if (string.IsNullOrEmpty(value)) s.ClearTrack(0);
                else s.SetAnimation(0, FindAnimation(value), loop);
            }
        }

        public Animation FindAnimation(string name)
        {
            int i = Array.IndexOf(animationNames, name);
            return new Animation(name, i >= 0 && i < animationDurations.Length ? animationDurations[i] : defaultDuration);
        }

        private void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }

    // Added to characters for bone following; does nothing here.
    public class SkeletonUtility : MonoBehaviour { }

    // Waits until the entry's animation has played for its duration (a null entry does not wait).
    public class WaitForSpineAnimationComplete : CustomYieldInstruction
    {
        private readonly TrackEntry entry;

        public WaitForSpineAnimationComplete(TrackEntry trackEntry)
        {
            entry = trackEntry;
            if (entry == null) Debug.LogWarning("WaitForSpineAnimationComplete: no track entry");
        }

        public override bool keepWaiting { get { return entry != null && !entry.IsComplete; } }
    }
}
