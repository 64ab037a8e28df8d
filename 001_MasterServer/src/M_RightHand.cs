/*
 * Empty marker that C_modelControl uses to find the model's right hand.
 */
using UnityEngine;

public class M_RightHand : MonoBehaviour
{

}
