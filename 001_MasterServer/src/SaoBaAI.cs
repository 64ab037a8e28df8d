/*
 * Makes the object trail m_FollowPos smoothly, mirror itself toward the character's head, and
 * start a looping Spine animation after a delay.
 */
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class SaoBaAI : MonoBehaviour
{
    public float m_AnimationRate;
    public Transform m_FollowPos;
    public float m_Smoothing;

    private Vector3 m_currentVelocity;
    private SkeletonAnimation skeletonAnimation;
    private Spine.AnimationState spineAnimationState;

    private Rigidbody m_head;

    private string m_AIEvent = "saoba";

    /// <summary>
    /// These scales differ only in the sign of x, so switching between them mirrors the object at
    /// 0.3 size.
    /// </summary>
    private Vector3 left = new Vector3(0.3f, 0.3f, 0.3f);
    private Vector3 right = new Vector3(-0.3f, 0.3f, 0.3f);

    private void Awake()
    {
        skeletonAnimation = this.GetComponent<SkeletonAnimation>();
    }

    private void Start()
    {
        m_head = transform.root.GetComponentInChildren<Head>().GetComponent<Rigidbody>();
        spineAnimationState = skeletonAnimation.AnimationState;
        StartCoroutine(PlayAnimation());
    }

    private void Update()
    {
        Follow();
    }

    private void Follow()
    {
        if (transform.root != null)
        {
            // The smoothing time is scaled by the frame time, so m_Smoothing 5 at 60 fps gives
            // about 0.083 seconds.
            transform.position = Vector3.SmoothDamp(transform.position, m_FollowPos.position, ref m_currentVelocity, m_Smoothing * Time.deltaTime);
            // A head further along +x than this object picks the positive x scale; an equal or
            // smaller x picks the mirrored one.
            if (m_head.transform.position.x - transform.position.x > 0)
            {
                SetleftFollow();
            }
            else if (m_head.transform.position.x - transform.position.x <= 0)
            {
                SetrightFollow();
            }
        }
    }

    IEnumerator PlayAnimation()
    {
        yield return new WaitForSeconds(m_AnimationRate);
        // Reads AnimationState again if it was still null when Start cached it.
        if (spineAnimationState == null)
        {
            spineAnimationState = skeletonAnimation.AnimationState;
        }
        // Plays the "saoba" animation on track 0 with looping on, so the coroutine needs to run
        // only once.
        spineAnimationState.SetAnimation(0, m_AIEvent, true);
        yield return null;
    }
    public void SetleftFollow()
    {
        transform.localScale = left;
    }
    public void SetrightFollow()
    {
        transform.localScale = right;
    }
    public void Hide()
    {
        Destroy(gameObject);
    }
}
