using UnityEngine;

public class RotationText : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.T)){

            transform.Rotate(Vector3.up, 3f);
        }
        if(Input.GetKey(KeyCode.P)){
            transform.Rotate(-Vector3.up, 3f);
        }
    }
}
