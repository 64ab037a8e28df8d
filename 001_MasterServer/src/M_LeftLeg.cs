/*
 * Empty marker that C_modelControl uses to find the model's left leg.
 */
using UnityEngine;

public class M_LeftLeg : MonoBehaviour
{

}
