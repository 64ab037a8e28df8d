/*
 * Every frame, pushes the Rigidbody across the XZ plane with a force of 20 along the normalized
 * input axes, so diagonal input pushes no harder.
 */
using UnityEngine;
using System.Net.NetworkInformation;

public class Player : MonoBehaviour
{

    Rigidbody rb;
    Vector3 velocity; //玩家速度

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        rb.AddForce(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")).normalized * 20);
    }

    void FixedUpdate()
    {
        rb.MovePosition(rb.position + velocity * Time.fixedDeltaTime);
    }

}
