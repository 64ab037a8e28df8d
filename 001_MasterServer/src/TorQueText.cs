/*
 * While A is held, the rigidbody is pushed with torque around world x, and the direction flips
 * according to how far it tilts from upright.
 */
using UnityEngine;

public class TorQueText : MonoBehaviour
{
    //摆臂动作
    public float torque;
    private Rigidbody rig;
    private bool b;

    void Start()
    {
        rig = GetComponent<Rigidbody>();
        // Raises the angular speed cap to 40 radians per second.
        rig.maxAngularVelocity = 40;
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.A)){
            SwitchMove();
        }

    }
    private void SwitchMove(){
        // Hysteresis: under 30 degrees from upright it pushes positive, past 60 degrees negative,
        // and in between it keeps the last direction, which makes the part swing.
        if(Vector3.Angle(transform.up, Vector3.up)<30){
            b = true;
        }
        if(Vector3.Angle(transform.up, Vector3.up)>60){
            b = false;
        }
        if(b){
            rig.AddTorque(torque * Vector3.right, ForceMode.Acceleration);
        }else if(!b){
            rig.AddTorque(-torque * Vector3.right, ForceMode.Acceleration);
        }
    }
}
