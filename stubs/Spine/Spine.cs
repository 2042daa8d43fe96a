// Stand-in for the Spine runtime (spine-csharp): Skeleton (skin, setup pose), Animation (duration), TrackEntry and AnimationState.
// No skeleton data exists here: an animation is a name and a duration; track time advances with SkeletonAnimation's Update.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration;
        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
    }

    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        public float timeScale = 1f;
        public float trackTime;

        // True once the animation has played for its duration (at the end of each loop for looping ones).
        public bool IsComplete { get { return trackTime >= animation.duration; } }
    }

    public class AnimationState
    {
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();
        public float TimeScale = 1f;

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var entry = new TrackEntry { animation = animation, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex) { if (trackIndex < tracks.Count) tracks[trackIndex] = null; }

        public void Update(float delta)
        {
            foreach (TrackEntry e in tracks) if (e != null) e.trackTime += delta * e.timeScale * TimeScale;
        }

        // Poses the skeleton from the current tracks: nothing to pose here.
        public bool Apply(Skeleton skeleton) { return true; }
    }

    public class Skin
    {
        public string Name { get; private set; }
        public Skin(string name) { Name = name; }
    }

    public class Skeleton
    {
        public Skin Skin { get; private set; }
        public Skeleton(string skinName) { if (!string.IsNullOrEmpty(skinName)) Skin = new Skin(skinName); }
        public void SetSkin(string skinName) { Skin = new Skin(skinName); }
        public void SetSlotsToSetupPose() { }
    }
}
