// Stand-in for Spine's Unity runtime (Spine.Unity.SkeletonGraphic, SkeletonDataAsset; Spine.AnimationState): keeps which animation plays, draws nothing.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class AnimationState
    {
        readonly Dictionary<int, string> tracks = new Dictionary<int, string>();

        public void SetAnimation(int trackIndex, string animationName, bool loop) { tracks[trackIndex] = animationName; }
        public string GetCurrent(int trackIndex) { string a; return tracks.TryGetValue(trackIndex, out a) ? a : null; }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        // Drops the loaded skeleton data so it is read again; there is none to drop here.
        public void Clear() { }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public Spine.AnimationState AnimationState { get; private set; }

        // Builds the animation state and starts startingAnimation on track 0.
        public void Initialize(bool overwrite)
        {
            if (AnimationState != null && !overwrite) return;
            AnimationState = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(startingAnimation)) AnimationState.SetAnimation(0, startingAnimation, false);
        }
    }
}
