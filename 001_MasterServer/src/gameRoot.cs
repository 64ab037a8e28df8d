/*
 * A component with an empty Start, so it adds no behavior.
 */
using UnityEngine;

class gameRoot : MonoBehaviour
{
    void Start()
    {
    }

}
