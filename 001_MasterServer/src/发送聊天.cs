/*
 * Checks each frame whether the E key went down.
 */
using UnityEngine;

public class 发送聊天: MonoBehaviour {

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.E))
        {
        }
	}
}
