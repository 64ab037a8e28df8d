/*
 * Empty marker that C_modelControl uses to find the model's left arm.
 */
using UnityEngine;

public class M_LeftArm : MonoBehaviour
{

}
