using UnityEngine;
using System.Net.NetworkInformation;

/// <summary>
/// Moves a 2D Rigidbody at 10 units per second along normalized input. Update samples the axes into
/// velocity, and FixedUpdate applies it with MovePosition.
/// </summary>
public class Player2D : MonoBehaviour
{

    Rigidbody2D rb2D;
    Vector2 velocity; //玩家速度

    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        velocity = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized * 10;
    }

    void FixedUpdate()
    {
        rb2D.MovePosition(rb2D.position + velocity * Time.fixedDeltaTime);
    }

}
