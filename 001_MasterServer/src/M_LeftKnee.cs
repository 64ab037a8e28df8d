/*
 * Empty marker that C_modelControl uses to find the model's left knee.
 */
using UnityEngine;

public class M_LeftKnee : MonoBehaviour
{

}
