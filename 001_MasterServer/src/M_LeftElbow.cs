/*
 * Empty marker that C_modelControl uses to find the model's left elbow.
 */
using UnityEngine;

public class M_LeftElbow : MonoBehaviour
{
}
