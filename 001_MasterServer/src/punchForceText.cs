/*
 * Each physics step takes a direction from two random integers 0 to 9. On P, one random child
 * rigidbody gets that normalized direction times force as acceleration; if both integers are 0 the
 * normalized vector is zero and nothing moves.
 */
using UnityEngine;


public class punchForceText : MonoBehaviour
{
    private Rigidbody[] rigidbodys;
    private int x;
    private int y;
    private Vector2 attackdir;
    public float force;
    void Start()
    {
        rigidbodys = GetComponentsInChildren<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        x = UnityEngine.Random.Range(0, 10);
        y = UnityEngine.Random.Range(0, 10);
        attackdir = new Vector2(x, y);
        if(Input.GetKeyDown(KeyCode.P)){
            int i = UnityEngine.Random.Range(0,rigidbodys.Length);
            rigidbodys[i].AddForce(attackdir.normalized * force, ForceMode.Acceleration);
            Debug.Log("i:" + i + " name:" + rigidbodys[i].name + " force:" + attackdir.normalized * force);
        }
    }
}
