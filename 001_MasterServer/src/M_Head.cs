/*
 * Empty marker that C_modelControl searches for to find the model's head.
 */
using UnityEngine;

public class M_Head : MonoBehaviour
{

}
