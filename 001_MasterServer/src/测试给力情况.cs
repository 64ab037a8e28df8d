/*
 * Pressing Q kicks this rigidbody along negative x. Impulse mode divides by mass, so a mass of 10
 * gives 150 units per second.
 */
using UnityEngine;

public class 测试给力情况 : MonoBehaviour {
    Rigidbody rigid;
    // Use this for initialization
	void Start () {
        rigid = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Debug.Log("测试给力");
            rigid.AddForce(new Vector3(-1500, 0, 0), ForceMode.Impulse);
        }
    }
}
