/*
 * Destroys itself after 60 s. It is also destroyed 0.2 s after a collider tagged "bullet" hits it
 * with relative speed of at least m_relativeVelocity, playing a break effect at its position.
 */
using UnityEngine;

public class FireBallCanBeBreak : MonoBehaviour
{
    public float m_relativeVelocity;/// 可以碎除火球的冲击力大小
    void Start()
    {
        Destroy(gameObject,60);
    }

	private void OnCollisionEnter(Collision collision)
	{
        if (collision.collider.tag == "bullet")
        {
            if (collision.relativeVelocity.magnitude >= m_relativeVelocity)
            {
                PlayDestroyEffect();
                Destroy(gameObject, 0.2f);
            }
        }

    }


    private void PlayDestroyEffect()
    {
        xingnengMgr.getMe().CreatTexiao_FireBallExposion(transform.position);
    }
	

}
