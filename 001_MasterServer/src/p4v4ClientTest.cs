using UnityEngine;

/// <summary>
/// An empty MonoBehaviour whose Start and Update do nothing.
/// </summary>
class p4v4ClientTest : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }
}
