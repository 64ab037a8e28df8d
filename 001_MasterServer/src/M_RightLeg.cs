/*
 * Empty marker that C_modelControl uses to find the model's right leg.
 */
using UnityEngine;

public class M_RightLeg : MonoBehaviour
{
}
