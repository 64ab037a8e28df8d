/*
 * Handles the shark's Spine visual. Awake caches the skeleton, its animation state and the mesh
 * renderer. SetAnimation shows the mesh and plays m_OpenTeechEvent once on track 0 without
 * looping.
 */
using UnityEngine;
using Spine;
using Spine.Unity;


public class SpineShark : MonoBehaviour 
{
    private SkeletonAnimation skeletonAnimation;
    private Spine.AnimationState spineAnimationState;
    private MeshRenderer m_MeshRender;

    private string m_OpenTeechEvent = "animation";
    
    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        m_MeshRender = GetComponent<MeshRenderer>();
        spineAnimationState = skeletonAnimation.state;
    }

    public void SetAnimation()
    {
        m_MeshRender.enabled = true;
        spineAnimationState.SetAnimation(0, m_OpenTeechEvent, false);
    }
}
