// Stand-in for Spine.Bone (Spine runtime plug-in): a plain stand-in; there is no skeleton data, so every bone sits at the skeleton's origin.
using UnityEngine;

namespace Spine
{
    public class Bone
    {
        public Vector3 GetWorldPosition(Transform spineGameObjectTransform)
        {
            return spineGameObjectTransform.position;
        }
    }
}
