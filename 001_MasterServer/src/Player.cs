/*
 * Every physics step, moves the Rigidbody across the XZ plane at a speed of 20 along the normalized
 * input axes, so diagonal input moves no faster.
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
        velocity = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")).normalized * 20;
    }

    void FixedUpdate()
    {
        rb.MovePosition(rb.position + velocity * Time.fixedDeltaTime);
    }

}
