/*
 * Empty marker that C_modelControl uses to find the model's right elbow.
 */
using UnityEngine;

public class M_RightElbow : MonoBehaviour
{
}
