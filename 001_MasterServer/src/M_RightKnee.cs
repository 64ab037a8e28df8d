/*
 * Empty marker that C_modelControl uses to find the model's right knee.
 */
using UnityEngine;

public class M_RightKnee : MonoBehaviour
{


}
