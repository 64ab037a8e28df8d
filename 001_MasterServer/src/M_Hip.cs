/*
 * Empty marker that C_modelControl searches for to find the model's hip.
 */
using UnityEngine;

public class M_Hip : MonoBehaviour
{

}
