// Stand-in for Spine.Unity.SkeletonAnimation (Spine runtime plug-in for Unity): holds a skeleton and an animation state, and updates the state each frame so set animations complete.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();
        public Skeleton skeleton = new Skeleton();

        public Spine.AnimationState AnimationState { get { return state; } }

        public Skeleton Skeleton { get { return skeleton; } }

        // The animation on track 0, as in Spine.
        public string AnimationName
        {
            get { TrackEntry entry = state.GetCurrent(0); return entry == null ? null : entry.animation.name; }
        }

        void Update() { state.Update(Time.deltaTime); }
    }
}
