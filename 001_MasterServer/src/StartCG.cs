/*
 * A MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

public class StartCG : MonoBehaviour {

}
