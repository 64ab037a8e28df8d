/*
 * Declares an empty Unity component that adds no behaviour of its own.
 */
using UnityEngine;

public class M_LeftHand : MonoBehaviour
{

}
