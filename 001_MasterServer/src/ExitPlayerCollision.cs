/*
 * Empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;

public class ExitPlayerCollision : MonoBehaviour
{
    
}
