/*
 * Tracks the contacts of one limb. Every physics step adds fixedDeltaTime to the airborne timer.
 * Each enter or stay contact with another body resets that timer if a contact normal points mostly
 * up. A contact whose normal points mostly sideways marks a wall and stores its normal instead.
 * Any collision exit clears the wall flag, even if another wall is still touching.
 */
using UnityEngine;

/// <summary>
/// 肢体的接触检测：记录离地时间和是否贴着墙（跳跃、蹬墙跳用）
/// </summary>
public class x_PunchForce : MonoBehaviour
{
    [HideInInspector]
    public float m_StemEmptyTimer;  // 离开地面的时间，着地时清零
    [HideInInspector]
    public bool IsCollisionWall;    // 正贴着墙
    [HideInInspector]
    public Vector3 wallnormal;       // 墙面法线

    void FixedUpdate()
    {
        m_StemEmptyTimer += Time.fixedDeltaTime;
    }

    void OnCollisionEnter(Collision collision)
    {
        Contact(collision);
    }

    void OnCollisionStay(Collision collision)
    {
        Contact(collision);
    }

    void OnCollisionExit(Collision collision)
    {
        IsCollisionWall = false;
    }

    void Contact(Collision collision)
    {
        // 碰到自己的身体不算
        if (collision.transform != null && collision.transform.root == transform.root)
        {
            return;
        }
        ContactPoint[] contacts = collision.contacts;
        if (contacts == null)
        {
            return;
        }
        for (int i = 0; i < contacts.Length; i++)
        {
            Vector3 n = contacts[i].normal;
            // Example: (0.71, 0.71, 0) on a 45° slope is ground only, because the else-if skips
            // the wall test, and (0, -1, 0) from a ceiling is neither.
            if (n.y > 0.5f)
            {
                m_StemEmptyTimer = 0;
            }
            else if (Mathf.Abs(n.x) > 0.5f)
            {
                IsCollisionWall = true;
                // With several wall contacts, the last one in the array sets the stored normal.
                wallnormal = n;
            }
        }
    }
}
