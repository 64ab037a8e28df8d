// Stand-in for FracturedObject (the fracturing asset): a plain component; nothing is fractured.
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
}
