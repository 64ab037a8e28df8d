/*
 * Destroys its own GameObject when any track of the SkeletonAnimation on the same object
 * completes; the handler is attached in Start.
 */
using UnityEngine;


namespace Assets.Scripts
{
    class spineEventOver : MonoBehaviour
    {

        public void TrackEntryDelegateComplete(Spine.TrackEntry trackEntry)
        {
            Destroy(gameObject);
        }

        void Start()
        {
            Spine.Unity.SkeletonAnimation animation = GetComponent<Spine.Unity.SkeletonAnimation>();
            animation.AnimationState.Complete += TrackEntryDelegateComplete;
        }
    }
}
