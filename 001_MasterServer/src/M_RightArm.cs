/*
 * Empty marker that C_modelControl uses to find the model's right arm.
 */
using UnityEngine;

public class M_RightArm : MonoBehaviour
{
          
}
