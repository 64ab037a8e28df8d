/*
 * Pushes touching objects to world left or right on every physics step, depending on IsLeft. A
 * tagged multi-part body gets its push on every rigidbody under its root, at most once per fixed
 * step. A per-step set of roots enforces that limit. Any other rigidbody is pushed by itself, with
 * a separate strength.
 */
using System.Collections.Generic;
using UnityEngine;

public class Transfer : MonoBehaviour
{
    public float m_leftForce;

    public float m_sceneLeftObj;
    public bool IsLeft;

    /// <summary>
    /// Holds the roots already pushed in the current fixed step. FixedUpdate clears it, so each
    /// body is pushed again on the next step.
    /// </summary>
    private readonly HashSet<Transform> m_pushedRoots = new HashSet<Transform>();

    void FixedUpdate()
    {
        m_pushedRoots.Clear();
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.rigidbody == null)
        {
            return;
        }

        // HashSet.Add returns false when the root is already present. A second limb of the same
        // body touching in the same step is therefore ignored, and the whole body is not pushed
        // twice.
        if (collision.collider.CompareTag("Rigidbodys") && !m_pushedRoots.Add(collision.collider.transform.root))
        {
            return;
        }

        if (IsLeft)
        {
            if (collision.collider.CompareTag("Rigidbodys"))
            {
                // Every rigidbody under the root gets the same acceleration, so the linked parts
                // move together.
                foreach (Rigidbody item in collision.collider.transform.root.GetComponentsInChildren<Rigidbody>())
                {
                    item.AddForce(Vector3.left * m_leftForce * Time.deltaTime, ForceMode.Acceleration);
                }
            }
            else
            {
                // Untagged objects skip the deduplication set, so each contact pushes only that
                // object's own rigidbody, using m_sceneLeftObj.
                collision.rigidbody.AddForce(Vector3.left * m_sceneLeftObj * Time.deltaTime, ForceMode.Acceleration);
            }
        }
        else if (!IsLeft)
        {
            if (collision.collider.CompareTag("Rigidbodys"))
            {
                foreach (Rigidbody item in collision.collider.transform.root.GetComponentsInChildren<Rigidbody>())
                {
                    // m_leftForce also sets the strength in this rightward branch.
                    item.AddForce(Vector3.right * m_leftForce * Time.deltaTime, ForceMode.Acceleration);
                }
            }
            else
            {
                collision.rigidbody.AddForce(Vector3.right * m_sceneLeftObj * Time.deltaTime, ForceMode.Acceleration);
            }
        }
    }

}
