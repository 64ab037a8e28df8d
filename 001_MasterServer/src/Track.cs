/*
 * Moves any rigidbody resting on this object along its local right axis, like a conveyor belt, for
 * as long as contact lasts.
 */
using UnityEngine;

public class Track : MonoBehaviour
{
    public float m_Speed = 500.0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.rigidbody != null)
        {
            int tempSign = 1;
            // Contacts below the local origin are pushed the opposite way, so the top and bottom
            // faces move in reverse directions.
            if (transform.InverseTransformPoint(collision.contacts[0].point).y < 0.0f)
            {
                tempSign = -1;
            }

            // The body's drag is clamped to 3 through 10 and scales the push. A drag of 1 counts
            // as 3, and a drag of 20 counts as 10.
            collision.rigidbody.AddForce(-transform.right * Time.deltaTime * (float)tempSign * m_Speed * Mathf.Clamp(collision.rigidbody.drag, 3.0f, 10.0f), ForceMode.Acceleration);
        }
    }
        

}
